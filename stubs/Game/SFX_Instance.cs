// Stand-in for the game's sound effect asset: gives its own clip.
using System.Runtime.CompilerServices;
using UnityEngine;

public class SFX_Instance : ScriptableObject
{
    public AudioClip clip;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AudioClip GetClip() => clip;
}
