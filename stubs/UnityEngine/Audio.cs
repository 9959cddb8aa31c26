// Stand-in for Unity's audio: clips and the sources that play them.
namespace UnityEngine;

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }

    public bool loop { get; set; }

    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = clip != null;

    public void Stop() => isPlaying = false;
}

public enum AudioType
{
    UNKNOWN, AIFF, MPEG, OGGVORBIS, WAV
}
