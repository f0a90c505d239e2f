using UnityEngine;

/// <summary>
/// Keeps the scene's canvas that the floating texts are shown on.
/// </summary>
public class FloatingTextController : MonoBehaviour
{
    public static GameObject canvas;

    public static void GetCanvas()
    {
        canvas = GameObject.Find("Canvas");
    }
}
