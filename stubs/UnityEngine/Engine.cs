// Stand-in for the Unity engine: the player loop, time, input and logging. Engine, Input.SetAxis and Input.PressKey are the host's side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour target, string methodName, float time)> invokes = new();
    private static int frames;

    public static void Reset()
    {
        objects.ToList().ForEach(Object.Destroy);
        invokes.Clear();
        frames = 0;
        Input.Clear();
        Application.isPlaying = true;
    }

    public static void Run(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0 && Application.isPlaying; i--)
        {
            Frame();
        }
    }

    // Loads a pending scene, then Start, FixedUpdate and Update, then the Invokes that are due.
    private static void Frame()
    {
        SceneManagement.SceneManager.LoadPending();
        Time.time = ++frames * Time.deltaTime;
        Input.NextFrame();

        foreach (Component component in Live().Where(c => !c.started && Runs(c)))
        {
            component.started = true;
            Call(component, "Start");
        }

        // FixedUpdate runs exactly once per frame, just before Update; Unity runs it on its own
        // fixed step, zero or more times a frame.
        Send("FixedUpdate");
        Send("Update");

        foreach (var invoke in invokes.Where(i => i.time <= Time.time + 0.001f).ToArray())
        {
            invokes.Remove(invoke);

            if (invoke.target)
            {
                Call(invoke.target, invoke.methodName);
            }
        }
    }

    internal static void Wake()
    {
        foreach (Component component in Live().Where(c => !c.awake))
        {
            component.awake = true;
            Call(component, "Awake");
        }
    }

    internal static void Call(Component component, string methodName, object value = null)
    {
        MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }

    internal static GameObject[] Hierarchy(GameObject root) => objects.Where(go => go.transform.IsChildOf(root.transform)).ToArray();

    private static Component[] Live() => objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToArray();

    private static bool Runs(Component component) => !component.destroyed && component.gameObject.activeInHierarchy && (component as Behaviour)?.enabled != false;

    private static void Send(string methodName)
    {
        foreach (Component component in Live().Where(c => c.started && Runs(c)))
        {
            Call(component, methodName);
        }
    }
}

public static class Time
{
    /// <summary>
    /// Every frame lasts a fixed 0.02 s here, where Unity's deltaTime is the measured length of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 0.02f;

    public static float time { get; internal set; }
}

public enum KeyCode
{
    A,
    Space,
    RightControl
}

public static class Input
{
    private static readonly Dictionary<string, float> axes = new();
    private static HashSet<KeyCode> pressed = new(), down = new();

    /// <summary>
    /// Returns the held value at once, without the smoothing Unity applies to keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => GetAxisRaw(axisName);

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }

    public static void PressKey(KeyCode key)
    {
        pressed.Add(key);
    }

    internal static void NextFrame()
    {
        down = pressed;
        pressed = new();
    }

    internal static void Clear()
    {
        axes.Clear();
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Application
{
    public static bool isPlaying { get; internal set; } = true;

    public static void Quit()
    {
        isPlaying = false;
    }
}
