using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel, one of the steering controls MyVehicleInputController selects. A finger
/// dragged sideways turns it; let go, it turns back to the middle.
/// </summary>
public class MySteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maxWheelAngle = 450f;
    public float wheelReturnSpeed = 600f;
    private float wheelAngle;
    private bool wheelIsHeld;

    public void OnPointerDown(PointerEventData eventData)
    {
        wheelIsHeld = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // One degree a pixel, to the right for a drag to the right.
        wheelAngle = Mathf.Clamp(wheelAngle + eventData.delta.x, -maxWheelAngle, maxWheelAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        wheelIsHeld = false;
    }

    private void Update()
    {
        if (!wheelIsHeld)
        {
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0f, wheelReturnSpeed * Time.deltaTime);
        }
        transform.localEulerAngles = new Vector3(0f, 0f, -wheelAngle);
    }

    /// <summary>
    /// The wheel's turn, from -1 (full left) to 1 (full right).
    /// </summary>
    public float GetClampedValue()
    {
        return wheelAngle / maxWheelAngle;
    }
}
