using UnityEngine;

/// <summary>
/// Marks a job that comes from the community server.
/// </summary>
public class MyServerDeliveryJob : MonoBehaviour
{
}
