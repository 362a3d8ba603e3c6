/*
 * Fills one job ticket from a job's value array: the cargo image from index 8, then four texts for
 * the route, the distance, the mass and the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobTicket : MonoBehaviour
{
    private int thisJobTicketTruckTypeIndex;

    private int thisJobTicketTrailerTypeIndex;

    [SerializeField]
    private RawImage thisTicketRawImageObj;

    [SerializeField]
    private Text[] allInfoTexts;

    /// <summary>
    /// Shows one job (the layout is in MyJobsOrganizer.MakeAJobWithRandomValues): the cargo image,
    /// then the cities, the distance, the mass and the reward.
    /// </summary>
    public void UpdateValues(int[] newJobValuesArray)
    {
        MyJobsOrganizer myJobsOrganizerScript = MyGameManager.instance.myJobsOrganizerScript;

        thisJobTicketTruckTypeIndex = newJobValuesArray[2];
        thisJobTicketTrailerTypeIndex = newJobValuesArray[3];

        thisTicketRawImageObj.texture = myJobsOrganizerScript.GetCargoImageTexture(newJobValuesArray[8]);

        // Indexes 6 and 7 are the pick-up and drop-off points, the same two that JobManager makes
        // the job's tasks; each point's city index feeds the route text.
        allInfoTexts[0].text = myJobsOrganizerScript.GetJobLocationsInfo(myJobsOrganizerScript.GetJobPointCityIndex(newJobValuesArray[6]), myJobsOrganizerScript.GetJobPointCityIndex(newJobValuesArray[7]));
        allInfoTexts[1].text = newJobValuesArray[10] + " m";
        allInfoTexts[2].text = newJobValuesArray[9] + " kg";
        // Index 11 is the cash, formatted by SaveLoadSystem, and index 12 is the XP.
        allInfoTexts[3].text = SaveLoadSystem.GetFormattedStringFromInt(newJobValuesArray[11]) + "  " + newJobValuesArray[12] + " XP";
    }
}
