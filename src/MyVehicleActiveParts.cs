using UnityEngine;

/// <summary>
/// Sits on each vehicle root next to MyVehicleFunctions and holds the vehicle's installed parts.
/// </summary>
public class MyVehicleActiveParts : MonoBehaviour
{
    /// <summary>
    /// Filled at runtime from the vehicle's parts object: one child a section of parts, in the parts shop's order,
    /// with its parts under it. Unity does not serialize a nested array.
    /// </summary>
    [HideInInspector] public GameObject[][] allParts; // [partsection][part], the installed one of each section is shown
    private float dashDisplayMilageAtLastSave; // the vehicle's mileage when its parts last took what it drove

    /// <summary>
    /// shows on this vehicle the parts its record holds installed (1 marks them), the tyres on its wheels
    /// (a new record gets its parts here, the first of each section installed and unworn)
    /// </summary>
    public void NormalSetup(VehicleStatus myVehicleFile, MyVehicleActiveAttachments myAttachmentsScript)
    {
        Transform allPartsParent = transform.Find("Parts");
        allParts = new GameObject[allPartsParent.childCount][];
        for (int i = 0; i < allParts.Length; i++)
        {
            Transform partsSection = allPartsParent.GetChild(i);
            allParts[i] = new GameObject[partsSection.childCount];
            for (int j = 0; j < partsSection.childCount; j++)
            {
                allParts[i][j] = partsSection.GetChild(j).gameObject;
            }
        }

        if (myVehicleFile.allPartsStatus == null)
        {
            myVehicleFile.allPartsStatus = new int[allParts.Length][];
            myVehicleFile.allPartsCurrMilage = new float[allParts.Length][];
            for (int i = 0; i < allParts.Length; i++)
            {
                myVehicleFile.allPartsStatus[i] = new int[allParts[i].Length];
                myVehicleFile.allPartsStatus[i][0] = 1;
                myVehicleFile.allPartsCurrMilage[i] = new float[allParts[i].Length];
            }
        }

        for (int i = 0; i < allParts.Length; i++)
        {
            for (int j = 0; j < allParts[i].Length; j++)
            {
                bool partIsInstalled = myVehicleFile.allPartsStatus[i][j] == 1;
                allParts[i][j].SetActive(partIsInstalled);
                if (partIsInstalled && allParts[i][j].GetComponent<MyTyres>() != null)
                {
                    myAttachmentsScript.ChangeTyres(allParts[i][j].GetComponent<MyTyres>().thisTyreTexture);
                }
            }
        }

        dashDisplayMilageAtLastSave = myVehicleFile.dashDisplayMilage;
    }

    /// <summary>
    /// what the vehicle has driven since its state was last saved goes onto its installed parts' mileage
    /// </summary>
    public void AddDrivenMilageToInstalledParts(VehicleStatus myVehicleFile)
    {
        float drivenMilage = myVehicleFile.dashDisplayMilage - dashDisplayMilageAtLastSave;
        for (int i = 0; i < myVehicleFile.allPartsStatus.Length; i++)
        {
            for (int j = 0; j < myVehicleFile.allPartsStatus[i].Length; j++)
            {
                if (myVehicleFile.allPartsStatus[i][j] == 1)
                {
                    myVehicleFile.allPartsCurrMilage[i][j] += drivenMilage;
                }
            }
        }

        dashDisplayMilageAtLastSave = myVehicleFile.dashDisplayMilage;
    }
}
