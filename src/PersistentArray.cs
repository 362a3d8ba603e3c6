/*
 * Holds a public integer array that the Unity inspector can set.
 */
using UnityEngine;

using UnityEngine.Events;

public class PersistentArray : MonoBehaviour
{
    public int[] numbers;

    void GenerateRandomNumbers()
    {
    }
}
