// A plain stand-in for the game engine, written from the calls of the scripts in src/: it keeps the scene's
// objects and runs their scripts frame by frame. It renders nothing, simulates no physics and reads no device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Scene
{
    internal static List<GameObject> objects = new();
    static List<(IEnumerator, float)> routines = new();
    public static RenderTexture screen;

    // As loading a scene: old objects hear OnDestroy.
    public static void Clear()
    {
        foreach (var c in objects.SelectMany(o => o.components)) Call(c, "OnDestroy");
        (objects, routines, screen) = (new(), new(), null);
    }

    // One frame: updates, due coroutines, then the camera's image effects.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var waiting = routines;
        routines = new();
        foreach (var b in Behaviours(null))
        {
            if (!b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
            if (b.enabled) Call(b, "Update");
        }
        foreach (var (routine, wait) in waiting)
        {
            if (wait > deltaTime) routines.Add((routine, wait - deltaTime));
            else Run(routine);
        }
        screen = new RenderTexture(1920, 1080);
        foreach (var b in Behaviours("MainCamera")) Call(b, "OnRenderImage", new RenderTexture(1920, 1080), screen);
    }

    static MonoBehaviour[] Behaviours(string tag) => objects.Where(o => tag == null || o.tag == tag)
        .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

    // Runs a routine to its next yield, then waits a WaitForSeconds' seconds or one frame.
    internal static void Run(IEnumerator routine)
    {
        // Any yield other than WaitForSeconds resumes on the next frame here, WaitForEndOfFrame
        // included. Unity resumes WaitForEndOfFrame late in the same frame.
        if (routine.MoveNext()) routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
    }

    // Messages are found by name, private ones too.
    internal static void Call(object target, string message, params object[] args) => target.GetType()
        .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}

public class Object
{
    public string name;
    public HideFlags hideFlags;
    bool destroyed;

    /// <summary>
    /// Only marks the object. A destroyed GameObject stays in the scene and keeps getting updates,
    /// unlike Unity, which removes it.
    /// </summary>
    public static void DestroyImmediate(Object obj) => obj.destroyed = true;
    public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
}

public enum HideFlags { HideAndDontSave }

public class GameObject : Object
{
    public string tag;
    public readonly Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Scene.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Scene.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Gives null for any tag no object carries, while Unity throws for a tag that is not defined.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);

    public void SendMessage(string message, object value)
    {
        foreach (var c in components.ToArray()) Scene.Call(c, message, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;

    public Vector3 TransformDirection(Vector3 d)
    {
        var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(d.x, d.y, d.z), rotation);
        return new(v.X, v.Y, v.Z);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    bool on = true;

    public bool enabled
    {
        get => on;
        set
        {
            // Turning a behaviour back on sends no OnEnable here, unlike Unity.
            if (on && !value) Scene.Call(this, "OnDisable");
            on = value;
        }
    }

    public void StartCoroutine(IEnumerator routine) => Scene.Run(routine);
}

public class Collider : Component { }
public class Renderer : Component { public Material material; }
public class WaitForEndOfFrame { }

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public void Normalize()
    {
        float length = MathF.Sqrt(x * x + y * y + z * z);
        this = length > 1e-5f ? this * (1 / length) : default;
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector4
{
    public float x, y, z, w;
    public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
}

public struct Color { public float r, g, b, a; }

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public static class Time { public static float deltaTime { get; internal set; } }

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Application { public static bool isPlaying = true; }
public static class SystemInfo { public static bool supportsImageEffects = true; }

public class Shader : Object
{
    /// <summary>
    /// Never null here, while Unity returns null for a shader name it cannot find.
    /// </summary>
    public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
    public Shader shader;
    public Color color;
    public Texture mainTexture;
    readonly Dictionary<string, object> properties = new();

    public Material(Shader shader) => this.shader = shader;
    public void SetFloat(string property, float value) => properties[property] = value;
    public void SetVector(string property, Vector4 value) => properties[property] = value;
    public float GetFloat(string property) => (float)properties[property];
    public Vector4 GetVector(string property) => (Vector4)properties[property];
}

public class Texture : Object { }

public class RenderTexture : Texture
{
    public int width, height;
    public Texture drawnFrom;
    public Material drawnWith;
    public RenderTexture(int width, int height) => (this.width, this.height) = (width, height);
}

public class WebCamTexture : Texture
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class Graphics
{
    /// <summary>
    /// Draws nothing. It only records the source and material on the destination, for the host and
    /// tests to read.
    /// </summary>
    public static void Blit(Texture source, RenderTexture dest, Material mat = null) => (dest.drawnFrom, dest.drawnWith) = (source, mat);
}

public class ExecuteInEditMode : Attribute { }
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
