using System;
using UnityEngine;

/// <summary>
/// Holds the interior camera settings: rotation with the steering and rotation speed, kept in the
/// PlayerPrefs keys the vehicle cameras read.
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
        public bool rotateWithSteering
        {
            get { return PlayerPrefs.GetInt("RotateCamByControl", 0) == 1; }
            set { PlayerPrefs.SetInt("RotateCamByControl", value ? 1 : 0); }
        }

        public float intCamRotSpeed
        {
            get { return GlobalVariables.ThisGameCamSpeed; }
            set { GlobalVariables.ThisGameCamSpeed = value; PlayerPrefs.SetFloat("ThisGameCamSpeed", value); }
        }
    }
}
