using UnityEngine;
using PELLANOR.VehiclePhysics2;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.EnhancedTouch;

/// <summary>
/// Orbits the camera around targetVehicle in the vehicle's own frame, so the view follows the
/// truck's heading and pulls back as trailers are added.
/// </summary>
public class TrailerAwareCamera : MonoBehaviour
{
    [Header("Target")]
    public Transform targetVehicle;

    [Header("Camera Settings")]
    public Vector3 baseOffset;
    public float followSpeed;
    public float rotationSpeed;

    [Header("Trailer Settings")]
    public int totalConnectedTrailers;
    public float perTrailerLength;
    public float trailerDistanceMultiplier;

    [Header("Dynamic Distance Settings")]
    public float minDistance;
    public float maxDistance;
    public float distanceLerpSpeed;

    [Header("Pitch Settings")]
    public float minPitch;
    public float maxPitch;

    private float currentYaw; // Horizontal rotation
    private float currentPitch; // Vertical rotation
    private float currentDistanceMultiplier;

    private void Awake()
    {
        // Starts at 1 so the first frames use baseOffset's own length until the trailer
        // compensation lerps in.
        currentDistanceMultiplier = 1;
    }

    private void Update()
    {
        // Only a single touch orbits; with two or more fingers, yaw and pitch stay unchanged.
        if (UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches.Count == 1)
        {
            Rotate(UnityEngine.InputSystem.EnhancedTouch.Touch.activeTouches[0]);
            AdjustDistanceBasedOnView();
        }
    }

    private void LateUpdate()
    {
        // With no target, the trailer multiplier update below is skipped too.
        if (targetVehicle == null) return;

        Vector3 targetPosition = targetVehicle.position;
        Quaternion targetRotation = targetVehicle.rotation;

        // Apply horizontal and vertical rotation around the vehicle
        Quaternion rotation = targetRotation * Quaternion.Euler(currentPitch, currentYaw, 0);

        // Calculate dynamic distance
        Vector3 offsetDirection = rotation * baseOffset.normalized;
        // For example, |baseOffset| 10 and multiplier 1.5 give 15, which is then clamped to
        // [minDistance, maxDistance].
        float adjustedDistance = Mathf.Clamp(baseOffset.magnitude * currentDistanceMultiplier, minDistance, maxDistance);

        // Calculate desired position
        Vector3 desiredPosition = targetPosition + offsetDirection * adjustedDistance;

        // Smoothly interpolate the camera's position and rotation
        transform.position = Vector3.Lerp(transform.position, desiredPosition, followSpeed * Time.deltaTime);
        // Lerp and Slerp clamp t, so a speed times deltaTime of 1 or more snaps straight to the
        // target.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotationSpeed * Time.deltaTime);

        // Adjust distance based on the number of trailers
        totalConnectedTrailers = targetVehicle.GetComponent<VehicleController>().totalConnectedTrailers;
        float trailerLengthCompensation = totalConnectedTrailers * perTrailerLength * trailerDistanceMultiplier;
        // Target is 1 + trailers × length × multiplier / maxDistance: 2 trailers × 8 × 1 / 40
        // gives 1.4. It is used from the next frame's position.
        currentDistanceMultiplier = Mathf.Lerp(currentDistanceMultiplier, 1 + trailerLengthCompensation / maxDistance, distanceLerpSpeed * Time.deltaTime);
    }

    public void Rotate(UnityEngine.InputSystem.EnhancedTouch.Touch touch)
    {
        if (touch.phase == UnityEngine.InputSystem.TouchPhase.Moved)
        {
            Vector2 touchDelta = touch.delta;

            // Only drags on the right half of the screen rotate the camera.
            if (touch.screenPosition.x > Screen.width / 2f)
            {
                // Horizontal Rotation
                currentYaw += touchDelta.x * rotationSpeed * Time.deltaTime;
                // Wraps yaw, so 370 becomes 10 and -10 becomes 350.
                currentYaw = Mathf.Repeat(currentYaw, 360); // Keep yaw within 0-360 degrees

                // Vertical Rotation (Pitch)
                currentPitch -= touchDelta.y * rotationSpeed * Time.deltaTime;
                currentPitch = Mathf.Clamp(currentPitch, minPitch, maxPitch); // Limit pitch to avoid flipping
            }
        }
    }

    /// <summary>
    /// Looking down from higher up pulls the camera back: the pitch's place between minPitch and
    /// maxPitch picks the distance between minDistance and maxDistance. LateUpdate then eases the
    /// multiplier back toward the trailer compensation.
    /// </summary>
    private void AdjustDistanceBasedOnView()
    {
        float viewDistance = Mathf.Lerp(minDistance, maxDistance, Mathf.InverseLerp(minPitch, maxPitch, currentPitch));
        currentDistanceMultiplier = viewDistance / baseOffset.magnitude;
    }

    private void OnDrawGizmos()
    {
    }
}
