using UnityEngine;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Input;
using PELLANOR.VehiclePhysics2.Effects;
using PELLANOR.VehiclePhysics2.Sound;
using UnityEngine.Events;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2.Modules;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class MyXtraTrailers : MonoBehaviour {

	[SerializeField] Rigidbody firstTrailerRB=null;
	[SerializeField] Transform firstTrailerBackConnPoint=null;
	[SerializeField] VehicleProfiles firstTrailerVProfScript=null;
	[SerializeField,Header("Supply Below 5x from Both trailers And Dollies")]
	Rigidbody[] xtraTrailersRB=null;
	public Transform[] xtraTrailersT=null;
	[SerializeField] VehicleController[] xtraTrailersVCScript=null;
	[SerializeField] Transform[] xtraTrailersFrontConnPoint=null;
	[SerializeField] Transform[] xtraTrailersBackConnPoint=null;
	int totXtraTrailers = 0;

	GameObject[][][] allExtAttachments = null;//outer is for each attachment section,Middle is for each xtra trailers,inner is for each attachment for that xtra trailer
	GameObject[][][] allRimsAttachments = null;//outer for each xtraTrailers,Middle for four wheels,inner is attachment for that wheel
	GameObject[][][] allRimBoltsAttachments = null;//outer is for ecah xtra trailers,middle is for each wheel,inner is for each attachment
	GameObject[][][] allTyreSizeAttachments = null;//outer is for ecah xtra trailers,middle is for each wheel,inner is for each attachment
	GameObject[][][] allTyreArtsAttachments = null;//outer is for ecah xtra trailers,middle is for each wheel,inner is for each attachment

	Transform[][] allVisualWheels;//outer is for each xtra trailers,inner is visual wheels for that xtra trailers

	[Header("Supply Below 1x only from the trailers,Not Dollies")]
	public Collider[] xtraTrailersParkingColl;

	// Sized as the set is made: a vehicle's file sets up its looks (MyVehicleActiveAttachments) before its Start runs.
	void Awake()
	{
		totXtraTrailers = firstTrailerVProfScript.GetTotalTrailersForThisTrailer();

		allVisualWheels = new Transform[totXtraTrailers][];

		allExtAttachments = new GameObject[firstTrailerVProfScript.GetComponent<MyExtTrailerAttachments>().allAttachmentSections.Length][][];
		allRimsAttachments = new GameObject[totXtraTrailers][][];
		allRimBoltsAttachments = new GameObject[totXtraTrailers][][];
		allTyreSizeAttachments = new GameObject[totXtraTrailers][][];
		allTyreArtsAttachments = new GameObject[totXtraTrailers][][];

		for (int k = 0; k < firstTrailerVProfScript.GetComponent<MyExtTrailerAttachments>().allAttachmentSections.Length; k++)
		{
			allExtAttachments[k] = new GameObject[totXtraTrailers][];
		}
	}

	void GetAllVisualWheels()
	{
		LocalMeshVisualWheel[] localWheels;
		int axleSlot;
		for (int k = 0; k < totXtraTrailers; k++)
		{
			allRimsAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().RimsAttachments.Length][];
			allRimBoltsAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().rimBoltsAttachments.Length][];
			allTyreSizeAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<TyreSizeChanger>().playerAttachmentSections.Length][];
			allVisualWheels[k] = new Transform[4];
			localWheels = xtraTrailersT[k].GetComponentsInChildren<LocalMeshVisualWheel>(true);
			for(int i = 0; i < localWheels.Length; i++)
            {
				axleSlot=(int)localWheels[i].axle;
				if (axleSlot > 1)
				{
					axleSlot = 1;
				}
				else
                {
					axleSlot = 0;
                }
				if (xtraTrailersVCScript[k].IsLeftWheel((int)localWheels[i].axle, (int)localWheels[i].wheelNumber))
				{
					allVisualWheels[k][0 + axleSlot] = localWheels[i].transform;
				}
				else
				{
					allVisualWheels[k][2 + axleSlot] = localWheels[i].transform;
				}
			}
			SortOutVisualWheels(k);
		}
	}

	public void SetUpXtraTrailers(bool resetPosRot, Vector3[] savedPos, Vector3[] savedRot)
	{
		// The first extra trailer hangs on the first trailer, each next one on the one before.
		Rigidbody trailerAheadRB = firstTrailerRB;
		if (resetPosRot == false)
		{
			firstTrailerRB.transform.position = savedPos[0];
			firstTrailerRB.transform.eulerAngles = savedRot[0];
			for (int i = 0; i < xtraTrailersRB.Length; i++)
			{
				xtraTrailersT[i].transform.position = savedPos[i + 1];
				xtraTrailersT[i].transform.eulerAngles = savedRot[i + 1];
				xtraTrailersRB[i].transform.position = savedPos[i + 1];
				xtraTrailersRB[i].transform.eulerAngles = savedRot[i + 1];
				xtraTrailersBackConnPoint[i].transform.localEulerAngles = Vector3.zero;
				xtraTrailersBackConnPoint[i].transform.localPosition = new Vector3(0, 0, 5.515f);
				xtraTrailersFrontConnPoint[i].transform.localPosition = new Vector3(0, 0, 5.515f);
				xtraTrailersFrontConnPoint[i].transform.localEulerAngles = Vector3.zero;

			}
		}

		FixedJoint extTrailerHitchComp;
		for (int i = 0; i < xtraTrailersRB.Length; i++)
		{
			xtraTrailersParkingColl[i] = xtraTrailersT[i].Find("--> ParkingTrigCollObj").GetComponent<BoxCollider>();
			xtraTrailersParkingColl[i].enabled = false;

			xtraTrailersBackConnPoint[i] = xtraTrailersT[i].Find("Back_Connection_Point");
			xtraTrailersFrontConnPoint[i] = xtraTrailersT[i].Find("Front_Connection_Point");
			xtraTrailersBackConnPoint[i].localPosition = new Vector3(0f, 0f, 5.515f);
			xtraTrailersBackConnPoint[i].localEulerAngles = Vector3.zero;
			xtraTrailersFrontConnPoint[i].localPosition = new Vector3(0f, 0f, 5.515f);
			xtraTrailersFrontConnPoint[i].localEulerAngles = Vector3.zero;

			xtraTrailersRB[i].isKinematic = false;
			xtraTrailersVCScript[i].externalReferenceFrame = 0;
			xtraTrailersRB[i].solverIterations = 30;
			xtraTrailersRB[i].solverVelocityIterations = 30;

			extTrailerHitchComp = xtraTrailersT[i].GetComponent<TrailerHitchModule>().connJoint;
			extTrailerHitchComp.autoConfigureConnectedAnchor = false;
			extTrailerHitchComp.connectedAnchor = new Vector3(0, 0, 5.515f);

			xtraTrailersT[i].GetComponent<TrailerModule>().connector = trailerAheadRB;
			trailerAheadRB = xtraTrailersRB[i];
		}
	}

	public void SetParentForXtraTrailers(int newParentIdentifier)
	{
		switch (newParentIdentifier)
        {
			case 0:
				firstTrailerRB.transform.parent = transform.parent;
				break;
			case 1:
				firstTrailerRB.transform.parent = transform.parent.Find(GameManager.Instance.VehicleUpgradeScreenScript.playerVehicleSlots[
				GameManager.Instance.VehicleUpgradeScreenScript.VehicleToBeUpgraded].slotsAssetManageParent.name);
				break;
		}
		for (int i = 0; i < xtraTrailersT.Length; i++)
		{
			xtraTrailersT[i].transform.parent = firstTrailerRB.transform.parent;
		}
	}

	public void SleepAllXtraTrailers()
    {
		for (int i=0;i<xtraTrailersRB.Length;i++)
        {
			xtraTrailersT[i].gameObject.SetActive(false);
        }
    }

	public void WakeAllXtraTrailers()
    {
		xtraTrailersT[0].position = firstTrailerBackConnPoint.position;
		xtraTrailersT[0].transform.eulerAngles = firstTrailerBackConnPoint.transform.eulerAngles;

		for (int i=1;i<xtraTrailersRB.Length;i++)
        {
			xtraTrailersT[i].position = xtraTrailersBackConnPoint[i-1].position;
			xtraTrailersT[i].transform.eulerAngles = xtraTrailersBackConnPoint[i - 1].transform.eulerAngles;

		}

		for (int i = 0; i < xtraTrailersRB.Length; i++)
		{
			xtraTrailersT[i].gameObject.SetActive(true);
		}
    }

	void SortOutVisualWheels(int xtraTrailerIndex)
	{
		xtraTrailersVCScript[xtraTrailerIndex].axles[0].leftVisual = allVisualWheels[xtraTrailerIndex][0].gameObject;
		xtraTrailersVCScript[xtraTrailerIndex].axles[1].leftVisual = allVisualWheels[xtraTrailerIndex][1].gameObject;
		xtraTrailersVCScript[xtraTrailerIndex].axles[0].rightVisual = allVisualWheels[xtraTrailerIndex][2].gameObject;
		xtraTrailersVCScript[xtraTrailerIndex].axles[1].rightVisual = allVisualWheels[xtraTrailerIndex][3].gameObject;
	}

	public void AddGleySystemScriptOnAllXtraTrailers()
    {
		for (int i=0;i<xtraTrailersT.Length;i++)
        {
			xtraTrailersT[i].GetComponent<TrailerModule>().connector = xtraTrailersRB[i];
		}
	}

	public void ChangeRainTrailEffectObjStatus(bool newStatus)
	{
		for (int i=0;i<totXtraTrailers;i++)
        {
			xtraTrailersT[i].Find("Trailer_TrailRain").gameObject.SetActive(newStatus);
        }
	}

	public void GetTrailersExtAttachmentsForXtraTrailers()
	{
		MyExtTrailerAttachments[] tempExtComp = new MyExtTrailerAttachments[totXtraTrailers];
		for (int k = 0; k < totXtraTrailers; k++)
		{
			tempExtComp[k] = xtraTrailersT[k].GetComponent<MyExtTrailerAttachments>();
			for (int i = 0; i < firstTrailerVProfScript.GetComponent<MyExtTrailerAttachments>().allAttachmentSections.Length; i++)
			{
				allExtAttachments[i][k] = new GameObject[tempExtComp[k].allAttachmentSections[i].attachment.Length];
				for (int j = 0; j < tempExtComp[k].allAttachmentSections[i].attachment.Length; j++)
				{
					allExtAttachments[i][k][j] = tempExtComp[k].allAttachmentSections[i].attachment[j].gameObject;
				}

			}
		}
	}

	public void GetAllRimsAndTyreArtsAttachmentsForXtraTrailers()
	{
		AttachmentOn_BoltsRims[] tempBoltRimComp = new AttachmentOn_BoltsRims[totXtraTrailers];
		TyreSizeChanger[] tempTyreSizeComp = new TyreSizeChanger[totXtraTrailers];
		for (int k = 0; k < totXtraTrailers; k++)
		{
			allRimsAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().RimsAttachments.Length][];
			allRimBoltsAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().rimBoltsAttachments.Length][];
			tempBoltRimComp[k] = xtraTrailersT[k].GetComponent<AttachmentOn_BoltsRims>();
			for (int j = 0; j < firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().RimsAttachments.Length; j++)
			{
				allRimsAttachments[k][j] = new GameObject[tempBoltRimComp[k].RimsAttachments[j].attachment.Length];
				allRimBoltsAttachments[k][j] = new GameObject[tempBoltRimComp[k].rimBoltsAttachments[j].attachment.Length];
				for (int z = 0; z < tempBoltRimComp[k].RimsAttachments[j].attachment.Length; z++)
				{
					allRimsAttachments[k][j][z] = tempBoltRimComp[k].RimsAttachments[j].attachment[z].gameObject;
				}
				for (int z = 0; z < tempBoltRimComp[k].rimBoltsAttachments[j].attachment.Length; z++)
				{
					allRimBoltsAttachments[k][j][z] = tempBoltRimComp[k].rimBoltsAttachments[j].attachment[z].gameObject;
				}
			}
			allTyreArtsAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().tyreArtsAttachments.Length][];
			for (int j = 0; j < firstTrailerVProfScript.GetComponent<AttachmentOn_BoltsRims>().tyreArtsAttachments.Length; j++)
			{
				allTyreArtsAttachments[k][j] = new GameObject[tempBoltRimComp[k].tyreArtsAttachments[j].attachment.Length];
				for (int z = 0; z < tempBoltRimComp[k].tyreArtsAttachments[j].attachment.Length; z++)
				{
					allTyreArtsAttachments[k][j][z] = tempBoltRimComp[k].tyreArtsAttachments[j].attachment[z].gameObject;
				}
			}
		}

		for (int k = 0; k < totXtraTrailers; k++)
		{
			allTyreSizeAttachments[k] = new GameObject[firstTrailerVProfScript.GetComponent<TyreSizeChanger>().playerAttachmentSections.Length][];
			tempTyreSizeComp[k] = xtraTrailersT[k].GetComponent<TyreSizeChanger>();
			for (int j = 0; j < firstTrailerVProfScript.GetComponent<TyreSizeChanger>().playerAttachmentSections.Length; j++)
			{
				allTyreSizeAttachments[k][j] = new GameObject[tempTyreSizeComp[k].playerAttachmentSections[j].attachment.Length];

				for (int z = 0; z < tempTyreSizeComp[k].playerAttachmentSections[j].attachment.Length; z++)
				{
					allTyreSizeAttachments[k][j][z] = tempTyreSizeComp[k].playerAttachmentSections[j].attachment[z].gameObject;
				}
			}
		}
	}

	public void ChangeActiveExtAttachmentStatus(int attachSectionIndex, int attachIndex, bool newStatus)
	{
		for (int k=0;k<totXtraTrailers;k++)
        {
			if (allExtAttachments[attachSectionIndex][k].Length != 0)
			{
				xtraTrailersT[k].GetComponent<MyExtTrailerAttachments>().ChangeAttachmentStatus(attachSectionIndex, attachIndex, newStatus);
				allExtAttachments[attachSectionIndex][k][attachIndex].SetActive(newStatus);
			}
        }
	}

	public void DoExteriorAttachmentForTrailers(int selectedAttachSectionIndex,int attachmentIndex, bool newStatus)
    {
		for (int k = 0; k < totXtraTrailers; k++)
		{
			if (allExtAttachments[selectedAttachSectionIndex][k].Length != 0)
			{
				xtraTrailersT[k].GetComponent<MyExtTrailerAttachments>().ChangeAttachmentStatus(selectedAttachSectionIndex, attachmentIndex, newStatus);
				allExtAttachments[selectedAttachSectionIndex][k][attachmentIndex].SetActive(newStatus);
			}
		}
	}

	public void ChangeRimsAttachmentStatus(int prevRimsAttachmentIndex, int newRimsAttachmentIndex)
	{
		for (int k=0;k<totXtraTrailers;k++)
        {
			if (allRimsAttachments[k][prevRimsAttachmentIndex].Length != 0)
			{
				for (int i = 0; i < allRimsAttachments[k][prevRimsAttachmentIndex].Length; i++)
				{
					allRimsAttachments[k][prevRimsAttachmentIndex][i].SetActive(false);
				}
				for (int i = 0; i < allRimsAttachments[k][newRimsAttachmentIndex].Length; i++)
				{
					allRimsAttachments[k][newRimsAttachmentIndex][i].SetActive(true);
				}
			}

			if (allRimBoltsAttachments[k][prevRimsAttachmentIndex].Length != 0)
			{
				for (int i = 0; i < allRimBoltsAttachments[k][prevRimsAttachmentIndex].Length; i++)
				{
					allRimBoltsAttachments[k][prevRimsAttachmentIndex][i].SetActive(false);
				}
				for (int i = 0; i < allRimBoltsAttachments[k][newRimsAttachmentIndex].Length; i++)
				{
					allRimBoltsAttachments[k][newRimsAttachmentIndex][i].SetActive(true);
				}
			}
		}
	}

	public void ChangeTyreArtAttachmentStatus(int prevAttachmentIndex, int newAttachmentIndex)
	{
		for (int k=0;k<totXtraTrailers;k++)
        {
			for (int i = 0; i < 4; i++)
			{
				if (allTyreArtsAttachments[k][prevAttachmentIndex][i].activeSelf == true)
				{
					allTyreArtsAttachments[k][prevAttachmentIndex][i].SetActive(false);
					allTyreArtsAttachments[k][newAttachmentIndex][i].SetActive(true);
				}
			}
		}
	}

	public void ChangeRimBoltsAttachmentStatus(int prevAttachmentIndex, int newAttachmentIndex)
	{
		for (int k=0;k<totXtraTrailers;k++)
        {
			for (int i = 0; i < allRimBoltsAttachments[k][0].Length; i++)
			{
				if (allRimBoltsAttachments[k][0][i].activeInHierarchy == true)
				{
					allRimBoltsAttachments[k][0][i].SetActive(false);
					allRimBoltsAttachments[k][newAttachmentIndex][i].SetActive(true);
				}
			}
			for (int i = 0; i < allRimBoltsAttachments[k][1].Length; i++)
			{
				if (allRimBoltsAttachments[k][1][i].activeInHierarchy == true)
				{
					allRimBoltsAttachments[k][1][i].SetActive(false);
					allRimBoltsAttachments[k][newAttachmentIndex][i].SetActive(true);
				}
			}
			for (int i = 0; i < allRimBoltsAttachments[k][2].Length; i++)
			{
				if (allRimBoltsAttachments[k][2][i].activeInHierarchy == true)
				{
					allRimBoltsAttachments[k][2][i].SetActive(false);
					allRimBoltsAttachments[k][newAttachmentIndex][i].SetActive(true);
				}
			}
			for (int i = 0; i < allRimBoltsAttachments[k][3].Length; i++)
			{
				if (allRimBoltsAttachments[k][3][i].activeInHierarchy == true)
				{
					allRimBoltsAttachments[k][3][i].SetActive(false);
					allRimBoltsAttachments[k][newAttachmentIndex][i].SetActive(true);
				}
			}
		}
	}
}
