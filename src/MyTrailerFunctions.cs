/*
 * Drives a trailer's lights and reloads its saved state from the truck it is hitched to. Awake
 * reads the parent vehicle's controller, profile and parts, then loads the trailer's record by
 * save name. Start groups the serialized lights into myVehicleLights, so later calls rely on this
 * order: 0 reverse, 1 brake, 2 tail, 3 left blinker, 4 right blinker. When the truck's functions
 * script arrives through AssignConnTruckValues, the trailer shares that truck's blinker status
 * array and applies the saved light colour and attachments. PlayBlinkers flashes a side for as
 * long as the truck's status flag for it stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Modules.Trailer;

public class MyTrailerFunctions : MonoBehaviour
{
    [HideInInspector]
    public bool activeVehicleInStart = false;

    VehicleController parentVCScript;
    VehicleProfiles parentVPScript;
    MyVehicleActiveParts PartsScript;
    MyVehicleActiveAttachments AttachmentsScript;

    TrailerModule thisTrailerModule;

    [SerializeField] GameObject[] reverseLights;
    [SerializeField] GameObject[] brakeLights;
    [SerializeField] GameObject[] tailLights;
    [SerializeField] GameObject[] leftBlinkerLights;
    [SerializeField] GameObject[] rightBlinkersLights;

    [HideInInspector]
    public GameObject[][] myVehicleLights;

    /// <summary>
    /// Holds the same array object as the truck's currBlinkersStatus, so changes the truck makes
    /// are seen here without copying.
    /// </summary>
    bool[] currConnTruckBlinkersStatus;

    MyVehicleFunctions connTruckFuncScript;

    VehicleStatus myTrailerRecordFile;

    #region Get..... Functions

    public VehicleStatus GetTrailerRecordFile()
    {
        return myTrailerRecordFile;
    }
    #endregion Get..... Functions
    #region Unity Functions

    void Start()
    {
        // The attachments sit on the trailer itself, as its parts do.
        AttachmentsScript = this.transform.parent.gameObject.GetComponent<MyVehicleActiveAttachments>();

        myVehicleLights = new GameObject[5][];
        myVehicleLights[0] = reverseLights;
        myVehicleLights[1] = brakeLights;
        myVehicleLights[2] = tailLights;
        myVehicleLights[3] = leftBlinkerLights;
        myVehicleLights[4] = rightBlinkersLights;
    }

    /// <summary>
    /// Runs before Start, so the vehicle references and the record are ready before the light
    /// groups are built.
    /// </summary>
    private void Awake()
    {
        parentVCScript = this.transform.parent.gameObject.GetComponent<VehicleController>();
        parentVPScript = this.transform.parent.gameObject.GetComponent<VehicleProfiles>();
        thisTrailerModule = parentVCScript.modules.trailer;

        PartsScript = this.transform.parent.gameObject.GetComponent<MyVehicleActiveParts>();

        // Vehicle files are keyed by the vehicle's save name; a trailer with none has no record.
        myTrailerRecordFile = SaveLoadSystem.LoadVehicleFile(parentVPScript.SaveLoadName);

    }

    void LoadVehicleStatus()
    {
        if (myTrailerRecordFile == null)
            return;

        ApplyLightsSettings();
    }
    
    /// <summary>
    /// The saved colour goes into the emission colour of every blinker. If the record marks the
    /// lights as equal, it also becomes the base and emission colour of the first brake light.
    /// Saved exterior attachments are then matched to the record.
    /// </summary>
    public void ApplyLightsSettings()
    {
        MyVehicleFunctions connTruckRootFuncScript;

        connTruckRootFuncScript = parentVCScript.modules.trailer.connectedVehicle.behavior.GetComponent<MyVehicleFunctions>();

        if (myTrailerRecordFile == null ||
            connTruckRootFuncScript == null)
            return;

        // Replaces the cached truck script with one found in the truck's children, which is the
        // one used afterwards.
        connTruckFuncScript =
            parentVCScript.modules.trailer.connectedVehicle.behavior.GetComponentInChildren<MyVehicleFunctions>();


        Color32 newColour = GetColourFromByteArray(myTrailerRecordFile.light_colour_change);

        MeshRenderer renderer;



        GameObject[] HazardsArray = GetAllBlinkersForHazardLightArray();

        for (int a = 0; a < HazardsArray.Length; a++)
        {
            renderer = HazardsArray[a].GetComponent<MeshRenderer>();

            renderer.material.SetColor("_EmissionColor", newColour);


        }




        if(myTrailerRecordFile.trailersLightsEquals == 1)
        {
            renderer = brakeLights[0].GetComponent<MeshRenderer>();
            renderer.material.color = newColour;

            renderer.material.SetColor("_EmissionColor", newColour);
        }



        if (myTrailerRecordFile.trailersExtAttachmentsStatus != null &&
            myTrailerRecordFile.trailersExtAttachmentsStatus.Length > 0)
        {
            // The trailer's attachment script needs the truck's attachment script set before the
            // record's statuses can be applied.
            if (AttachmentsScript.mybehaviourVehicleAttachsScript == null)
            {
                AttachmentsScript.AssignMainVehicleBehaviourAttachmentScript(
                    parentVCScript.modules.trailer.connectedVehicle.behavior.gameObject.GetComponent<MyVehicleActiveAttachments>());
            }
            AttachmentsScript.EqualiseIncomingSingleTruckAttachmentsToFile
            (transform.parent.gameObject.GetComponent<VehicleController>(),
            parentVPScript, myTrailerRecordFile.trailersExtAttachmentsStatus);
        }
    }


    /// <summary>
    /// Left blinkers come first, then right ones. For example, with 2 left and 2 right, slots 0 and
    /// 1 hold the left lights and slots 2 and 3 hold right lights 0 and 1.
    /// </summary>
    GameObject[] GetAllBlinkersForHazardLightArray()
    {
        GameObject[] AllBlinkersForHazardLightArray = new GameObject[leftBlinkerLights.Length + rightBlinkersLights.Length];

        for (int a = 0; a < leftBlinkerLights.Length; a++)
        {
            AllBlinkersForHazardLightArray[a] = leftBlinkerLights[a];
        }

        for (int b = leftBlinkerLights.Length; b < AllBlinkersForHazardLightArray.Length; b++)
        {
            AllBlinkersForHazardLightArray[b] = rightBlinkersLights[b - leftBlinkerLights.Length];
        }


        return AllBlinkersForHazardLightArray;
    }

    /// <summary>
    /// Index follows the myVehicleLights order. The lights stay in the scene because only their
    /// renderers are shown or hidden.
    /// </summary>
    public void SetMyLights(int MyLightSeq, bool newStatus)
    {
        MeshRenderer newRenderer;

        for (int a = 0; a < myVehicleLights[MyLightSeq].Length; a++)
        {
            newRenderer = myVehicleLights[MyLightSeq][a].GetComponent<MeshRenderer>();
            newRenderer.enabled = newStatus;
        }
    }

    /// <summary>
    /// Each pass of the inner loop runs two rounds, 1 and 3. Round 1 turns light 0 on and light 1
    /// off, and round 3 turns them the other way. Each round waits 0.25 s of real time, so the
    /// timing ignores the time scale and one full swap takes 0.5 s. The outer loop checks the
    /// truck's flag again after every full swap.
    /// </summary>
    IEnumerator PlayBlinkers(int blinkersIndex)
    {
        int currRoundNo = 0;

        // 3 selects the left side; any other index flashes the right side. The truck's status
        // array holds 0 left, 1 right, 2 hazard, so the light slot is 3 past the side.
        if (blinkersIndex == 3)
        {
            while (currConnTruckBlinkersStatus[blinkersIndex - 3] == true)
            {
                currRoundNo = 1;

                while (currRoundNo < 5)
                {
                    leftBlinkerLights[0].SetActive(currRoundNo != 3);
                    leftBlinkerLights[1].SetActive(currRoundNo != 1);

                    currRoundNo += 2;
                    yield return new WaitForSecondsRealtime(0.25f);
                }
            }
        }
        else
        {
            // Index 4 reads status slot 1, which is the right side.
            while (currConnTruckBlinkersStatus[blinkersIndex - 3] == true)
            {
                currRoundNo = 1;
                while (currRoundNo < 5)
                {
                    rightBlinkersLights[0].SetActive(currRoundNo != 3 );
                    rightBlinkersLights[1].SetActive(currRoundNo != 1 );

                    currRoundNo += 2;
                    yield return new WaitForSecondsRealtime(0.25f);
                }
            }
        }
    }

    /// <summary>
    /// Passing null keeps the old blinker status array and skips loading the saved state.
    /// </summary>
    public void AssignConnTruckValues(MyVehicleFunctions newConnTruckFuncScript)
    {
        connTruckFuncScript = newConnTruckFuncScript;

        print("AssignConnTruckValues");
        if (connTruckFuncScript != null)
        {
            currConnTruckBlinkersStatus = connTruckFuncScript.currBlinkersStatus;

            // The saved light colour and attachments need the truck this trailer is hitched to.
            LoadVehicleStatus();
        }
    }

    #endregion Other Functions

    /// <summary>
    /// Hides the renderers in all five groups. Then, in each blinker group, every light except
    /// indices 0 and 2 is made active, which resets the on and off pattern PlayBlinkers may have
    /// left behind.
    /// </summary>
    public void SwitchOffAllLights()
    {
        for (int a = 0; a < myVehicleLights.Length; a++)
        {
            SetMyLights(a, false);
        }

        for (int a = 0; a < myVehicleLights[3].Length; a++)
        {
            if (a == 0 || a == 2)
                continue;

            myVehicleLights[3][a].SetActive(true);
        }


        for (int a = 0; a < myVehicleLights[4].Length; a++)
        {
            if (a == 0 || a == 2)
                continue;

            myVehicleLights[4][a].SetActive(true);
        }
    }

    /// <summary>
    /// Bytes 0 to 2 are scaled into the 0 to 1 range. For example, 255, 128, 0 gives 1, about 0.502
    /// and 0. Alpha keeps the default of a new Color, which is 0.
    /// </summary>
    Color32 GetColourFromByteArray(byte[] ArrayToConvert)
    {
        Color newColour = new Color();

        newColour.r = (float)ArrayToConvert[0] / 255;
        newColour.g = (float)ArrayToConvert[1] / 255;
        newColour.b = (float)ArrayToConvert[2] / 255;

        return newColour;
    }
}
