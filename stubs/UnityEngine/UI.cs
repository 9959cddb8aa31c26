// Stand-in for Unity's UI images.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    public Sprite sprite { get; set; }

    public Color color { get; set; } = Color.white;

    /// <summary>
    /// Null in this stub unless a CanvasRenderer was added, while Unity's Image always has one.
    /// </summary>
    public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
}

public class RawImage : MonoBehaviour
{
    public Texture texture { get; set; }
}
