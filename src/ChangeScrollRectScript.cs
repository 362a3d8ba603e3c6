/*
 * Publishes the most recently awakened instance through a static field. ChangeScrollPos is a
 * coroutine that yields once, so it ends one frame after it starts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Scrolls the settings list.
/// </summary>
public class ChangeScrollRectScript : MonoBehaviour
{
    public static ChangeScrollRectScript instance;

    private void Awake()
    {
        instance = this;
    }

    public IEnumerator ChangeScrollPos(float newScrollPos)
    {
        yield return null;
    }
}
