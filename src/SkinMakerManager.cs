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
	}

	private void GetAllItems()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// This always returns null, so callers must handle a null array.
	/// </summary>
	public byte[] SaveCurrSkin()
	{
		return null;
	}

	public void DeleteCurrSkin()
	{
	}

	public void ApplyImportedNewSkin(Texture2D newSkin)
	{
	}

	public byte[] ExportCurrSkin()
	{
		return null;
	}

	private void ApplySavedSkin()
	{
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
