// Stand-in for the game's component that switches a music object on or off.
using UnityEngine;

public class EnableMusic : MonoBehaviour
{
    public GameObject music;
    public bool enable;
}
