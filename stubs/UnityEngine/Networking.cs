// Stand-in for Unity's web requests, as far as the plug-in loads audio files with them.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    public enum Result
    {
        InProgress, Success, ConnectionError, ProtocolError, DataProcessingError
    }

    readonly string uri;
    readonly AudioType audioType;
    internal AudioClip audioClip;

    internal UnityWebRequest(string uri, AudioType audioType)
    {
        this.uri = uri;
        this.audioType = audioType;
    }

    public Result result { get; private set; }

    public string error { get; private set; }

    // Reads the file at once; the operation is done when it is handed back.
    public UnityWebRequestAsyncOperation SendWebRequest()
    {
        // Unity would download an http address, but here only the URI's path part is looked up on
        // disk.
        var path = new Uri(uri).LocalPath;
        if (!File.Exists(path))
            (result, error) = (Result.ConnectionError, $"Cannot read {path}");
        else if (!IsOfType(File.ReadAllBytes(path)))
            (result, error) = (Result.DataProcessingError, $"{path} is not of type {audioType}");
        else
        {
            result = Result.Success;
            audioClip = new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
        }
        return new UnityWebRequestAsyncOperation { isDone = true };
    }

    /// <summary>
    /// Only the opening bytes are checked in this stub, while Unity decodes the whole audio.
    /// </summary>
    bool IsOfType(byte[] bytes) => audioType switch
    {
        AudioType.WAV => Has(bytes, 0, "RIFF") && Has(bytes, 8, "WAVE"),
        AudioType.OGGVORBIS => Has(bytes, 0, "OggS"),
        AudioType.MPEG => Has(bytes, 0, "ID3") || bytes.Length > 1 && bytes[0] == 0xFF && (bytes[1] & 0xE0) == 0xE0,
        AudioType.AIFF => Has(bytes, 0, "FORM") && Has(bytes, 8, "AIFF"),
        _ => false
    };

    static bool Has(byte[] bytes, int at, string text) =>
        bytes.Length >= at + text.Length && Encoding.ASCII.GetString(bytes, at, text.Length) == text;

    /// <summary>
    /// Nothing is released in this stub, while Unity frees the request's native resources.
    /// </summary>
    public void Dispose()
    {
    }
}

public class UnityWebRequestAsyncOperation : AsyncOperation
{
}

public static class UnityWebRequestMultimedia
{
    public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new(uri, audioType);
}

public static class DownloadHandlerAudioClip
{
    public static AudioClip GetContent(UnityWebRequest www) => www.audioClip;
}
