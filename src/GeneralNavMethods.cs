using UnityEngine;

/// <summary>
/// Distance helper the minimap route finder and the navigation manager share.
/// </summary>
public class GeneralNavMethods
{
    public static GeneralNavMethods instance = new GeneralNavMethods();

    public void CalculateDistanceBetweenTwoPositions(Vector3 fromPosition, Vector3 toPosition, out Vector3 heading, out float distance, out float distanceSquared)
    {
        heading = toPosition - fromPosition;
        distanceSquared = heading.sqrMagnitude;
        distance = Mathf.Sqrt(distanceSquared);
    }
}
