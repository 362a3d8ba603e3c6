using System;
using UnityEngine;

/// <summary>
/// Holds the interior camera settings: rotation with the steering and rotation speed.
/// </summary>
public class CamerasManager : MonoBehaviour
{
    public static CamerasManager instance;

    public InteriorCamSettings ic = new InteriorCamSettings();

    private void Awake()
    {
        instance = this;
    }

    [Serializable]
    public class InteriorCamSettings
    {
        public bool rotateWithSteering;
        public float intCamRotSpeed;
    }
}
