using UnityEngine;
using UnityEngine.UI;

public class TestCalculateDistances : MonoBehaviour
{
    /// <summary>
    /// Unity serializes these public arrays, so they can be set in the Inspector.
    /// </summary>
    public int[] allRouteDistances = null;

    public string[] routeDistPoints1UniqueNames = null;
    public string[] routeDistPoints2UniqueNames = null;

    public int GetSelectedPointsPreCalculatedRouteDistance(string point1UniqueName, string point2UniqueName)
    {
        return (0);
    }
}
