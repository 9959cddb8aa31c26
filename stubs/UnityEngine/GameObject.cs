// Stand-in for Unity's GameObject: a named node of a scene holding its components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public sealed class GameObject : Object
{
    readonly List<Component> components = new();
    Scene ownScene = SceneManager.GetActiveScene();

    // As in Unity, a RectTransform among the types takes the place of the Transform.
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
        Attach(transform);
        foreach (var type in components.Where(t => t != typeof(RectTransform)))
            AddComponent(type);
    }

    public Transform transform { get; }

    public string tag { get; set; } = "Untagged";

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // A child belongs to its root's scene.
    public Scene scene
    {
        get => transform.parent != null ? transform.parent.gameObject.scene : ownScene;
        internal set => ownScene = value;
    }

    /// <summary>
    /// Only the flag changes in this stub, while Unity also calls OnEnable or OnDisable on the
    /// object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // Awake runs at once, as in Unity.
    public Component AddComponent(Type componentType)
    {
        // Awake runs here even on an inactive object, where Unity waits for activation, and
        // OnEnable is never called.
        var component = (Component)Activator.CreateInstance(componentType);
        Attach(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var found = new List<T>();
        Collect(found, includeInactive);
        return found.ToArray();
    }

    void Collect<T>(List<T> found, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) return;
        found.AddRange(components.OfType<T>());
        foreach (Transform child in transform)
            child.gameObject.Collect(found, includeInactive);
    }

    void Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
    }

    /// <summary>
    /// A name containing '/' is compared whole in this stub, while Unity treats it as a path down
    /// the hierarchy.
    /// </summary>
    public static GameObject Find(string name) =>
        all.OfType<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        if (!Engine.tags.Contains(tag)) throw new UnityException($"Tag: {tag} is not defined.");
        return all.OfType<GameObject>().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
