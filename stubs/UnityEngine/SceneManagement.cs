// Stand-in for Unity's scenes: one active scene at a time, loaded by name, its load finished in the next frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement;

public readonly struct Scene
{
    internal readonly int handle;

    internal Scene(int handle, string name)
    {
        this.handle = handle;
        this.name = name;
    }

    public string name { get; }

    public bool IsValid() => handle != 0;

    public GameObject[] GetRootGameObjects()
    {
        var self = handle;
        return Object.all.OfType<GameObject>().Where(g => g.transform.parent == null && g.scene.handle == self).ToArray();
    }
}

public enum LoadSceneMode
{
    Single, Additive
}

public static class SceneManager
{
    internal static readonly Scene dontDestroyOnLoad = new(-1, "DontDestroyOnLoad");
    static Scene active = new(1, "Startup");
    static Scene? loading;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => active;

    // Objects made before the next frame belong to the new scene and stand for its content.
    public static void LoadScene(string sceneName)
    {
        var old = active.handle;
        Object.all.RemoveAll(o => o.Owner.handle == old);
        active = new Scene(active.handle + 1, sceneName);
        loading = active;
    }

    internal static void FinishLoad()
    {
        if (loading is not { } scene) return;
        loading = null;
        sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
