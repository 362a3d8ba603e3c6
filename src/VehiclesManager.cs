using System;
using UnityEngine;

/// <summary>
/// Scene object that the level scripts hold a reference to. It keeps the active vehicle's health
/// and save site, and the engine oil drained so far.
/// </summary>
public class VehiclesManager : MonoBehaviour
{
    public ActiveVehicle CurrActiveVehicle = new ActiveVehicle();

    public int TotalEngineOilDrain;

    public bool vehicleOnAndRunning, vehicleOnAndRunningButNotBecauseof3DTouchStick;

    [Serializable]
    public class ActiveVehicle
    {
        public VehicleHealth healthRef = new VehicleHealth();

        public Vector3 CurrSaveSitePos;
    }

    [Serializable]
    public class VehicleHealth
    {
        public float MaxHealth;
        public float CurrHealth;
    }
}
