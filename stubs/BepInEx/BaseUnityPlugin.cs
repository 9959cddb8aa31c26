// Stand-in for BepInEx 5's plug-in base class and attribute.
using System;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class)]
public class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version)
    {
        this.GUID = GUID;
        this.Name = Name;
        this.Version = Version;
    }

    public string GUID { get; }

    public string Name { get; }

    /// <summary>
    /// Version stays a string in this stub, while BepInEx parses it into a System.Version.
    /// </summary>
    public string Version { get; }
}

public abstract class BaseUnityPlugin : MonoBehaviour
{
    protected BaseUnityPlugin() => Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);

    protected ManualLogSource Logger { get; }
}
