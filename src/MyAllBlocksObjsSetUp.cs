using UnityEngine;

/// <summary>
/// The garage scene's job blocks; ResetAllItems refreshes their colours.
/// </summary>
public class MyAllBlocksObjsSetUp : MonoBehaviour
{
    public void ResetAllItems()
    {
    }
}
