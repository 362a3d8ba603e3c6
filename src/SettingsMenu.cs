/*
 * Runs the game's settings screen: it shows the player's saved choices, applies them to the
 * vehicle controls, graphics, lighting, bloom, traffic, pedestrians and frame rate, and writes
 * most of them back to PlayerPrefs. Start builds a translation table for eight dropdowns and loads
 * the saved values into the widgets, then waits one frame before a setup pass. That pass applies
 * the language, which retranslates every dropdown and runs each handler once, then attaches the
 * widget listeners. It then runs the handlers a second time and opens the first sub-menu. The
 * handlers share the widgets' current values with the other managers through their singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SettingsMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other code can reach the menu without a scene reference.
    /// </summary>
    public static SettingsMenu instance;

    [SerializeField]
    private GameObject SettingsMenuObj;

    /// <summary>
    /// Paired by index with settingsSubMenus: button i opens sub-menu i, so both arrays need the
    /// same length and order.
    /// </summary>
    [SerializeField]
    private Button[] settingsSubMenuButts;

    [SerializeField]
    private GameObject[] settingsSubMenus;

    /// <summary>
    /// Starts at 0, so the first OpenNewSettingsSubMenu(0) call sees no change of menu and hides
    /// nothing.
    /// </summary>
    private int currSettingSubMenuIndex;

    private Color32 enabledColour = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Alpha 125 of 255 dims the buttons of the sub-menus that are not shown to about half opacity.
    /// </summary>
    private Color32 disabledColour = new Color32(255, 255, 255, 125);

    public MyTranslationManager thisSceneTranslationMangScript;

    public Dropdown SelectedLanguage;

    [SerializeField]
    private Dropdown GraphicsQualityStatus;

    /// <summary>
    /// The dropdown index is passed straight to QualitySettings.SetQualityLevel, so these three
    /// labels stand for quality levels 0, 1 and 2 in that order.
    /// </summary>
    private string[] GraphicsQualityEnglish = { "Low", "Medium", "High" };
    private string[] GraphicsQualitySpanish = { "Bajo", "Medio", "Alto" };
    private string[] GraphicsQualityIndonesian = { "Rendah", "Sedang", "Tinggi" };
    private string[] GraphicsQualityTurkish = { "Düşük", "Orta", "Yüksek" };
    private string[] GraphicsQualityPortugese = { "Baixo", "Médio", "Alto" };
    private string[] GraphicsQualityFrench = { "Basse", "Moyenne", "Haute" };
    private string[] GraphicsQualityGerman = { "Niedrig", "Mittel", "Hoch" };
    private string[] GraphicsQualityRussian = { "Низкий", "Средний", "Высокий" };

    [SerializeField]
    private Dropdown SteeringControls;

    /// <summary>
    /// Each language array needs at least as many entries as the dropdown has options, because
    /// ApplySelectedLangugeOnAllDropDowns reads one entry per option.
    /// </summary>
    private string[] SteeringControlsEnglish = { "Touch", "Tap", "Tilt", "Keyboard", "Mouse" };
    private string[] SteeringControlsSpanish = {  "Toque", "Tocar", "Inclinación", "Teclado", "Ratón" };
    private string[] SteeringControlsIndonesian = { "Sentuh", "Ketuk", "Kemiringan", "Papan ketik", "Mouse" };
    private string[] SteeringControlsTurkish = {  "Dokunun", "Dokun", "Eğme", "Klavye", "Fare" };
    private string[] SteeringControlsPortugese = { "Toque", "Toque", "Inclinação", "Teclado", "Rato" };
    private string[] SteeringControlsFrench = { "Toucher", "Toucher", "Incliner", "Clavier", "Souris" };
    private string[] SteeringControlsGerman = { "Berühren", "Tippen", "Neigung", "Tastatur", "Maus" };
    private string[] SteeringControlsRussian = { "Трогать", "Нажмите", "Наклон", "Клавиатура", "Мышь" };

    [SerializeField]
    private Dropdown PaddleControls;

    private string[] PaddleControlsEnglish = { "On-Screen", "Keyboard", "Keyboard and Mouse" };
    private string[] PaddleControlsSpanish = { "En la pantalla", "Teclado", "Teclado y Ratón" };
    private string[] PaddleControlsIndonesian = { "Di layar", "Papan ketik", "Papan ketik dan Mouse" };
    private string[] PaddleControlsTurkish = { "Ekran üzerinde", "Klavye", "Klavye ve Fare" };
    private string[] PaddleControlsPortugese = { "Na tela", "Teclado", "Teclado e Mouse" };
    private string[] PaddleControlsFrench = { "À l'écran", "Clavier", "Clavier et Souris" };
    private string[] PaddleControlsGerman = { "Auf dem Bildschirm", "Tastatur", "Tastatur und Maus" };
    private string[] PaddleControlsRussian = { "На экране", "Клавиатура", "Клавиатура и мышь" };

    public Dropdown TransmissionTypes;

    private string[] TransmissionTypesEnglish = { "Auto", "Manual" };
    private string[] TransmissionTypesSpanish = {  "Auto", "DirigirManualmente" };
    private string[] TransmissionTypesIndonesian = {  "Otomatis", "Manual" };
    private string[] TransmissionTypesTurkish = { "Otomatik", "El ile" };
    private string[] TransmissionTypesPortugese = { "Auto", "Manual" };
    private string[] TransmissionTypesFrench = { "Auto", "Manuel" };
    private string[] TransmissionTypesGerman = { "Auto", "Manuell" };
    private string[] TransmissionTypesRussian = { "Авто", "Себя" };

    public Dropdown IntCamRotWithSteering;

    [SerializeField]
    private Dropdown ShadowsStatus;

    [SerializeField]
    private Dropdown BloomEffectStatus;

    /// <summary>
    /// Shared by the camera-rotation, shadows and bloom dropdowns; each handler treats index 0 as
    /// off and any other index as on, so Off must stay first.
    /// </summary>
    private string[] OffOnEnglish = { "Off", "On" };
    private string[] OffOnSpanish = {  "Desconectar",  "En" };
    private string[] OffOnIndonesian = { "Mati", "Pada" };
    private string[] OffOnTurkish = { "Kapalı", "Açık" };
    private string[] OffOnPortugese = { "Desligar", "Ligado" };
    private string[] OffOnFrench = { "Off", "On" };
    private string[] OffOnGerman = { "Aus", "Auf" };
    private string[] OffOnRussian = { "Выключенный", "На" };

    /// <summary>
    /// One slot per translated dropdown, filled by SortOutTranslationArrays; slot i is translated
    /// with allDDTranslations[i].
    /// </summary>
    private Dropdown[] allDropDownsForTranslation = new Dropdown[8];

    /// <summary>
    /// Indexed as [dropdown slot][language index][option]. Slot 0 has one language entry, every
    /// other slot has eleven, and the read clamps the language index to the last entry.
    /// </summary>
    private List<String>[][] allDDTranslations = new List<string>[8][];

    [SerializeField]
    private Slider steeringSensitivitySlider;

    [SerializeField]
    private MyVehicleInputController myVehicleInpContScript;

    /// <summary>
    /// Needs at least two entries, and each needs a child path 0/0/0 that ends in an Image, because
    /// ChangeControlsTransparency walks that path on both.
    /// </summary>
    [SerializeField]
    private GameObject[] TransmissionControlsButtsObj;

    [SerializeField]
    private Slider controlsTransparencyAlphaSlider;

    /// <summary>
    /// Each group's alpha is set to the transparency slider's value, which fades everything under
    /// that canvas group.
    /// </summary>
    [SerializeField]
    private CanvasGroup[] controlsTransparencyAlphaControlCancvases;

    [SerializeField]
    private Light MyDirectionalLight;

    [SerializeField]
    private Dropdown ShadowsDistance;

    /// <summary>
    /// Indexed by the ShadowsDistance option, so that dropdown may have at most five options;
    /// option 2 gives a shadow distance of 60.
    /// </summary>
    private int[] ShadowsDistanceValues = { 20, 35, 60, 85, 110 };

    [SerializeField]
    private Volume PPVolumeScript;

    /// <summary>
    /// Taken from the post-processing volume's profile by TryGet; ChangeBloomEffectStatus switches
    /// this override on and off.
    /// </summary>
    private Bloom PP_BloomEffect;

    public Slider setCamSpeedSlider;

    public Dropdown autoTranssGearSkipOptions;

    [SerializeField]
    private Dropdown trafficDensityOptions, pedestriansOptions;

    /// <summary>
    /// Traffic vehicles picked by the trafficDensityOptions index: Low, Medium, High.
    /// </summary>
    private int[] trafficDensityValues = { 10, 20, 30 };

    [SerializeField]
    private GameObject mainPedestriansParentObj;

    [SerializeField]
    private Button updateUserConsentStatusButton, privayPolicyButton, CloseMenuButton;

    public Dropdown TargetFPSRateStatus;

    public GameObject FootStepNoiseObj;

    /// <summary>
    /// Indexed by the TargetFPSRateStatus option: option 3 asks for 120, and the last option, -1,
    /// is resolved by ChangeTargetFPSRate.
    /// </summary>
    private int[] targetFPSRateValues = { 30, 60, 90, 120, 144, -1 };

    /// <summary>
    /// Awake runs before any Start in the scene, so instance is set before other scripts' Start
    /// methods can use it.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the table that ApplySelectedLangugeOnAllDropDowns reads, so Start runs it before the
    /// first language pass. Each block puts a dropdown into its slot, copies its string arrays into
    /// new lists and files them by language index. The slot numbers here are the only link between
    /// a dropdown and its strings.
    /// </summary>
    void SortOutTranslationArrays()
    {
        //0
        allDropDownsForTranslation[0] = SelectedLanguage;

        // The language dropdown gets the nine names in currAvailLangsArr; this needs at least nine
        // entries there and at most nine options on the dropdown.
        List<string> tempList = new List<string> { AvailLanguagesManager.currAvailLangsArr[0],
            AvailLanguagesManager.currAvailLangsArr[1], AvailLanguagesManager.currAvailLangsArr[2],
            AvailLanguagesManager.currAvailLangsArr[3], AvailLanguagesManager.currAvailLangsArr[4],
            AvailLanguagesManager.currAvailLangsArr[5], AvailLanguagesManager.currAvailLangsArr[6],
            AvailLanguagesManager.currAvailLangsArr[7], AvailLanguagesManager.currAvailLangsArr[8] };

        // A single entry serves every language: the clamp in ApplySelectedLangugeOnAllDropDowns
        // turns any language index into 0 for this slot, so language names are never translated.
        allDDTranslations[0] = new List<string>[1];
        allDDTranslations[0][0] = tempList;

        //1
        allDropDownsForTranslation[1] = GraphicsQualityStatus;

        // tempList holds the English strings, which serve several language indices below.
        tempList = new List<string> { GraphicsQualityEnglish[0], GraphicsQualityEnglish[1], GraphicsQualityEnglish[2] };

        List<string> spanishList = new List<string> { GraphicsQualitySpanish[0], GraphicsQualitySpanish[1], GraphicsQualitySpanish[2] };

        List<string> indonesianList = new List<string> { GraphicsQualityIndonesian[0], GraphicsQualityIndonesian[1], GraphicsQualityIndonesian[2] };

        List<string> turkishList = new List<string> { GraphicsQualityTurkish[0], GraphicsQualityTurkish[1], GraphicsQualityTurkish[2] };

        List<string> portugeseList = new List<string> { GraphicsQualityPortugese[0], GraphicsQualityPortugese[1], GraphicsQualityPortugese[2] };

        List<string> frenchList = new List<string> { GraphicsQualityFrench[0], GraphicsQualityFrench[1], GraphicsQualityFrench[2] };

        List<string> germanList = new List<string> { GraphicsQualityGerman[0], GraphicsQualityGerman[1], GraphicsQualityGerman[2] };

        List<string> russianList = new List<string> { GraphicsQualityRussian[0], GraphicsQualityRussian[1], GraphicsQualityRussian[2] };

        // Language indices 0 to 3 all share the English list, then 4 to 10 are Spanish,
        // Indonesian, Turkish, Portuguese, French, German and Russian. For example, language index
        // 6 shows the Turkish quality names.
        allDDTranslations[1] = new List<string>[11];
        allDDTranslations[1][0] = tempList;
        allDDTranslations[1][1] = tempList;
        allDDTranslations[1][2] = tempList;
        allDDTranslations[1][3] = tempList;
        allDDTranslations[1][4] = spanishList;
        allDDTranslations[1][5] = indonesianList;
        allDDTranslations[1][6] = turkishList;
        allDDTranslations[1][7] = portugeseList;
        allDDTranslations[1][8] = frenchList;
        allDDTranslations[1][9] = germanList;
        allDDTranslations[1][10] = russianList;

        //2
        allDropDownsForTranslation[2] = SteeringControls;

        // Same layout as the quality block: English for language indices 0 to 3, then one list per
        // language from 4 to 10.
        tempList = new List<string> { SteeringControlsEnglish[0], SteeringControlsEnglish[1], SteeringControlsEnglish[2],
            SteeringControlsEnglish[3], SteeringControlsEnglish[4] };

        spanishList = new List<string> { SteeringControlsSpanish[0], SteeringControlsSpanish[1], SteeringControlsSpanish[2],
            SteeringControlsSpanish[3], SteeringControlsSpanish[4] };

        indonesianList = new List<string> { SteeringControlsIndonesian[0], SteeringControlsIndonesian[1], SteeringControlsIndonesian[2],
            SteeringControlsIndonesian[3], SteeringControlsIndonesian[4] };

        turkishList = new List<string> { SteeringControlsTurkish[0], SteeringControlsTurkish[1], SteeringControlsTurkish[2],
            SteeringControlsTurkish[3], SteeringControlsTurkish[4] };

        portugeseList = new List<string> { SteeringControlsPortugese[0], SteeringControlsPortugese[1], SteeringControlsPortugese[2],
            SteeringControlsPortugese[3], SteeringControlsPortugese[4] };

        frenchList = new List<string> { SteeringControlsFrench[0], SteeringControlsFrench[1], SteeringControlsFrench[2],
            SteeringControlsFrench[3], SteeringControlsFrench[4] };

        germanList = new List<string> { SteeringControlsGerman[0], SteeringControlsGerman[1], SteeringControlsGerman[2],
            SteeringControlsGerman[3], SteeringControlsGerman[4] };

        russianList = new List<string> { SteeringControlsRussian[0], SteeringControlsRussian[1], SteeringControlsRussian[2],
            SteeringControlsRussian[3], SteeringControlsRussian[4] };

        allDDTranslations[2] = new List<string>[11];
        allDDTranslations[2][0] = tempList;
        allDDTranslations[2][1] = tempList;
        allDDTranslations[2][2] = tempList;
        allDDTranslations[2][3] = tempList;
        allDDTranslations[2][4] = spanishList;
        allDDTranslations[2][5] = indonesianList;
        allDDTranslations[2][6] = turkishList;
        allDDTranslations[2][7] = portugeseList;
        allDDTranslations[2][8] = frenchList;
        allDDTranslations[2][9] = germanList;
        allDDTranslations[2][10] = russianList;

        //3
        allDropDownsForTranslation[3] = PaddleControls;

        // Three pedal options per language, filed by the same language indices as the blocks
        // above.
        tempList = new List<string> { PaddleControlsEnglish[0], PaddleControlsEnglish[1], PaddleControlsEnglish[2] };

        spanishList = new List<string> { PaddleControlsSpanish[0], PaddleControlsSpanish[1], PaddleControlsSpanish[2] };

        indonesianList = new List<string> { PaddleControlsIndonesian[0], PaddleControlsIndonesian[1], PaddleControlsIndonesian[2] };

        turkishList = new List<string> { PaddleControlsTurkish[0], PaddleControlsTurkish[1], PaddleControlsTurkish[2] };

        portugeseList = new List<string> { PaddleControlsPortugese[0], PaddleControlsPortugese[1], PaddleControlsPortugese[2] };

        frenchList = new List<string> { PaddleControlsFrench[0], PaddleControlsFrench[1], PaddleControlsFrench[2] };

        germanList = new List<string> { PaddleControlsGerman[0], PaddleControlsGerman[1], PaddleControlsGerman[2] };

        russianList = new List<string> { PaddleControlsRussian[0], PaddleControlsRussian[1], PaddleControlsRussian[2] };

        allDDTranslations[3] = new List<string>[11];
        allDDTranslations[3][0] = tempList;
        allDDTranslations[3][1] = tempList;
        allDDTranslations[3][2] = tempList;
        allDDTranslations[3][3] = tempList;
        allDDTranslations[3][4] = spanishList;
        allDDTranslations[3][5] = indonesianList;
        allDDTranslations[3][6] = turkishList;
        allDDTranslations[3][7] = portugeseList;
        allDDTranslations[3][8] = frenchList;
        allDDTranslations[3][9] = germanList;
        allDDTranslations[3][10] = russianList;

        //4
        allDropDownsForTranslation[4] = TransmissionTypes;

        // Two options per language; option 1 is Manual in every list.
        tempList = new List<string> { TransmissionTypesEnglish[0], TransmissionTypesEnglish[1] };

        spanishList = new List<string> { TransmissionTypesSpanish[0], TransmissionTypesSpanish[1] };

        indonesianList = new List<string> { TransmissionTypesIndonesian[0], TransmissionTypesIndonesian[1] };

        turkishList = new List<string> { TransmissionTypesTurkish[0], TransmissionTypesTurkish[1] };

        portugeseList = new List<string> { TransmissionTypesPortugese[0], TransmissionTypesPortugese[1] };

        frenchList = new List<string> { TransmissionTypesFrench[0], TransmissionTypesFrench[1] };

        germanList = new List<string> { TransmissionTypesGerman[0], TransmissionTypesGerman[1] };

        russianList = new List<string> { TransmissionTypesRussian[0], TransmissionTypesRussian[1] };

        allDDTranslations[4] = new List<string>[11];
        allDDTranslations[4][0] = tempList;
        allDDTranslations[4][1] = tempList;
        allDDTranslations[4][2] = tempList;
        allDDTranslations[4][3] = tempList;
        allDDTranslations[4][4] = spanishList;
        allDDTranslations[4][5] = indonesianList;
        allDDTranslations[4][6] = turkishList;
        allDDTranslations[4][7] = portugeseList;
        allDDTranslations[4][8] = frenchList;
        allDDTranslations[4][9] = germanList;
        allDDTranslations[4][10] = russianList;

        //5
        allDropDownsForTranslation[5] = IntCamRotWithSteering;

        // The Off/On lists built here also serve the shadows and bloom slots below.
        tempList = new List<string> { OffOnEnglish[0], OffOnEnglish[1] };

        spanishList = new List<string> { OffOnSpanish[0], OffOnSpanish[1] };

        indonesianList = new List<string> { OffOnIndonesian[0], OffOnIndonesian[1] };

        turkishList = new List<string> { OffOnTurkish[0], OffOnTurkish[1] };

        portugeseList = new List<string> { OffOnPortugese[0], OffOnPortugese[1] };

        frenchList = new List<string> { OffOnFrench[0], OffOnFrench[1] };

        germanList = new List<string> { OffOnGerman[0], OffOnGerman[1] };

        russianList = new List<string> { OffOnRussian[0], OffOnRussian[1] };

        allDDTranslations[5] = new List<string>[11];
        allDDTranslations[5][0] = tempList;
        allDDTranslations[5][1] = tempList;
        allDDTranslations[5][2] = tempList;
        allDDTranslations[5][3] = tempList;
        allDDTranslations[5][4] = spanishList;
        allDDTranslations[5][5] = indonesianList;
        allDDTranslations[5][6] = turkishList;
        allDDTranslations[5][7] = portugeseList;
        allDDTranslations[5][8] = frenchList;
        allDDTranslations[5][9] = germanList;
        allDDTranslations[5][10] = russianList;

        //6
        allDropDownsForTranslation[6] = ShadowsStatus;

        // Shadows and bloom reuse the Off/On lists still held in tempList to russianList from block
        // 5. This block must stay directly after block 5 unless the lists are rebuilt here.
        allDDTranslations[6] = new List<string>[11];
        allDDTranslations[6][0] = tempList;
        allDDTranslations[6][1] = tempList;
        allDDTranslations[6][2] = tempList;
        allDDTranslations[6][3] = tempList;
        allDDTranslations[6][4] = spanishList;
        allDDTranslations[6][5] = indonesianList;
        allDDTranslations[6][6] = turkishList;
        allDDTranslations[6][7] = portugeseList;
        allDDTranslations[6][8] = frenchList;
        allDDTranslations[6][9] = germanList;
        allDDTranslations[6][10] = russianList;

        //7
        allDropDownsForTranslation[7] = BloomEffectStatus;

        allDDTranslations[7] = new List<string>[11];
        allDDTranslations[7][0] = tempList;
        allDDTranslations[7][1] = tempList;
        allDDTranslations[7][2] = tempList;
        allDDTranslations[7][3] = tempList;
        allDDTranslations[7][4] = spanishList;
        allDDTranslations[7][5] = indonesianList;
        allDDTranslations[7][6] = turkishList;
        allDDTranslations[7][7] = portugeseList;
        allDDTranslations[7][8] = frenchList;
        allDDTranslations[7][9] = germanList;
        allDDTranslations[7][10] = russianList;
    }

    /// <summary>
    /// These three buttons are wired here rather than in the deferred setup, so they respond as
    /// soon as the menu is enabled.
    /// </summary>
    private void OnEnable()
    {
        updateUserConsentStatusButton.onClick.AddListener(UpdateAdsConsentStatus);

        privayPolicyButton.onClick.AddListener(OpenPrivacyPolicyUrlPage);

        CloseMenuButton.onClick.AddListener(CloseThisMenu);
    }

    /// <summary>
    /// Loads the saved values into the widgets before any widget listener is attached, so none of
    /// the handlers of this class run yet; InitialSetup applies the dropdowns a frame later.
    /// </summary>
    void Start()
    {
        SortOutTranslationArrays();

        // The bloom override is fetched before the first language pass, which applies it.
        PPVolumeScript.profile.TryGet(out PP_BloomEffect);

        // The language dropdown's option index equals the Languages enum value, so this cast keeps
        // the dropdown in step with LangaugesManager.
        SelectedLanguage.value = (int)LangaugesManager.instance.SelectedLanguage;

        // The vehicle controls show the choices the player kept (MyVehicleInputController keeps them).
        SteeringControls.value = PlayerPrefs.GetInt("SteeringControlType");
        PaddleControls.value = PlayerPrefs.GetInt("PedalsControlType");
        // With no saved key the sensitivity slider starts at 1.
        steeringSensitivitySlider.value = PlayerPrefs.GetFloat("SteeringSensitivity", 1f);

        // The other settings show the choices the player kept, each under the key its handler
        // writes; with no key yet, the scene's value stays. The passes of InitialSetup apply the
        // dropdowns; the two sliders are applied here.
        GraphicsQualityStatus.value = PlayerPrefs.GetInt("GraphicsQuality", GraphicsQualityStatus.value);
        IntCamRotWithSteering.value = PlayerPrefs.GetInt("RotateCamByControl", IntCamRotWithSteering.value);
        ShadowsStatus.value = PlayerPrefs.GetInt("ShadowsStatus", ShadowsStatus.value);
        ShadowsDistance.value = PlayerPrefs.GetInt("ShadowsDistance", ShadowsDistance.value);
        BloomEffectStatus.value = PlayerPrefs.GetInt("BloomEffect", BloomEffectStatus.value);
        trafficDensityOptions.value = PlayerPrefs.GetInt("TrafficDensity", trafficDensityOptions.value);
        pedestriansOptions.value = PlayerPrefs.GetInt("Pedestrians", pedestriansOptions.value);
        TargetFPSRateStatus.value = PlayerPrefs.GetInt("TargetFPSRate", TargetFPSRateStatus.value);
        setCamSpeedSlider.value = PlayerPrefs.GetFloat("ThisGameCamSpeed", setCamSpeedSlider.value);
        controlsTransparencyAlphaSlider.value = PlayerPrefs.GetFloat("ControlsTransparency", controlsTransparencyAlphaSlider.value);

        // The two sliders are not in ApplySavedValuesOnAllDropDowns, so their values are applied
        // here directly.
        ChangeCamSpeed();

        ChangeControlsTransparency();

        StartCoroutine(InitialSetup());
    }

    /// <summary>
    /// Waits one frame so the Start methods of the other objects in the scene have run before the
    /// handlers call into their managers.
    /// </summary>
    private IEnumerator InitialSetup()
    {
        yield return null;

        // Retranslates all dropdowns and, through ApplySavedValuesOnAllDropDowns(true), runs every
        // handler once, including the frame-rate one.
        ChangeSelectedLanguage();

        // Listeners are attached only after the widgets hold their saved values, so loading those
        // values never triggered a handler twice.
        AddListenersToAllDropDownsAndButtons();

        // Second pass, which fetches the bloom override again and reruns the handlers; the frame
        // rate is left as the language pass set it.
        ApplySavedValuesOnAllDropDowns(false);

        // Shows sub-menu 0 and gives its button the enabled colours.
        OpenNewSettingsSubMenu(0);
    }

    /// <summary>
    /// Connects every widget of the menu to its handler; it must run only once, because each call
    /// adds another set of listeners.
    /// </summary>
    private void AddListenersToAllDropDownsAndButtons()
    {
        for (int i = 0; i < settingsSubMenuButts.Length; i++)
        {
            // A for loop shares one variable i across all iterations, so each delegate captures
            // its own copy; without it every button would open index settingsSubMenuButts.Length.
            int newSeq = i;

            settingsSubMenuButts[i].onClick.AddListener(delegate { OpenNewSettingsSubMenu(newSeq); });
        }

        SelectedLanguage.onValueChanged.AddListener(delegate { ChangeSelectedLanguage(); });

        steeringSensitivitySlider.onValueChanged.AddListener(delegate { ChangeSteeringSensitivity(); });

        controlsTransparencyAlphaSlider.onValueChanged.AddListener(delegate { ChangeControlsTransparency(); });

        GraphicsQualityStatus.onValueChanged.AddListener(delegate { ChangeGraphicsQuality(); });

        SteeringControls.onValueChanged.AddListener(delegate { ChangeSteeringControl(); });

        PaddleControls.onValueChanged.AddListener(delegate { ChangePedalsControl(); });

        TransmissionTypes.onValueChanged.AddListener(delegate { ChangeTransmissionType(); });

        setCamSpeedSlider.onValueChanged.AddListener(delegate { ChangeCamSpeed(); });

        autoTranssGearSkipOptions.onValueChanged.AddListener(delegate { ChangeAutoTransmissionGearSkipStatus(); });

        IntCamRotWithSteering.onValueChanged.AddListener(delegate { ChangeIntCamRotWithSteering(); });

        ShadowsStatus.onValueChanged.AddListener(delegate { ChangeMasterShadowStatus(); });

        ShadowsDistance.onValueChanged.AddListener(delegate { ChangeMasterShadowsDistance(); });

        BloomEffectStatus.onValueChanged.AddListener(delegate { ChangeBloomEffectStatus(); });

        trafficDensityOptions.onValueChanged.AddListener(delegate { ChangeAITrafficDensity(); });

        pedestriansOptions.onValueChanged.AddListener(delegate { ChangePedestrianStatus(); });

        TargetFPSRateStatus.onValueChanged.AddListener(delegate { ChangeTargetFPSRate(); });
    }

    /// <summary>
    /// Reruns the handlers of the current dropdown values, so each setting takes effect and most
    /// are written back to their PlayerPrefs keys. The language handler is not called here, because
    /// it is the one that calls this with true.
    /// </summary>
    private void ApplySavedValuesOnAllDropDowns(bool calledByChangeLanguageFunc)
    {
        if (calledByChangeLanguageFunc == false)
        {
            ////////////0 is skipped as its always applied on start first so calling it causes a loop problem
            PPVolumeScript.profile.TryGet(out PP_BloomEffect);
        }

        ChangeGraphicsQuality();

        ChangeSteeringControl();

        ChangePedalsControl();

        ChangeTransmissionType();

        ChangeIntCamRotWithSteering();

        ChangeMasterShadowStatus();

        ChangeBloomEffectStatus();

        ChangeMasterShadowsDistance();

        ChangeAITrafficDensity();

        ChangePedestrianStatus();

        //calling them just when changing language is enough
        if (calledByChangeLanguageFunc == true)
        {
            ChangeTargetFPSRate();
        }
    }

    /// <summary>
    /// Switches the visible sub-menu and the button highlight. Going from 2 to 0 gives button 0
    /// full alpha and shows sub-menu 0, then dims button 2 to alpha 125 and hides sub-menu 2. If
    /// the index does not change, only the highlight is set again.
    /// </summary>
    private void OpenNewSettingsSubMenu(int newSubMenuIndex)
    {
        StartCoroutine(ChangeScrollRectScript.instance.ChangeScrollPos(0));

        int lastIndex = currSettingSubMenuIndex;
        currSettingSubMenuIndex = newSubMenuIndex;

        //highlight this menu
        settingsSubMenuButts[currSettingSubMenuIndex].colors = new ColorBlock()
        {
            normalColor = enabledColour,
            highlightedColor = enabledColour,
            selectedColor = enabledColour,
            colorMultiplier = 1
        };

        settingsSubMenus[currSettingSubMenuIndex].SetActive(true);

        if (lastIndex != currSettingSubMenuIndex)
        {
            //reset last settings menu
            settingsSubMenuButts[lastIndex].colors = new ColorBlock()
            {
                normalColor = disabledColour,
                highlightedColor = disabledColour,
                selectedColor = disabledColour,
                colorMultiplier = 1
            };

            settingsSubMenus[lastIndex].SetActive(false);
        }
    }

    /// <summary>
    /// Passes the request on to the ads manager held by MyGameManager.
    /// </summary>
    private void UpdateAdsConsentStatus()
    {
        MyGameManager.instance.myAdsMangScript.ManualRequestNewUserConsentForAdsCycle();
    }

    /// <summary>
    /// Forwards to the ads manager's own OpenPrivacyPolicyUrlPage.
    /// </summary>
    private void OpenPrivacyPolicyUrlPage()
    {
        MyGameManager.instance.myAdsMangScript.OpenPrivacyPolicyUrlPage();
    }

    private void ChangeSteeringControl()
    {
        // The dropdown index is passed on as the steering type index, so the option order Touch,
        // Tap, Tilt, Keyboard, Mouse must match the steering types of MyVehicleInputController.
        myVehicleInpContScript.SelectSteeringType(SteeringControls.value);

        // Relabels the dropdown in the current language through AvailLanguagesManager, as every
        // translated handler does after applying its value.
        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(SteeringControls, SteeringControlsEnglish, SteeringControlsSpanish, SteeringControlsIndonesian, SteeringControlsTurkish, SteeringControlsPortugese, SteeringControlsFrench, SteeringControlsGerman, SteeringControlsRussian);
    }

    /// <summary>
    /// This handler writes no key; the slider's start value comes from the "SteeringSensitivity"
    /// key read in Start.
    /// </summary>
    private void ChangeSteeringSensitivity()
    {
        myVehicleInpContScript.ChangeSteeringSensitivity(steeringSensitivitySlider.value);
    }

    /// <summary>
    /// Keeps the RGB of the first transmission button's Image and replaces only its alpha with the
    /// slider value, then gives that colour to both buttons. With the slider at 0.4, both images
    /// and every listed canvas group get alpha 0.4.
    /// </summary>
    private void ChangeControlsTransparency()
    {
        Color tempColour = TransmissionControlsButtsObj[0].transform.GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().color;

        tempColour = new Color(tempColour.r, tempColour.g, tempColour.b, controlsTransparencyAlphaSlider.value);

        TransmissionControlsButtsObj[0].transform.GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().color = tempColour;
        TransmissionControlsButtsObj[1].transform.GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().color = tempColour;


        for (int i = 0; i < controlsTransparencyAlphaControlCancvases.Length; i++)
        {
            controlsTransparencyAlphaControlCancvases[i].alpha = controlsTransparencyAlphaSlider.value;
        }

        PlayerPrefs.SetFloat("ControlsTransparency", controlsTransparencyAlphaSlider.value);
    }

    private void ChangePedalsControl()
    {
        // Same rule as steering: the option order On-Screen, Keyboard, Keyboard and Mouse must
        // match the pedals types of MyVehicleInputController.
        myVehicleInpContScript.SelectPedalsType(PaddleControls.value);

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(PaddleControls, PaddleControlsEnglish, PaddleControlsSpanish, PaddleControlsIndonesian, PaddleControlsTurkish, PaddleControlsPortugese, PaddleControlsFrench, PaddleControlsGerman, PaddleControlsRussian);
    }

    private void ChangeTransmissionType()
    {
        //option 1 for manual; ChangeTransmissionType takes no value, the option is in the public TransmissionTypes
        myVehicleInpContScript.ChangeTransmissionType();

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(TransmissionTypes, TransmissionTypesEnglish, TransmissionTypesSpanish, TransmissionTypesIndonesian, TransmissionTypesTurkish, TransmissionTypesPortugese, TransmissionTypesFrench, TransmissionTypesGerman, TransmissionTypesRussian);
    }

    private void ChangeAutoTransmissionGearSkipStatus()
    {
        // This dropdown has no translation. ChangeAutoTransmissionGearSkipStatus takes no value;
        // the option index is in the public autoTranssGearSkipOptions.
        myVehicleInpContScript.ChangeAutoTransmissionGearSkipStatus();
    }

    /// <summary>
    /// Option 0 turns rotation with steering off and any other option turns it on.
    /// </summary>
    private void ChangeIntCamRotWithSteering()
    {
        CamerasManager.instance.ic.rotateWithSteering = IntCamRotWithSteering.value == 0 ? false : true;

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(IntCamRotWithSteering, OffOnEnglish, OffOnSpanish, OffOnIndonesian, OffOnTurkish, OffOnPortugese, OffOnFrench, OffOnGerman, OffOnRussian);
    }

    /// <summary>
    /// The slider value is given unchanged as the interior camera's rotation speed.
    /// </summary>
    private void ChangeCamSpeed()
    {
        CamerasManager.instance.ic.intCamRotSpeed = setCamSpeedSlider.value;
    }

    /// <summary>
    /// The false argument skips the costly quality changes, such as anti-aliasing, when the level
    /// changes.
    /// </summary>
    private void ChangeGraphicsQuality()
    {
        QualitySettings.SetQualityLevel(GraphicsQualityStatus.value, false);

        PlayerPrefs.SetInt("GraphicsQuality", GraphicsQualityStatus.value);

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(GraphicsQualityStatus, GraphicsQualityEnglish, GraphicsQualitySpanish, GraphicsQualityIndonesian, GraphicsQualityTurkish, GraphicsQualityPortugese, GraphicsQualityFrench, GraphicsQualityGerman, GraphicsQualityRussian);
    }

    /// <summary>
    /// Option 0 hides the reflection probes, removes the sun's shadows and hides the
    /// shadow-distance dropdown's parent; option 1 restores them with soft shadows. Any other value
    /// changes nothing but is still saved and relabeled.
    /// </summary>
    private void ChangeMasterShadowStatus()
    {
        if (ShadowsStatus.value == 0)
        {
            //turn off shadows

            for (int i = 0; i < ReferencesManager.instance.reflectionProbes.Length; i++)
            {
                ReferencesManager.instance.reflectionProbes[i].gameObject.SetActive(false);
            }

            MyDirectionalLight.shadows = LightShadows.None;

            ShadowsDistance.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else if (ShadowsStatus.value == 1)
        {
            //turn on shadows

            for (int i = 0; i < ReferencesManager.instance.reflectionProbes.Length; i++)
            {
                ReferencesManager.instance.reflectionProbes[i].gameObject.SetActive(true);
            }

            MyDirectionalLight.shadows = LightShadows.Soft;

            ShadowsDistance.gameObject.transform.parent.gameObject.SetActive(true);
        }

        PlayerPrefs.SetInt("ShadowsStatus", ShadowsStatus.value);

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(ShadowsStatus, OffOnEnglish, OffOnSpanish, OffOnIndonesian, OffOnTurkish, OffOnPortugese, OffOnFrench, OffOnGerman, OffOnRussian);
    }

    private void ChangeMasterShadowsDistance()
    {
        // For example, option 0 sets a shadow distance of 20 and option 4 sets 110.
        QualitySettings.shadowDistance = ShadowsDistanceValues[ShadowsDistance.value];

        PlayerPrefs.SetInt("ShadowsDistance", ShadowsDistance.value);
    }

    private void ChangeBloomEffectStatus()
    {
        // Relies on PP_BloomEffect having been fetched by the TryGet call in Start.
        PP_BloomEffect.active = BloomEffectStatus.value == 0 ? false : true;

        PlayerPrefs.SetInt("BloomEffect", BloomEffectStatus.value);

        AvailLanguagesManager.instance.SetCurrLanguageTextOnDropDownWithCallbackFunc(BloomEffectStatus, OffOnEnglish, OffOnSpanish, OffOnIndonesian, OffOnTurkish, OffOnPortugese, OffOnFrench, OffOnGerman, OffOnRussian);
    }

    /// <summary>
    /// Sets the language index in both language managers, updates the scene's texts, then relabels
    /// and reapplies all dropdowns. At startup it runs once from InitialSetup and later on each
    /// change of the language dropdown.
    /// </summary>
    private void ChangeSelectedLanguage()
    {
        AvailLanguagesManager.instance.currAvaiLangIndex = SelectedLanguage.value;

        LangaugesManager.instance.SelectedLanguage = (LangaugesManager.Languages)SelectedLanguage.value;

        // The scene's static texts follow the newly selected language.
        thisSceneTranslationMangScript.SelectNewLanguage();

        ApplySelectedLangugeOnAllDropDowns();

        ApplySavedValuesOnAllDropDowns(true);
    }

    /// <summary>
    /// Rewrites every option text of the eight dropdowns from the table. For language 7, option 1
    /// of slot 4 reads allDDTranslations[4][7][1], the Portuguese "Manual"; for slot 0, min(7, 0)
    /// selects entry 0. RefreshShownValue updates the caption to the translated option.
    /// </summary>
    private void ApplySelectedLangugeOnAllDropDowns()
    {
        for (int i = 0; i < allDropDownsForTranslation.Length; i++)
        {
            for (int j = 0; j < allDropDownsForTranslation[i].options.Count; j++)
            {
                // A list with fewer entries than the dropdown's options makes this index fail, so
                // the arrays above must keep pace with the options set in the scene.
                allDropDownsForTranslation[i].options[j].text = allDDTranslations[i][Mathf.Min(AvailLanguagesManager.instance.currAvaiLangIndex, allDDTranslations[i].Length - 1)][j];
            }

            allDropDownsForTranslation[i].RefreshShownValue();
        }
    }

    private void ChangeAITrafficDensity()
    {
        // The option index picks the count: option 1 asks SettingVehicleCountIntegrated_Instance
        // for 20 vehicles.
        SettingVehicleCountIntegrated_Instance.instance.SetVehCount_Chkr(trafficDensityValues[trafficDensityOptions.value]);

        PlayerPrefs.SetInt("TrafficDensity", trafficDensityOptions.value);
    }

    private void ChangePedestrianStatus()
    {
        // Option 0 is Off, as in the Off/On dropdowns.
        mainPedestriansParentObj.SetActive(pedestriansOptions.value != 0);

        PlayerPrefs.SetInt("Pedestrians", pedestriansOptions.value);
    }

    /// <summary>
    /// Examples: option 5 (-1) on a 60 Hz screen gives 60; option 4 (144) on a 120 Hz screen gives
    /// 120; on a 75 Hz screen the maximum is 0, so 144 is used as it is.
    /// </summary>
    private void ChangeTargetFPSRate()
    {
        // The last option (-1) asks for the screen's highest rate, and a rate above it is lowered
        // to it. When the screen's rate is unknown (0), the option is used as it is, and -1
        // leaves the platform's default.
        int newFPSRate = targetFPSRateValues[TargetFPSRateStatus.value];
        int maxFRate = GetMaxSupportedFrameRate();

        if (maxFRate != 0 && (newFPSRate == -1 || newFPSRate > maxFRate))
        {
            newFPSRate = maxFRate;
        }

        Application.targetFrameRate = newFPSRate;

        PlayerPrefs.SetInt("TargetFPSRate", TargetFPSRateStatus.value);
    }

    /// <summary>
    /// Returns the screen's refresh rate only on an exact match with 30, 60, 90, 120 or 144, and 0
    /// otherwise; a rate such as 59.94 or 75 gives 0.
    /// </summary>
    private int GetMaxSupportedFrameRate()
    {
        int maxFRate;

        if (Screen.currentResolution.refreshRateRatio.value.Equals(30.0))
        {
            maxFRate = 30;
        }
        else if (Screen.currentResolution.refreshRateRatio.value.Equals(60.0))
        {
            maxFRate = 60;
        }
        else if (Screen.currentResolution.refreshRateRatio.value.Equals(90.0))
        {
            maxFRate = 90;
        }
        else if (Screen.currentResolution.refreshRateRatio.value.Equals(120.0))
        {
            maxFRate = 120;
        }
        else if (Screen.currentResolution.refreshRateRatio.value.Equals(144.0))
        {
            maxFRate = 144;
        }
        else
        {
            maxFRate = 0;
        }

        return maxFRate;
    }

    /// <summary>
    /// Hides only the settings object, then asks NewUserHelpManager to close its permanent help
    /// messages.
    /// </summary>
    public void CloseThisMenu()
    {
        // The menu is opened over the paused game (the pause menu), which stays open, so the
        // time scale is left to the pause menu's close.
        SettingsMenuObj.SetActive(false);

        NewUserHelpManager.instance.ClosePermanentHelpMessages();
    }

    /// <summary>
    /// During the tutorial, or when tutorialReadFirstTime is set, the answer comes from the
    /// "rotateCamWithSteeringSetAndRequired" key, and 1 or a missing key means true. Otherwise the
    /// dropdown decides: option 0 is false and any other option is true.
    /// </summary>
    public bool GetInCamRotWithSteeringStatus()
    {
        if (PlayerStats.instance.isTutorial == true)
        {
            return PlayerPrefs.GetInt("rotateCamWithSteeringSetAndRequired", 1) == 1 ? true : false;
        }
        else if (NewUserHelpManager.instance.tutorialReadFirstTime == true)
        {
            return PlayerPrefs.GetInt("rotateCamWithSteeringSetAndRequired", 1) == 1 ? true : false;
        }
        else
        {
            return IntCamRotWithSteering.value == 0 ? false : true;
        }
    }
}
