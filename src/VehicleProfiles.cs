using UnityEngine;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Input;
using PELLANOR.VehiclePhysics2.Effects;
using PELLANOR.VehiclePhysics2.Sound;
using UnityEngine.Events;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2.Modules;
using PaintIn3D;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class VehicleProfiles : MonoBehaviour {

	[Header("For All Trucks/Trailers")]
	public MyGameManager.VehicleType vehicleType;
	public MyGameManager.VehicleCondition vehicleCondition;
	public MyGameManager.VehicleJobType vehicleJobType;
	public int VehiclePriceAsNew;
	[HideInInspector]
	public int PlayerBuyPrice;
	public string[] vehicleInfo;
	public int thisVehicleType;
	public bool gotSpecialDrivingPoints;
	public float vehicleTopSpeed;
	[Space(10)]
	[Header("Only if Its A Truck")]
	public MyGameManager.TruckType truckType;
	public int defaultEnginIndex;
	public int defaultGearBoxIndex;
	public Renderer dashNaviDisplayRend;
	[Space(10)]
	[Header("Only if Its A Semi Truck")]
	public MyGameManager.SemiTruckBrand semiTruckBrand;
	public MyGameManager.SemiTruckModelVariant semiTruckModelVariant;
	[Space(10)]
	[Header("Only if Its A Trailer")]
	public MyGameManager.TrailerType trailerType;
	[HideInInspector]
	public int ThisVehicleOrigArrayIndex = 0;
	[HideInInspector]
	public string SaveLoadName;
	[HideInInspector]
	public float vehicleMilageLeftAtStartPercent;
	[HideInInspector]
	public float[] vehiclePartsMilageLeftAtStartPercent;

	private UnityEvent onDriverLeft;
	private UnityEvent onDriverArrived;
	[HideInInspector]
	public UnityEvent onVehicleSleep;
	[HideInInspector]
	public UnityEvent onVehicleWake;

	string thisVehicleOrigName;

	Transform parkingTrigCollObj = null;
	TrailerHitchModule thisTruckConnScript;
	TrailerModule thisTrailerConnScript;
	Rigidbody vehicleRigidbody;
	VehicleController connVCScript;
	[HideInInspector]
	public bool _isAwake = true;
	[HideInInspector]
	public MyXtraTrailers myXtraTrailersScript;
	[HideInInspector]
	public Transform ConnectedTrailer;

	Transform[] allVisualWheels;

	void Awake()
	{
		vehicleRigidbody = GetComponent<Rigidbody>();
		connVCScript = GetComponent<VehicleController>();
		if (truckType == MyGameManager.TruckType.SemiTruck)
		{
			if (transform.Find("Semi_Truck_Cabin_Only"))
			{
				thisTruckConnScript = transform.Find("Semi_Truck_Cabin_Only").GetComponent<TrailerHitchModule>();
			}
			else if (transform.Find("HeavyHaulSemi_Truck_Cabin_Only"))
			{
				thisTruckConnScript = transform.Find("HeavyHaulSemi_Truck_Cabin_Only").GetComponent<TrailerHitchModule>();
			}
		}
		else
		{
			if (transform.name.Contains("Tanker"))
			{
				thisTrailerConnScript = transform.Find("Tanker_Truck_Cabin_Only").GetComponent<TrailerModule>();
			}
			else
			{
				thisTrailerConnScript = transform.Find("Semi_Truck_Cabin_Only").GetComponent<TrailerModule>();
			}
		}
	}

	void OnEnable()
	{
		thisVehicleOrigName = transform.name;
	}

	public void CustomizationSceneSetup()
    {
		parkingTrigCollObj = transform.parent.Find("--> ParkingTrigCollObj").transform;
		BasicSetup();
		SetupTheVehicle(false);
    }

	void BasicSetup()
	{
		if (vehicleType != MyGameManager.VehicleType.Trailer)
		{
			for (int i = 0; i < MyGameManager.instance.allTrucksVProfScripts.Length; i++)
			{
				if (MyGameManager.instance.allTrucksVProfScripts[i].name == thisVehicleOrigName)
				{
					ThisVehicleOrigArrayIndex = i;
					break;
				}
			}
		}
		SaveLoadName = thisVehicleOrigName;

		myXtraTrailersScript = GetComponent<MyXtraTrailers>();
	}

	void SetupTheVehicle(bool newStatus)
	{
		vehicleRigidbody.isKinematic = newStatus;
		transform.GetComponent<MyPlayerVehicle_MainController>().enabled = !newStatus;

		transform.GetComponent<VehicleController>().enabled = !newStatus;
		transform.GetComponent<CarPhoneSetup>().enabled = !newStatus;
		if(transform.Find("--> CustomizationUIControl"))
		transform.Find("--> CustomizationUIControl").gameObject.SetActive(true);

		if (GetComponent<ExteriorAttachmentsController>() != false)
		{
			GetComponent<ExteriorAttachmentsController>().enabled = newStatus;
			transform.Find("--> CustomizationUIControl").GetComponent<UpgradeUIControl>().HideExteriorCustomizationUI();
		}
		else
		{
			transform.Find("--> CustomizationUIControl").GetComponent<UpgradeUIControl>().ShowExteriorCustomizationUI();
		}

		transform.Find("--> HeadLights").gameObject.SetActive(newStatus);
		transform.Find("--> TailLights").gameObject.SetActive(newStatus);

		if (thisVehicleOrigName.Contains("SemiTruck"))
		{
			transform.Find("Semi_Truck_Cabin_Only").GetComponent<AudioController>().enabled = newStatus;
			transform.Find("Semi_Truck_Cabin_Only").GetComponent<AudioRandom>().enabled = newStatus;
			transform.GetComponent<EngineAndGearBoxManager>().enabled = newStatus;
			GetComponent<MyPlayerMenuControl_InGame>().ChangeTruckSettingsValue(newStatus);
		}
		else if (thisVehicleOrigName.Contains("HeavyHaulSemi"))
		{
			transform.Find("HeavyHaulSemi_Truck_Cabin_Only").GetComponent<AudioController>().enabled = newStatus;
			transform.Find("HeavyHaulSemi_Truck_Cabin_Only").GetComponent<AudioRandom>().enabled = newStatus;
			transform.GetComponent<EngineAndGearBoxManager>().enabled = newStatus;
			GetComponent<MyPlayerMenuControl_InGame>().ChangeTruckSettingsValue(newStatus);
		}

		parkingTrigCollObj.gameObject.SetActive(newStatus);
		parkingTrigCollObj.GetComponent<BoxCollider>().enabled = newStatus;

		if (thisVehicleOrigName.Contains("Trailer") && thisVehicleOrigName.Contains("Tanker") == false)
		{
			transform.Find("Trailer_TrailRain").GetComponent<ParticleSystem>().Stop();
			transform.Find("Smoke_System_Right").GetComponent<ParticleSystem>().Stop();
			transform.Find("Smoke_System_Left").GetComponent<ParticleSystem>().Stop();

			transform.Find("Smoke_System_Right").gameObject.SetActive(newStatus);
			transform.Find("Smoke_System_Left").gameObject.SetActive(newStatus);
			transform.Find("Trailer_TrailRain").gameObject.SetActive(newStatus);

			myXtraTrailersScript.xtraTrailersParkingColl[0] = parkingTrigCollObj.GetComponent<BoxCollider>();

			for (int k = 0; k < myXtraTrailersScript.xtraTrailersParkingColl.Length; k++)
			{
				myXtraTrailersScript.xtraTrailersT[k].GetComponent<Rigidbody>().isKinematic = newStatus;
				if (newStatus == false)
				{
					myXtraTrailersScript.xtraTrailersT[k].GetComponent<VehicleController>().externalReferenceFrame = 0;

					myXtraTrailersScript.xtraTrailersT[k].GetComponent<Rigidbody>().solverIterations = 30;
					myXtraTrailersScript.xtraTrailersT[k].GetComponent<Rigidbody>().solverVelocityIterations = 30;

					myXtraTrailersScript.xtraTrailersT[k].GetComponent<TrailerModule>().connector = myXtraTrailersScript.xtraTrailersT[k].GetComponent<Rigidbody>();
				}
				myXtraTrailersScript.xtraTrailersParkingColl[k].enabled = newStatus;

				myXtraTrailersScript.xtraTrailersT[k].Find("Trailer_TrailRain").GetComponent<ParticleSystem>().Stop();
				myXtraTrailersScript.xtraTrailersT[k].Find("Smoke_System_Right").GetComponent<ParticleSystem>().Stop();
				myXtraTrailersScript.xtraTrailersT[k].Find("Smoke_System_Left").GetComponent<ParticleSystem>().Stop();

				myXtraTrailersScript.xtraTrailersT[k].Find("Smoke_System_Right").gameObject.SetActive(newStatus);
				myXtraTrailersScript.xtraTrailersT[k].Find("Smoke_System_Left").gameObject.SetActive(newStatus);
				myXtraTrailersScript.xtraTrailersT[k].Find("Trailer_TrailRain").gameObject.SetActive(newStatus);
			}

			transform.Find("Trailer_TrailRain").gameObject.SetActive(newStatus);
			GetComponent<ExteriorAttachmentsController>().enabled = false;
			transform.Find("--> CustomizationUIControl").GetComponent<UpgradeUIControl>().HideExteriorCustomizationUI();
		}
		if (vehicleType != MyGameManager.VehicleType.Trailer)
		{
			if (thisVehicleOrigName.Contains("SemiTruck") || thisVehicleOrigName.Contains("HeavyHaulSemi"))
			{
				if (thisVehicleOrigName.Contains("SemiTruck"))
				{
					transform.Find("Semi_Truck_Cabin_Only").GetComponent<SoundController>().enabled = newStatus;
				}
				else if (thisVehicleOrigName.Contains("HeavyHaulSemi"))
				{
					transform.Find("HeavyHaulSemi_Truck_Cabin_Only").GetComponent<SoundController>().enabled = newStatus;
					transform.Find("HeavyHaulSemi_Truck_Cabin_Only").GetComponent<TyreScreechController>().enabled = newStatus;
				}
				transform.Find("--> EngineSoundController").GetComponent<EngineGearBoxSoundController>().enabled = newStatus;
			}
			else
			{
				if (thisVehicleOrigName.Contains("Tanker"))
				{
					transform.Find("Tanker_Truck_Cabin_Only").GetComponent<SoundController>().enabled = newStatus;
					transform.Find("Tanker_Truck_Cabin_Only").GetComponent<TyreScreechController>().enabled = newStatus;
				}
				else
				{
					transform.Find("Semi_Truck_Cabin_Only").GetComponent<SoundController>().enabled = newStatus;
				}
				transform.Find("--> EngineSoundController").GetComponent<EngineGearBoxSoundController>().enabled = newStatus;
			}
		}
		else
		{
			for (int k = 0; k < myXtraTrailersScript.xtraTrailersT.Length; k++)
			{
				if (thisVehicleOrigName.Contains("Tanker"))
				{
					myXtraTrailersScript.xtraTrailersT[k].GetComponent<SoundController>().enabled = newStatus;
					myXtraTrailersScript.xtraTrailersT[k].GetComponent<TyreScreechController>().enabled = newStatus;
				}
				else
				{
					myXtraTrailersScript.xtraTrailersT[k].GetComponent<SoundController>().enabled = newStatus;
				}
			}
		}
	}

	public void AddGleySystemScript()
    {
		if (transform.Find("360UnitsGleyTrafficSystem"))
		{
			if (thisVehicleOrigName.Contains("SemiTruck") || thisVehicleOrigName.Contains("HeavyHaulSemi"))
			{
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<BoxCollider>().isTrigger = false;
				transform.Find("360UnitsGleyTrafficSystem").gameObject.AddComponent<Rigidbody>();
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().isKinematic = true;
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().mass = 10;
				transform.Find("360UnitsGleyTrafficSystem").gameObject.AddComponent<WheelsRotationController>();
			}
			else if (thisVehicleOrigName.Contains("Tanker"))
			{
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<BoxCollider>().isTrigger = false;
				transform.Find("360UnitsGleyTrafficSystem").gameObject.AddComponent<Rigidbody>();
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().isKinematic = true;
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().mass = 10;
				transform.Find("360UnitsGleyTrafficSystem").gameObject.AddComponent<WheelsRotationController>();
			}
			else
			{
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<BoxCollider>().isTrigger = false;
				transform.Find("360UnitsGleyTrafficSystem").gameObject.AddComponent<Rigidbody>();
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().isKinematic = true;
				transform.Find("360UnitsGleyTrafficSystem").GetComponent<Rigidbody>().mass = 30;
			}
		}
	}

	public void NormalSceneSetup()
	{
		parkingTrigCollObj = transform.parent.Find("--> ParkingTrigCollObj").transform;
		SaveLoadName = thisVehicleOrigName;
		SetupTheVehicle(true);
		AddGleySystemScript();
	}

	void GetAllVisualWheels()
	{
		allVisualWheels = new Transform[4];
		LocalMeshVisualWheel[] localWheels = transform.GetComponentsInChildren<LocalMeshVisualWheel>(true);
		int axleSlot;
		for (int i = 0; i < localWheels.Length; i++)
		{
			axleSlot = (int)localWheels[i].axle;
			if (axleSlot > 1)
			{
				axleSlot = 1;
            }
			else
            {
				axleSlot = 0;
            }
			if (connVCScript.IsLeftWheel((int)localWheels[i].axle, (int)localWheels[i].wheelNumber))
			{
				allVisualWheels[0+ axleSlot] = localWheels[i].transform;
			}
			else
			{
				allVisualWheels[2+ axleSlot] = localWheels[i].transform;
			}
		}

		SortOutVisualWheels();
	}

	void SetNewVehiclesPriceAndLife()
	{
	}

	void RefreshUsedTruck()
	{
		PlayersMainController.Instance.RefreshUsedVehicles();
	}

	public void DriverHasArrived()
	{
		if (IsInvoking("CheckThisVehicleForActiveJobSetting") == true)
		{
			CancelInvoke("CheckThisVehicleForActiveJobSetting");
		}
		Invoke("CheckThisVehicleForActiveJobSetting", 0.2f);
	}

	public void DriverHasLeft()
	{
		// The arrival's check waits 0.2 s; a driver gone by then does not arrive.
		CancelInvoke("CheckThisVehicleForActiveJobSetting");
	}

	void CheckThisVehicleForActiveJobSetting()
	{
		switch (MyGameManager.instance.currentGameActiveJobSetting)
		{
			case MyGameManager.All.ActiveJobSettings.TruckOnly:
				{
					if (vehicleType == MyGameManager.VehicleType.Trailer)
					{
						myXtraTrailersScript.WakeAllXtraTrailers();
					}
					WakeTheVehicle();
					break;
				}
			case MyGameManager.All.ActiveJobSettings.TrailerONLY:
				{
					if (vehicleType == MyGameManager.VehicleType.Trailer)
					{
						SleepTheVehicle();
						myXtraTrailersScript.SleepAllXtraTrailers();
					}
					else
					{
						WakeTheVehicle();
					}
					break;
				}
		}
	}

	public void SleepTheVehicle()
    {
		if (thisVehicleOrigName.Contains("Tanker_Trailer"))
		{
			transform.parent.Find("360UnitsGleyTrafficSystem").GetComponent<WheelsRotationController>().enabled = false;
		}
		_isAwake = false;
		transform.Find("VehiclePhysics").gameObject.SetActive(false);
	}

	public void WakeTheVehicle()
	{
		if (thisVehicleOrigName.Contains("Tanker_Trailer"))
		{
			transform.parent.Find("360UnitsGleyTrafficSystem").GetComponent<WheelsRotationController>().enabled = true;
		}
		_isAwake = true;
		transform.Find("VehiclePhysics").gameObject.SetActive(true);
	}

	void SortOutVisualWheels()
	{
		connVCScript.axles[0].leftVisual = allVisualWheels[0].gameObject;
		connVCScript.axles[1].leftVisual = allVisualWheels[1].gameObject;
		connVCScript.axles[0].rightVisual = allVisualWheels[2].gameObject;
		connVCScript.axles[1].rightVisual = allVisualWheels[3].gameObject;
	}

	public int GetTotalTrailersForThisTrailer()
	{
		if(vehicleType == MyGameManager.VehicleType.Trailer)
        {
			if (thisVehicleOrigName.Contains("Normal"))
			{
				return 2;
			}
			else if (thisVehicleOrigName.Contains("Tanker"))
			{
				return 4;
			}
			else
			{
				return 1;
			}
		}
		else
        {
			return 0;
        }
	}

	public float GetSuitableCamDistForConnectingThisTrailer()
    {
		if (vehicleType == MyGameManager.VehicleType.Trailer)
		{
			if (thisVehicleOrigName.Contains("Normal"))
			{
				return 5;
			}
			else if (thisVehicleOrigName.Contains("Tanker"))
			{
				return 2f;
			}
			else
			{
				return 3.4f;
			}
		}
		else
		{
			return 0;
		}
	}
}
