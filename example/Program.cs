// The host's part: builds the scene, runs 20 s of frames and prints what a screen would show.
using System;
using UnityEngine;
using UnityEngine.UI;

// "Vertical" is the only axis set, and GetAxis gives 0 for any other. With no argument the player
// is pushed fully forward. float.Parse throws on text that is not a number.
Input.axes["Vertical"] = args.Length > 0 ? float.Parse(args[0]) : 1;
float yaw = 0.6f;
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.transform.rotation = System.Numerics.Quaternion.CreateFromYawPitchRoll(yaw, 0.4f, 0);
camera.AddComponent<CameraFilterPack_Vision_Warp2>();
camera.AddComponent<CameraController>();
var fade = new GameObject("Fade") { tag = "Fade" }.AddComponent<Image>();
fade.material = new Material(null) { name = "Fade" };
var subtitle = new GameObject("Subtitle") { tag = "Subtitle" }.AddComponent<Text>();
new GameObject("Fade System").AddComponent<FadeSystem>();
new GameObject("Subtitle Manager").AddComponent<SubtitleManager>();
var player = new GameObject("Player");
player.AddComponent<PlaterMove_PC>();
var collider = player.AddComponent<Collider>();
var zone = new GameObject("Zone").AddComponent<TestFade>();
// (sin 0.6, 0, cos 0.6) × 10 ≈ (5.65, 0, 8.25) is the heading the camera's 0.6 yaw turns forward
// (0, 0, 1) into, so the zone sits 10 m straight ahead on the ground.
zone.transform.position = new Vector3(MathF.Sin(yaw), 0, MathF.Cos(yaw)) * 10;
var screen = new GameObject("Screen").AddComponent<Renderer>();
screen.material = new Material(null);
screen.gameObject.AddComponent<Webcam>();

bool inside = false;
string shown = null;
// 160 frames of 0.125 s make the 20 s, and frame % 8 == 0 prints once per simulated second.
for (int frame = 1; frame <= 160; frame++)
{
    Scene.Frame(0.125f);
    var p = player.transform.position;
    // This Vector3 has no minus operator, so zone − player is written as adding player × −1.
    var d = zone.transform.position + p * -1;
    // In place of physics, the zone hears of the player each time it comes within 1 m.
    bool near = d.x * d.x + d.z * d.z < 1;
    // Sending only on the step from outside to inside gives one message per entry, not one per
    // frame spent inside.
    if (near && !inside) zone.gameObject.SendMessage("OnTriggerEnter", collider);
    inside = near;
    if (subtitle.text != shown) Console.WriteLine("subtitle: " + (shown = subtitle.text));
    var warp = Scene.screen.drawnWith;
    if (frame % 8 == 0)
        Console.WriteLine($"t={frame / 8}s player={p} fade alpha={fade.material.color.a:F2} _TimeX={warp.GetFloat("_TimeX")} _Value={warp.GetFloat("_Value")}");
}
Console.WriteLine("webcam playing: " + ((WebCamTexture)screen.material.mainTexture).isPlaying);
