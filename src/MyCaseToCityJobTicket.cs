using UnityEngine;

/// <summary>
/// The job data of one job ticket in the jobs list.
/// </summary>
public class MyCaseToCityJobTicket : MonoBehaviour
{
    public MyCityToCityRouteLine.CityToCityJobReturnLoadType ReturnLoadType;
}
