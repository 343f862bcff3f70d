// Stand-in for Unity's Standard Assets image effect, no part of the game: it keeps the intensity that the scripts set.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
    public float intensity = 1f;
}
