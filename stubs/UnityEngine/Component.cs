// Stand-in for Unity's components: Component, Transform, RectTransform, Behaviour and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponents<T>() => gameObject.GetComponents<T>();

    public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Transform : Component, IEnumerable
{
    readonly List<Transform> children = new();

    /// <summary>
    /// Unlike Unity, where parent has a public setter, parent can only be changed through SetParent
    /// in this stub.
    /// </summary>
    public Transform parent { get; private set; }

    public Vector3 localScale { get; set; } = new(1, 1, 1);

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    // Enumerating a Transform gives its direct children.
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition { get; set; }

    public Vector2 sizeDelta { get; set; }
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(routine);

    // Runs a message such as Awake or Update, declared at any level, public or not.
    internal void Call(string message)
    {
        // Only parameterless methods are matched, so a message such as OnCollisionEnter that Unity
        // may call with an argument is not reached in this stub.
        for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, System.Type.EmptyTypes, null);
            if (method == null) continue;
            method.Invoke(this, null);
            return;
        }
    }
}
