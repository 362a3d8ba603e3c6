using System;
using UnityEngine;
using PaintCore;

public class SkinMakerManager : MonoBehaviour
{
	/// <summary>
	/// Awake runs before this component's OnEnable and Start.
	/// </summary>
	private void Awake()
	{
		//keep the body's own mesh, for when the skin maker mesh is swapped out again
		if (UsingDiffSkinMakMesh)
		{
			DefaultMeshFilter = BodyMeshObj.GetComponent<MeshFilter>().sharedMesh;
		}

		GetAllItems();
	}

	private void GetAllItems()
	{
		//the paint shop menu of the scene, closed or open
		SkinMakerMenuScript = FindObjectOfType<SkinMakerMenu>(true);
	}

	//the shown vehicle is the one the paint shop paints, with its saved skin on
	private void OnEnable()
	{
		if (UsingDiffSkinMakMesh)
		{
			BodyMeshObj.GetComponent<MeshFilter>().sharedMesh = SkinMakerMeshFilter;
		}

		if (ChangeSkinBodies)
		{
			OriginalBody.SetActive(false);
			SkinPaintableBody.SetActive(true);
		}

		SkinMakerMenuScript.AssignValues(this);

		ApplySavedSkin();
	}

	private void OnDisable()
	{
		if (UsingDiffSkinMakMesh)
		{
			BodyMeshObj.GetComponent<MeshFilter>().sharedMesh = DefaultMeshFilter;
		}

		if (ChangeSkinBodies)
		{
			SkinPaintableBody.SetActive(false);
			OriginalBody.SetActive(true);
		}
	}

	/// <summary>
	/// Saves the painted texture as PNG bytes into the shown vehicle's file and returns them.
	/// </summary>
	public byte[] SaveCurrSkin()
	{
		VehicleStatus myVehicleFile = CustomizationSceneManager.instance.currOnDisplayVehicleFile;

		SavedSkin = VehiclePaintableScript.GetPngData();
		myVehicleFile.playerMadeBodySkinTexture = SavedSkin;
		SaveLoadSystem.SaveVehicleFile(myVehicleFile);
		SavedANewSkin = true;

		VehiclePaintsScript.ShowNewBodySkinTexture(SavedSkin);

		return SavedSkin;
	}

	//back to the vehicle's own skin, the saved one stays in its file until the next save
	public void DeleteCurrSkin()
	{
		VehiclePaintableScript.Replace(VehiclePaintableScript.Texture, Color.white);

		VehiclePaintsScript.ClearCurrBodySkinTexture();
	}

	public void ApplyImportedNewSkin(Texture2D newSkin)
	{
		VehiclePaintableScript.Replace(newSkin, Color.white);
	}

	public byte[] ExportCurrSkin()
	{
		return VehiclePaintableScript.GetPngData();
	}

	//the skin saved in the shown vehicle's file, else the vehicle's own one
	private void ApplySavedSkin()
	{
		SavedSkin = CustomizationSceneManager.instance.currOnDisplayVehicleFile.playerMadeBodySkinTexture;

		if (SavedSkin != null)
		{
			Texture2D savedSkinTexture = new Texture2D(2, 2);
			savedSkinTexture.LoadImage(SavedSkin);
			SavedSkinTexture = savedSkinTexture;

			VehiclePaintableScript.Replace(SavedSkinTexture, Color.white);
		}
		else
		{
			VehiclePaintableScript.Replace(VehiclePaintableScript.Texture, Color.white);
		}
	}

	private SkinMakerMenu SkinMakerMenuScript;

	//names that go into the exported skin's file name
	public string TankName;
	public string Teamname;

	[SerializeField]
	private MyVehicleActiveAttachments VehiclePaintsScript;

	[SerializeField]
	private CwPaintableTexture VehiclePaintableScript;

	/// <summary>
	/// Not serialized, so it is null until assigned in code.
	/// </summary>
	private byte[] SavedSkin;

	private Texture SavedSkinTexture;

	private bool SavedANewSkin;

	[SerializeField]
	[Header("Tick If using Below and then assign as well, otherwise leave empty")]
	private bool UsingDiffSkinMakMesh;

	[SerializeField]
	private Mesh SkinMakerMeshFilter;

	[SerializeField]
	private GameObject BodyMeshObj;

	/// <summary>
	/// Not serialized, so it holds no mesh until set at runtime.
	/// </summary>
	private Mesh DefaultMeshFilter;

	[SerializeField]
	[Header("Supply Below OnLy If Its An EU Truck With Double Body")]
	private bool ChangeSkinBodies;

	[SerializeField]
	private GameObject OriginalBody;

	[SerializeField]
	private GameObject SkinPaintableBody;
}
