// Stand-in for Unity's textures, sprites, PNG decoding and the renderers and canvases the plug-in reads.
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Text;

namespace UnityEngine;

public class Texture : Object
{
    public int width { get; internal set; }

    public int height { get; internal set; }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }
}

public class Sprite : Object
{
    public Texture2D texture { get; private set; }

    public Rect rect { get; private set; }

    /// <summary>
    /// The pivot is ignored in this stub, while Unity keeps it as Sprite.pivot.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture, rect = rect };
}

public static class ImageConversion
{
    static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

    // Takes the size from the PNG's IHDR chunk; anything else is not decoded.
    public static bool LoadImage(Texture2D tex, byte[] data)
    {
        // A JPEG, which Unity decodes, returns false in this stub, and no pixels are read.
        if (data.Length < 24 || !data.Take(8).SequenceEqual(pngSignature) || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
            return false;
        tex.width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
        tex.height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
        return true;
    }
}

public class SpriteRenderer : Behaviour
{
    public Sprite sprite { get; set; }

    public Color color { get; set; } = Color.white;
}

public enum RenderMode
{
    ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace
}

public class Canvas : Behaviour
{
    public RenderMode renderMode { get; set; }
}

public class CanvasRenderer : Component
{
    public bool cull { get; set; }

    float alpha = 1;

    public float GetAlpha() => alpha;

    public void SetAlpha(float alpha) => this.alpha = alpha;
}
