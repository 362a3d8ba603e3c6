using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick; inputVector is the stick offset, x sideways and y forward. A finger dragged
/// from where it went down moves the stick; let go, it springs back to the middle.
/// </summary>
public class MyJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [HideInInspector]
    public Vector2 inputVector;

    /// <summary>
    /// How far, in pixels, the finger moves the stick to its edge.
    /// </summary>
    public float handleRange = 100f;

    /// <summary>
    /// The same stick offset in ground axes: x sideways, z forward.
    /// </summary>
    public Vector3 InputVector { get { return new Vector3(inputVector.x, 0f, inputVector.y); } }

    public void OnPointerDown(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // At the edge the stick stops, so no direction gives more than 1.
        inputVector = Vector2.ClampMagnitude(inputVector + eventData.delta / handleRange, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
    }
}
