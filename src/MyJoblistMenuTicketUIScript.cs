using UnityEngine;

/// <summary>
/// The labels of one job ticket in the jobs list.
/// </summary>
public class MyJoblistMenuTicketUIScript : MonoBehaviour
{
}
