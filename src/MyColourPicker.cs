using UnityEngine;
using UnityEngine.UI;

public class MyColourPicker : MonoBehaviour
{
    private void Awake()
    {
    }

    private void DoInitialWork()
    {
    }

    private void OpenColPurchaseMsgObj()
    {
    }

    private void CloseColPurchaseMsgObj()
    {
    }

    private void OpenRejectPurchaseMsgObj()
    {
    }

    private void SaveNewQuickColour()
    {
    }

    private void ApplyQuickColour(int newColButtIndex)
    {
    }

    private void ChangeGlossEffect(float mySliderValue)
    {
    }

    private void ChangeSmoothness(float mySliderValue)
    {
    }

    public void ResetTheColourPicker(Material newObjMat, int colourTypeIndex, bool needToChangeGlossAndSmoothness, bool chargeForColourApply, Light[] connLightObj, Material steerWheelAttachMat)
    {
    }

    private void OnDisable()
    {
    }

    private void SetTheColor(Color currentColor)
    {
    }

    private void RecalculateMenu(bool recalculateHSV)
    {
    }

    public void SetChooser()
    {
    }

    private void SetMain()
    {
    }

    private void CancelNewColour()
    {
    }

    private void ApplyOrigColour()
    {
    }

    private void CheckApplyNewColour()
    {
    }

    private Light[] currSelectedLightObj;

    private Material objMatToChangeColour;

    private Material steerWheelAttachMatForCopy;

    [SerializeField]
    private GameObject[] quickColButtsObjs;

    /// <summary>
    /// This is a jagged array, so each inner Button array can have its own length.
    /// </summary>
    private Button[][] quickColButts;

    private string[] colourTypeNames;

    private int selectedColurTypeIndex;

    private float[] quickColsMettalicFloats;
    private float[] quickColsSmoothnessFloats;

    public Button[] coloursShowcaseButts;

    [SerializeField]
    private GameObject dragableColourSquareRect;

    [SerializeField]
    private GameObject slidersParentObj;

    [SerializeField]
    private Slider glossEffectSlider;

    [SerializeField]
    private Slider smoothnessEffectSlider;

    private bool canChangeGlossAndSmoothness;

    private bool needToChargeForColourApply;

    [SerializeField]
    private GameObject confirmColChangePurchaseObj;

    [SerializeField]
    private Button confirmColChangePurchaseButt;

    [SerializeField]
    private Button cancelColChangePurchaseButt;

    [SerializeField]
    private GameObject rejectPurchaseMenu;

    /// <summary>
    /// The price is a whole amount stored as an int, so it has no fractional part.
    /// </summary>
    private int bodyAndChasisColChangePrices;

    private bool playerHasAppliedANewColour;

    private bool initialWorkDone;

    [SerializeField]
    private RectTransform positionIndicator;

    [SerializeField]
    private Slider mainComponent;

    [SerializeField]
    private Button doneButton;

    [SerializeField]
    private Button cancelButton;

    /// <summary>
    /// This is the colour from before any edit. It is kept in a separate field from modifiedColor.
    /// </summary>
    private Color32 originalColor;

    /// <summary>
    /// These are the metallic and smoothness values from before any edit, stored beside
    /// originalColor.
    /// </summary>
    private float origColMettallicValue;
    private float origColSmoothnessValue;

    private Color32 modifiedColor;

    private MyColourPicker.HSV modifiedHsv;

    private bool interact;

    /// <summary>
    /// Holds the colour being edited in HSV form. Alpha stays a byte, the same 0 to 255 range that
    /// Color32 uses.
    /// </summary>
    private sealed class HSV
    {
        public Color32 ToColor()
        {
            return default(Color32);
        }

        public double H;

        public double S;

        public double V;

        public byte A;
    }
}
