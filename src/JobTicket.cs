using UnityEngine;
using UnityEngine.UI;

public class JobTicket : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so both indexes start at zero on each new instance.
    /// </summary>
    private int thisJobTicketTruckTypeIndex;

    private int thisJobTicketTrailerTypeIndex;

    [SerializeField]
    private RawImage thisTicketRawImageObj;

    [SerializeField]
    private Text[] allInfoTexts;

    public void UpdateValues(int[] newJobValuesArray)
    {
    }
}
