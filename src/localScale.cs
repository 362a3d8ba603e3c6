using UnityEngine;

/// <summary>
/// Marks a scaler object; its transform's localScale.x scales the cabin camera shake.
/// </summary>
public class localScale : MonoBehaviour
{
}
