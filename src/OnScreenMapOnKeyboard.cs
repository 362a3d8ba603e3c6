using UnityEngine;

/// <summary>
/// Finger state of the full-screen map, read and set by MyMinimapCamera.
/// </summary>
public class OnScreenMapOnKeyboard : MonoBehaviour
{
    public static OnScreenMapOnKeyboard instance;
    [HideInInspector] public bool fingerOnBigMapActionPerformed;

    void Awake()
    {
        instance = this;
    }

    public void SetnewValsForBigScreenMap(Vector2 newFingerPosition)
    {
    }
}
