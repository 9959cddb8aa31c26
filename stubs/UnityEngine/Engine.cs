// Stand-in for Unity's player loop, driven by the host and the tests: one call of RunFrame runs one frame.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    static readonly List<Coroutine> coroutines = new();
    internal static readonly HashSet<KeyCode> keysDown = new();

    // The tags defined in the game's settings; the game adds its own.
    public static readonly HashSet<string> tags = new() { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };

    // The keys are held down for this frame only.
    public static void RunFrame(params KeyCode[] pressed)
    {
        Time.frameCount++;
        keysDown.UnionWith(pressed);
        SceneManager.FinishLoad();
        foreach (var behaviour in Object.all.OfType<MonoBehaviour>().ToList())
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
        foreach (var coroutine in coroutines.ToList())
            coroutine.Step();
        coroutines.RemoveAll(c => c.done);
        keysDown.Clear();
    }

    // Runs to the first yield at once, as Unity does.
    internal static Coroutine Start(IEnumerator routine)
    {
        var coroutine = new Coroutine(routine);
        coroutines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }
}

public sealed class Coroutine
{
    // A yielded IEnumerator runs nested, on top of the one that yielded it.
    readonly Stack<IEnumerator> running = new();
    object waitingFor;

    internal Coroutine(IEnumerator routine) => running.Push(routine);

    internal bool done => running.Count == 0;

    internal void Step()
    {
        if (waitingFor is Coroutine { done: false } or AsyncOperation { isDone: false }) return;
        waitingFor = null;
        while (running.Count > 0)
        {
            var top = running.Peek();
            if (!top.MoveNext()) running.Pop();
            else if (top.Current is IEnumerator nested) running.Push(nested);
            else
            {
                // null, a Coroutine or an AsyncOperation: go on in a later frame.
                waitingFor = top.Current;
                return;
            }
        }
    }
}

public class AsyncOperation
{
    public bool isDone { get; internal set; }
}

public static class Time
{
    static readonly Stopwatch clock = Stopwatch.StartNew();

    public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

    public static int frameCount { get; internal set; }
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
}

public enum KeyCode
{
    None, Escape, Space, Return, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
}
