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

    /// <summary>
    /// A route is stored once, so it is found with its two points in either order; 0 when there is none.
    /// </summary>
    public int GetSelectedPointsPreCalculatedRouteDistance(string point1UniqueName, string point2UniqueName)
    {
        for (int i = 0; i < allRouteDistances.Length; i++)
        {
            if ((routeDistPoints1UniqueNames[i] == point1UniqueName && routeDistPoints2UniqueNames[i] == point2UniqueName)
                || (routeDistPoints1UniqueNames[i] == point2UniqueName && routeDistPoints2UniqueNames[i] == point1UniqueName))
            {
                return (allRouteDistances[i]);
            }
        }

        return (0);
    }
}
