using System;
using UnityEngine;

/// <summary>
/// Tells the driving scripts which camera references to use: the tutorial's own cameras, or the
/// real ones once they are to be assigned again.
/// </summary>
public class MyReferencesManager : MonoBehaviour
{
    public static MyReferencesManager instance;

    [Serializable]
    public class ReferencesSettings
    {
        public bool NonLocalcameras;
    }

    public ReferencesSettings AssigningReferences = new ReferencesSettings();

    public bool ReAssigningReferencesNeeded;

    private void Awake()
    {
        instance = this;
    }
}
