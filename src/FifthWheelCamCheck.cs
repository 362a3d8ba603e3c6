/*
 * Watches a trigger for colliders tagged FifthAttach: entering shows the fifth-wheel camera and,
 * unless connectedToSavedTrailerInStart is set, calls ErrorItOutBecauseOfColorMismatch; leaving
 * hides the camera.
 */
using UnityEngine;

public class FifthWheelCamCheck : MonoBehaviour
{
    /// <summary>
    /// Public but hidden from the Inspector, so only code sets it; while it is false, every entry
    /// reports the mismatch.
    /// </summary>
    [HideInInspector]
    public bool connectedToSavedTrailerInStart = false;




    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FifthAttach")
        {
            MyVehicleInputController.instance.ChangeFifthWheelCamDisplayStatus(true);

            if (!connectedToSavedTrailerInStart)
            {
                MyVehicleInputController.instance.ErrorItOutBecauseOfColorMismatch();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FifthAttach")
        {
            MyVehicleInputController.instance.ChangeFifthWheelCamDisplayStatus(false);
        }
    }
}
