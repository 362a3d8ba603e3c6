/*
 * Holds one city hub's data: two self indexes, a serializable city model that nests the city name,
 * the menu object, and a worker whose working flag PlayWorkingAnim sets. The nested classes are
 * Serializable and initialised inline, so they are never null in a fresh component.
 */
using System;
using UnityEngine;

/// <summary>
/// A city on the jobs map, with its city menu and its worker.
/// </summary>
public class MapHub : MonoBehaviour
{
    public int SelfIndex;
    public int MapHubPropScrptRefSelfIndex;

    public CityModel CityModelRef = new CityModel();

    public GameObject CurrentCityMenuObj;

    public CityWorkerAnims CityWorker = new CityWorkerAnims();

    public void RuntimeOpenCloseCityMenu()
    {
        // Flips the menu between shown and hidden. CurrentCityMenuObj must be assigned in the
        // inspector before this is called.
        CurrentCityMenuObj.SetActive(!CurrentCityMenuObj.activeSelf);
    }

    [Serializable]
    public class CityModel
    {
        public CityInfo CityData = new CityInfo();
    }

    [Serializable]
    public class CityInfo
    {
        public string CityName;
    }

    [Serializable]
    public class CityWorkerAnims
    {
        public bool isWorking;   //the worker's working animation plays while this is true

        public void PlayWorkingAnim(bool newStatus)
        {
            isWorking = newStatus;
        }
    }
}
