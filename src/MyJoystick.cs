using UnityEngine;

/// <summary>
/// On-screen joystick; inputVector is the stick offset, x sideways and y forward.
/// </summary>
public class MyJoystick : MonoBehaviour
{
    [HideInInspector]
    public Vector2 inputVector;

    /// <summary>
    /// The same stick offset in ground axes: x sideways, z forward.
    /// </summary>
    public Vector3 InputVector { get { return new Vector3(inputVector.x, 0f, inputVector.y); } }
}
