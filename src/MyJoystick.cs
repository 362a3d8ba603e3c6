using UnityEngine;

/// <summary>
/// On-screen joystick; inputVector is the stick offset, x sideways and y forward.
/// </summary>
public class MyJoystick : MonoBehaviour
{
    [HideInInspector]
    public Vector2 inputVector;
}
