// Stand-in for Unity's engine: the base of every engine object, and the one list that finds them all.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    // Every object made, until its scene unloads.
    internal static readonly List<Object> all = new();

    public Object() => all.Add(this);

    public virtual string name { get; set; } = "";

    public static void DontDestroyOnLoad(Object target) =>
        (target as GameObject ?? ((Component)target).gameObject).scene = SceneManager.dontDestroyOnLoad;

    public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
        all.OfType<T>().Where(o => o is Component c && (includeInactive || c.gameObject.activeInHierarchy)).ToArray();

    // The scene a GameObject or component belongs to; assets belong to none.
    internal Scene Owner => (this as GameObject ?? (this as Component)?.gameObject)?.scene ?? default;
}

public static class Resources
{
    public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().ToArray();
}

public class ScriptableObject : Object
{
}

public class UnityException : Exception
{
    public UnityException(string message) : base(message)
    {
    }
}
