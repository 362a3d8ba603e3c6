/*
 * Marks a scene object with the vehicle type its bay serves.
 */
using UnityEngine;

public class DelBayType : MonoBehaviour
{
    public MyGameManager.VehicleType bayUsedFor;
}
