/*
 * Runs a colour picker panel that changes one material's colour, and its metallic and glossiness
 * values if allowed, live while the player works. ResetTheColourPicker opens it on a material and
 * records the original values. The hue slider, the drag on the colour square and the quick colour
 * buttons all lead to RecalculateMenu, which pushes the colour to the material, any given lights
 * and the copy material. Done goes through CheckApplyNewColour, which may charge cash, then saves
 * the vehicle's colours and the quick colour row to PlayerPrefs. Cancelling, or disabling without
 * applying, puts the original values back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyColourPicker : MonoBehaviour
{
    private void Awake()
    {
        // Awake and ResetTheColourPicker both check initialWorkDone, so whichever runs first does
        // the setup and the listeners are added only once.
        if (!initialWorkDone)
        {
            DoInitialWork();
        }
    }

    //quick colour rows, one a colour type, named by their objects; sliders and buttons
    private void DoInitialWork()
    {
        colourTypeNames = new string[quickColButtsObjs.Length];
        quickColButts = new Button[quickColButtsObjs.Length][];
        for (int i = 0; i < quickColButtsObjs.Length; i++)
        {
            colourTypeNames[i] = quickColButtsObjs[i].name;
            // The true includes inactive children, so hidden buttons in a row still get listeners
            // and saved colours.
            quickColButts[i] = quickColButtsObjs[i].GetComponentsInChildren<Button>(true);

            for (int j = 0; j < quickColButts[i].Length; j++)
            {
                // A copy of j is made on each pass because the lambda would otherwise capture the
                // single loop variable, and every button would see its last value.
                int quickColIndex = j;
                // The listener carries only the index within the row. The row is read from
                // selectedColurTypeIndex at click time.
                quickColButts[i][j].onClick.AddListener(() => ApplyQuickColour(quickColIndex));

                //a quick colour kept from before
                string savedQuickCol = PlayerPrefs.GetString(GetQuickColourKey(i, j));
                // GetString returns an empty string for a missing key, so a button with nothing
                // saved keeps its designed colour.
                if (savedQuickCol.Length > 0)
                {
                    quickColButts[i][j].image.color = MyGameManager.instance.GetColourFromByteArray(Array.ConvertAll(savedQuickCol.Split(','), byte.Parse));
                }
            }
        }

        glossEffectSlider.onValueChanged.AddListener(ChangeGlossEffect);
        smoothnessEffectSlider.onValueChanged.AddListener(ChangeSmoothness);
        // mainComponent is the hue slider. SetMain ignores changes made by RecalculateMenu itself.
        mainComponent.onValueChanged.AddListener(delegate { SetMain(); });

        doneButton.onClick.AddListener(CheckApplyNewColour);
        cancelButton.onClick.AddListener(CancelNewColour);
        confirmColChangePurchaseButt.onClick.AddListener(CheckApplyNewColour);
        cancelColChangePurchaseButt.onClick.AddListener(CloseColPurchaseMsgObj);

        // The price is only taken when the picker was opened with charging on.
        bodyAndChasisColChangePrices = 2000;

        initialWorkDone = true;
    }

    private string GetQuickColourKey(int colourTypeIndex, int quickColIndex)
    {
        // For example, a row object named Body and index 2 give "ColourPicker_QuickColour_Body_2".
        // Metallic and smoothness add a suffix to this key, so rows need distinct object names.
        return "ColourPicker_QuickColour_" + colourTypeNames[colourTypeIndex] + "_" + quickColIndex;
    }

    private void OpenColPurchaseMsgObj()
    {
        confirmColChangePurchaseObj.SetActive(true);
    }

    private void CloseColPurchaseMsgObj()
    {
        confirmColChangePurchaseObj.SetActive(false);
    }

    private void OpenRejectPurchaseMsgObj()
    {
        rejectPurchaseMenu.SetActive(true);
    }

    //the applied colour goes first in its row, the others move one along and the last one drops off
    private void SaveNewQuickColour()
    {
        Button[] quickCols = quickColButts[selectedColurTypeIndex];
        // For example, a row [A,B,C,D] with E applied becomes [E,A,B,C]. The loop runs from the
        // end so each slot is copied before it is overwritten.
        for (int i = quickCols.Length - 1; i > 0; i--)
        {
            quickCols[i].image.color = quickCols[i - 1].image.color;
            quickColsMettalicFloats[i] = quickColsMettalicFloats[i - 1];
            quickColsSmoothnessFloats[i] = quickColsSmoothnessFloats[i - 1];
        }
        quickCols[0].image.color = modifiedColor;
        quickColsMettalicFloats[0] = glossEffectSlider.value;
        quickColsSmoothnessFloats[0] = smoothnessEffectSlider.value;

        for (int i = 0; i < quickCols.Length; i++)
        {
            string quickColKey = GetQuickColourKey(selectedColurTypeIndex, i);
            // The colour is stored as bytes joined by commas, which is the form DoInitialWork
            // splits and parses back.
            PlayerPrefs.SetString(quickColKey, string.Join(",", MyGameManager.instance.GetByteArrayFromColour(quickCols[i].image.color)));
            PlayerPrefs.SetFloat(quickColKey + "_Metallic", quickColsMettalicFloats[i]);
            PlayerPrefs.SetFloat(quickColKey + "_Smoothness", quickColsSmoothnessFloats[i]);
        }
        PlayerPrefs.Save();
    }

    private void ApplyQuickColour(int newColButtIndex)
    {
        // This only previews the colour on the material. The choice is kept only when Done applies
        // it.
        SetTheColor(quickColButts[selectedColurTypeIndex][newColButtIndex].image.color);

        // When the sliders are hidden, the material keeps its current metallic and glossiness.
        if (canChangeGlossAndSmoothness)
        {
            glossEffectSlider.value = quickColsMettalicFloats[newColButtIndex];
            smoothnessEffectSlider.value = quickColsSmoothnessFloats[newColButtIndex];
        }
    }

    private void ChangeGlossEffect(float mySliderValue)
    {
        // The material changes as the slider moves. ApplyOrigColour restores it if nothing is
        // applied.
        objMatToChangeColour.SetFloat("_Metallic", mySliderValue);
    }

    private void ChangeSmoothness(float mySliderValue)
    {
        objMatToChangeColour.SetFloat("_Glossiness", mySliderValue);
    }

    /// <summary>
    /// Opens the picker on this material's colour (and the lights' and the copy material's), with the quick colours of its colour type.
    /// </summary>
    public void ResetTheColourPicker(Material newObjMat, int colourTypeIndex, bool needToChangeGlossAndSmoothness, bool chargeForColourApply, Light[] connLightObj, Material steerWheelAttachMat)
    {
        if (!initialWorkDone)
        {
            DoInitialWork();
        }

        // The targets are stored before the sliders are set below, because the slider listeners
        // write to objMatToChangeColour.
        objMatToChangeColour = newObjMat;
        selectedColurTypeIndex = colourTypeIndex;
        canChangeGlossAndSmoothness = needToChangeGlossAndSmoothness;
        needToChargeForColourApply = chargeForColourApply;
        currSelectedLightObj = connLightObj;
        steerWheelAttachMatForCopy = steerWheelAttachMat;

        // These values are read before anything changes the material. Cancel and OnDisable restore
        // them.
        originalColor = objMatToChangeColour.color;
        origColMettallicValue = objMatToChangeColour.GetFloat("_Metallic");
        origColSmoothnessValue = objMatToChangeColour.GetFloat("_Glossiness");

        slidersParentObj.SetActive(canChangeGlossAndSmoothness);
        // Setting a slider fires its listener, which writes the same value back to the material.
        glossEffectSlider.value = origColMettallicValue;
        smoothnessEffectSlider.value = origColSmoothnessValue;

        //this colour type's quick colours only
        for (int i = 0; i < quickColButtsObjs.Length; i++)
        {
            quickColButtsObjs[i].SetActive(i == selectedColurTypeIndex);
        }
        // These arrays match the selected row's buttons index for index. A missing key reads as 0.
        quickColsMettalicFloats = new float[quickColButts[selectedColurTypeIndex].Length];
        quickColsSmoothnessFloats = new float[quickColButts[selectedColurTypeIndex].Length];
        for (int i = 0; i < quickColsMettalicFloats.Length; i++)
        {
            quickColsMettalicFloats[i] = PlayerPrefs.GetFloat(GetQuickColourKey(selectedColurTypeIndex, i) + "_Metallic");
            quickColsSmoothnessFloats[i] = PlayerPrefs.GetFloat(GetQuickColourKey(selectedColurTypeIndex, i) + "_Smoothness");
        }

        CloseColPurchaseMsgObj();
        // This flag is cleared so that closing restores the original, unless this session applies
        // a colour.
        playerHasAppliedANewColour = false;

        SetTheColor(originalColor);
    }

    //closing without applying leaves the colour as it was
    private void OnDisable()
    {
        // CheckApplyNewColour sets the flag before it deactivates the object, so an applied colour
        // is not undone here.
        if (!playerHasAppliedANewColour)
        {
            ApplyOrigColour();
        }
    }

    private void SetTheColor(Color currentColor)
    {
        modifiedColor = currentColor;
        RecalculateMenu(true);
    }

    //from the colour to hue, saturation and value, or back; then the hue slider, the square's indicator and the colour on the material and lights
    private void RecalculateMenu(bool recalculateHSV)
    {
        // Setting mainComponent.value below raises onValueChanged. With interact false, SetMain
        // skips it, so H is not taken back from the slider.
        interact = false;

        if (recalculateHSV)
        {
            float h, s, v;
            // H, S and V each fall in 0 to 1.
            Color.RGBToHSV(modifiedColor, out h, out s, out v);
            modifiedHsv = new HSV { H = h, S = s, V = v, A = modifiedColor.a };
        }
        else
        {
            modifiedColor = modifiedHsv.ToColor();
        }

        mainComponent.value = (float)modifiedHsv.H;
        Rect squareRect = dragableColourSquareRect.GetComponent<RectTransform>().rect;
        // For example, a rect with x -100 and width 200 and S at 0.25 puts the indicator at x -50.
        // S and V at 0 put it in the rect's lower left corner.
        positionIndicator.anchoredPosition = new Vector2(squareRect.x + (float)modifiedHsv.S * squareRect.width, squareRect.y + (float)modifiedHsv.V * squareRect.height);

        objMatToChangeColour.color = modifiedColor;
        if (currSelectedLightObj != null)
        {
            for (int i = 0; i < currSelectedLightObj.Length; i++)
            {
                currSelectedLightObj[i].color = modifiedColor;
            }
        }
        if (steerWheelAttachMatForCopy != null)
        {
            steerWheelAttachMatForCopy.color = modifiedColor;
        }

        interact = true;
    }

    /// <summary>
    /// The drag on the colour square: the finger's place in it gives the saturation (across) and the value (up).
    /// </summary>
    public void SetChooser()
    {
        RectTransform squareRectTransform = dragableColourSquareRect.GetComponent<RectTransform>();
        // The screen position is moved into the square's local space, then scaled to 0 to 1 across
        // its width and height.
        Vector2 squarePoint = Rect.PointToNormalized(squareRectTransform.rect, squareRectTransform.InverseTransformPoint(Input.mousePosition));

        modifiedHsv.S = squarePoint.x;
        modifiedHsv.V = squarePoint.y;
        RecalculateMenu(false);
    }

    //the hue slider, unless the menu itself is setting it
    private void SetMain()
    {
        if (interact)
        {
            modifiedHsv.H = mainComponent.value;
            RecalculateMenu(false);
        }
    }

    private void CancelNewColour()
    {
        ApplyOrigColour();
        // Deactivating also runs OnDisable, which restores the original again because nothing was
        // applied.
        gameObject.SetActive(false);
    }

    private void ApplyOrigColour()
    {
        SetTheColor(originalColor);
        objMatToChangeColour.SetFloat("_Metallic", origColMettallicValue);
        objMatToChangeColour.SetFloat("_Glossiness", origColSmoothnessValue);
    }

    //a charged colour asks first; then it is paid for, or refused when the cash is short; an applied colour is kept in the vehicle's file
    private void CheckApplyNewColour()
    {
        if (needToChargeForColourApply)
        {
            // With charging on, the first call only opens the confirmation box. The confirm button
            // calls again with the box open and goes on. Done pressed while the box is open goes
            // on too.
            if (!confirmColChangePurchaseObj.activeSelf)
            {
                OpenColPurchaseMsgObj();
                return;
            }

            CloseColPurchaseMsgObj();
            // For example, with 1500 cash against a price of 2000, the rejection menu opens,
            // nothing is charged, and the picker stays open with the preview.
            if (MyGameManager.instance.playerCash < bodyAndChasisColChangePrices)
            {
                OpenRejectPurchaseMsgObj();
                return;
            }

            MyGameManager.instance.AddRemoveCash(-bodyAndChasisColChangePrices);
            MyGameManager.instance.SavePlayerCashAndFile();
        }

        // The flag is set before SetActive(false) so that OnDisable keeps the new colour.
        playerHasAppliedANewColour = true;
        CustomizationSceneManager.instance.SaveCurrOnDisplayVehicleAppliedColours();
        SaveNewQuickColour();
        gameObject.SetActive(false);
    }

    private Light[] currSelectedLightObj;

    private Material objMatToChangeColour;

    private Material steerWheelAttachMatForCopy;

    [SerializeField]
    private GameObject[] quickColButtsObjs;

    /// <summary>
    /// There is one array per row object, holding all Button components under it.
    /// </summary>
    private Button[][] quickColButts;

    private string[] colourTypeNames;

    private int selectedColurTypeIndex;

    /// <summary>
    /// These values follow the selected row's buttons by index and shift with them in
    /// SaveNewQuickColour.
    /// </summary>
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
    /// The original colour is kept as Color32, so it is held as one byte per channel.
    /// </summary>
    private Color32 originalColor;

    private float origColMettallicValue;
    private float origColSmoothnessValue;

    private Color32 modifiedColor;

    private MyColourPicker.HSV modifiedHsv;

    /// <summary>
    /// Interact is false while RecalculateMenu updates the controls.
    /// </summary>
    private bool interact;

    /// <summary>
    /// The class holds the colour being edited as hue, saturation and value in 0 to 1, with the
    /// alpha kept as a byte.
    /// </summary>
    private sealed class HSV
    {
        public Color32 ToColor()
        {
            Color32 rgb = Color.HSVToRGB((float)H, (float)S, (float)V);
            // HSVToRGB returns full alpha, so the stored A puts the colour's own alpha back.
            rgb.a = A;
            return rgb;
        }

        public double H;

        public double S;

        public double V;

        public byte A;
    }
}
