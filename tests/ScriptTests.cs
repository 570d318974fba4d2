using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Quaternion = System.Numerics.Quaternion;

// The scene is static: the tests stay in this one class, which xunit runs in sequence.
public class ScriptTests
{
    /// <summary>
    /// Clear sends OnDestroy to the previous test's components before dropping them, and the webcam
    /// test relies on that.
    /// </summary>
    public ScriptTests() => Scene.Clear();

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Scene.Frame(0.125f);
    }

    static Material FadeScene()
    {
        var image = new GameObject("Fade") { tag = "Fade" }.AddComponent<Image>();
        image.material = new Material(null);
        new GameObject("Fade System").AddComponent<FadeSystem>();
        // One frame lets the new behaviours run Start before the test calls them.
        Frames(1);
        return image.material;
    }

    [Fact]
    public void FadeRisesToPercentAndFallsBack()
    {
        var material = FadeScene();
        FadeSystem.instance.OnFade(1.5f, 1);
        Frames(5);
        Assert.Equal(0.5f, material.color.a);
        // 5 + 7 = 12 frames is 1.5 s, the duration passed to OnFade, so the fade is expected to be
        // complete.
        Frames(7);
        Assert.Equal(1f, material.color.a);
        FadeSystem.instance.OffFade(1.5f, 1);
        Frames(12);
        Assert.Equal(0f, material.color.a);
    }

    [Fact]
    public void TriggerFadesOutMovesToOriginAndFadesIn()
    {
        var material = FadeScene();
        var player = new GameObject("Player");
        player.transform.position = new Vector3(3, 0, 4);
        new GameObject("Zone").AddComponent<TestFade>().gameObject.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        // 11 frames is 1.375 s. The fade is already full, but the player is expected to move only
        // on the 12th frame, at 1.5 s, and then fade back in over another 12.
        Frames(11);
        Assert.Equal(3f, player.transform.position.x);
        Assert.Equal(1f, material.color.a);
        Frames(1);
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Frames(12);
        Assert.Equal(0f, material.color.a);
    }

    static Vector3 Walk(float vertical, Quaternion cameraRotation)
    {
        Input.axes["Vertical"] = vertical;
        new GameObject("Camera") { tag = "MainCamera" }.transform.rotation = cameraRotation;
        var player = new GameObject("Player");
        player.AddComponent<PlaterMove_PC>();
        // 8 frames is one second, so x = 5 means 5 units per second. Yaw π/2 turns forward (0, 0,
        // 1) to (1, 0, 0), and the 0.5 pitch must not lift the player off y = 0.
        Frames(8);
        return player.transform.position;
    }

    [Fact]
    public void WalksFlatAtFiveUnitsPerSecondWhereAPitchedCameraFaces()
    {
        var position = Walk(1, Quaternion.CreateFromYawPitchRoll(MathF.PI / 2, 0.5f, 0));
        Assert.Equal(5f, position.x, 4);
        Assert.Equal(0f, position.y);
    }

    [Fact]
    public void NoInputNoMove() => Assert.Equal(new Vector3(0, 0, 0), Walk(0, Quaternion.Identity));

    [Fact]
    public void SubtitlesAdvanceEvery2Point5SecondsAndStartAgainAfterTheFifth()
    {
        var text = new GameObject("Subtitle") { tag = "Subtitle" }.AddComponent<Text>();
        new GameObject("Subtitles").AddComponent<SubtitleManager>();
        // 19 frames is 2.375 s, just short of the first line at 2.5 s. Each later read comes 20
        // frames (2.5 s) apart: five distinct lines, the fifth held one more period, then the
        // first again.
        Frames(19);
        Assert.Null(text.text);
        var shown = Enumerable.Range(0, 7).Select(i => { Frames(20); return text.text; }).ToArray();
        Assert.Equal(5, shown.Distinct().Count());
        Assert.Equal(shown[4], shown[5]);
        Assert.Equal(shown[0], shown[6]);
    }

    static CameraFilterPack_Vision_Warp2 Warp() =>
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<CameraFilterPack_Vision_Warp2>();

    [Fact]
    public void WarpDrawsEachFrameThroughItsMaterialAndTheStaticsDriveIt()
    {
        var warp = Warp();
        Frames(1);
        CameraFilterPack_Vision_Warp2.ChangeValue = 0.9f;
        Frames(1);
        var material = Scene.screen.drawnWith;
        Assert.Equal("CameraFilterPack/Vision_Warp2", material.shader.name);
        // The numbers fit a time that starts at 1 and grows by 0.125 each frame: 1 + 2 × 0.125 =
        // 1.25.
        Assert.Equal(new[] { 1.25f, 0.9f, 0.2f, 1, 1 }, new[] { "_TimeX", "_Value", "_Value2", "_Value3", "_Value4" }.Select(material.GetFloat));
        // Frame renders into 1920×1080 textures, so the resolution comes from those.
        Assert.Equal(new Vector4(1920, 1080, 0, 0), material.GetVector("_ScreenResolution"));
        warp.enabled = false;
        // The material's bool turns false once it is destroyed, so disabling the warp is expected
        // to destroy it.
        Assert.False(material);
    }

    [Fact]
    public void WarpTimeWrapsToZeroPast100()
    {
        Warp();
        // By the same count, 1 + 792 × 0.125 = 100. One more frame passes 100 and is expected to
        // wrap to 0.
        Frames(792);
        Assert.Equal(100f, Scene.screen.drawnWith.GetFloat("_TimeX"));
        Frames(1);
        Assert.Equal(0f, Scene.screen.drawnWith.GetFloat("_TimeX"));
    }

    [Fact]
    public void WarpDisablesItselfWithoutImageEffectSupport()
    {
        SystemInfo.supportsImageEffects = false;
        var warp = Warp();
        Frames(1);
        // The flag is static and Clear leaves it as is, so it is restored here for the later
        // tests.
        SystemInfo.supportsImageEffects = true;
        Assert.False(warp.enabled);
        // A null source means nothing was blitted to the screen that frame.
        Assert.Null(Scene.screen.drawnFrom);
    }

    [Fact]
    public void WebcamFeedPlaysOnTheRenderersMaterial()
    {
        var renderer = new GameObject("Screen").AddComponent<Renderer>();
        renderer.material = new Material(null);
        renderer.gameObject.AddComponent<Webcam>();
        Frames(1);
        var texture = (WebCamTexture)renderer.material.mainTexture;
        Assert.True(texture.isPlaying);
        Scene.Clear();
        Assert.False(texture.isPlaying);
    }
}
