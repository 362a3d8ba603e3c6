using System;
using UnityEngine;
using PELLANOR.VehiclePhysics2;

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
        public bool LocalcamerasAt3ndPerson, drivingTruck, drivingCar, saveInfoAtStartPoints;
    }

    public ReferencesSettings AssigningReferences = new ReferencesSettings();

    public bool ReAssigningReferencesNeeded;

    public VehicleController ThisVehicleController, TruckController, CarController;

    private void Awake()
    {
        instance = this;
    }
}
