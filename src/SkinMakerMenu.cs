/*
 * Runs the skin-maker screen: tab buttons that show one paintworks submenu at a time, a mirror
 * toggle, a camera rotation button, saving, clearing, and an import/export panel that moves the
 * skin between the phone and the painter. Start wires every button, OnEnable reopens the tab saved
 * in PlayerPrefs, and SelectPaintWorksType keeps the tab colours, active submenu and saved key in
 * step. Saving, import and export go through the SkinMakerManager handed in by AssignValues, so
 * that call must happen before those buttons are used. Short status texts appear through the
 * ShowProgressMsg coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkinMakerMenu : MonoBehaviour
{
    [SerializeField] private CustomizationSceneManager CustomizationManagerScript;

    private Color32 EnabledColour = new Color32(27, 141, 175, 255); //1b8daf
    private Color32 DisabledColour = new Color32(255, 135, 0, 255); //FF8700

    [SerializeField] private GameObject MoneyTextObj;

    [SerializeField] private Button[] PaintWorksMenuButtons;
    /// <summary>
    /// Parallel to PaintWorksMenuButtons: the button and the submenu at the same index form one
    /// tab.
    /// </summary>
    [SerializeField] private GameObject[] PaintWorksMenus;

    /// <summary>
    /// -1 means no tab is shown yet, so the first SelectPaintWorksType call always differs from it
    /// and applies its index.
    /// </summary>
    private int ActivePaintWorksMenuType = -1;

    [Header("Mirrors Effect Items :")]
    [SerializeField] private Button MirrorButton;
    [SerializeField] private GameObject MirrorEffectObject;

    [Header("Camera Items :")]
    [SerializeField] private MyGarageSceneCamera MyPinchZoomCamScript;
    [SerializeField] private Button MyCamRotationButt;

    [Header("Mix Menu Items :")]
    [SerializeField] private Button SaveTextureButton;
    [SerializeField] private Button ClearTextureButton;

    [SerializeField] private Button openImpExpSkinMenuButton;
    [SerializeField] private Button closeImpExpSkinMenuButton;
    [SerializeField] private GameObject openImpExpSkinMenuObj;
    [SerializeField] private Button importTextureButton;
    [SerializeField] private Button exportTextureButton;
    [SerializeField] private Text showProgressMsgTxt;

    [SerializeField] private GalImgPaintWorks PickGalImgMenuScript;

    private SkinMakerManager SkinMakerManagerScript;

    private bool ClosingThismenu = false;

    private void OnEnable()
    {
        if (ActivePaintWorksMenuType != -1)
        {
            SelectPaintWorksType(PlayerPrefs.GetInt("PaintMenu_ActivePaintWorksMenuType"));
        }
        else
        {
            // The first time in this scene: the tab kept before, 0 when none was kept.
            SelectPaintWorksType(PlayerPrefs.GetInt("PaintMenu_ActivePaintWorksMenuType"));
        }
    }

    private void OnDisable()
    {
        PlayerPrefs.Save();
    }

    private void Start()
    {
        //menus
        for (int i = 0; i < (PaintWorksMenuButtons.Length); i++)
        {
            int NewIndex = i;

            PaintWorksMenuButtons[i].onClick.AddListener(delegate {
                SelectPaintWorksType(NewIndex);
            });
        }

        // GetInt returns 0 when the key is missing, so this writes 1 only on a run where it was
        // never set or was stored as 0.
        if(PlayerPrefs.GetInt("PaintMenu_DevCount") == 0)
        {
            PlayerPrefs.SetInt("PaintMenu_DevCount", 1);
        }

        //mirrors effect
        MirrorButton.onClick.AddListener(delegate {
            ToggleMirrorEffect();
        });

        //camera rotation
        MyCamRotationButt.onClick.AddListener(delegate {
            MyPinchZoomCamScript.RotateCameraAroundFunct(MyGarageSceneCamera.CamRotDirecType.X_Pos, 0f);
        });

        //texture saving
        SaveTextureButton.onClick.AddListener(delegate {
            SaveNewlyMadeSkin();
        });

        //texture import/export
        openImpExpSkinMenuButton.onClick.AddListener(delegate {
            OpenImpExpSkinMenu();
        });             
        closeImpExpSkinMenuButton.onClick.AddListener(delegate {
            CloseImpExpSkinMenu();
        });

        importTextureButton.onClick.AddListener(delegate {
            ImporAndApplyNewSkinFromPhone();
        });             
        exportTextureButton.onClick.AddListener(delegate {
            ExportCurrSkinToPhone();
        });

        //delete whole skin
        ClearTextureButton.onClick.AddListener(delegate {
            DeleteTexture();
        });
    }

    private void SelectPaintWorksType(int NewPaintWorkstype)
    {
        // Picking the tab already open does nothing, so repeated clicks neither redraw the tabs
        // nor write PlayerPrefs.
        if (NewPaintWorkstype != ActivePaintWorksMenuType)
        {
            ActivePaintWorksMenuType = NewPaintWorkstype;

            for (int i = 0; i < (PaintWorksMenuButtons.Length); i++)
            {
                // An index outside the button range matches nothing, leaving every tab coloured
                // off and every submenu hidden.
                if (i == ActivePaintWorksMenuType)
                {
                    PaintWorksMenuButtons[i].image.color = EnabledColour;
                    PaintWorksMenus[i].SetActive(true);

                    PlayerPrefs.SetInt("PaintMenu_ActivePaintWorksMenuType", ActivePaintWorksMenuType);
                    PlayerPrefs.Save();
                }
                else
                {
                    PaintWorksMenuButtons[i].image.color = DisabledColour;
                    PaintWorksMenus[i].SetActive(false);
                }
            }
        }
    }

    public void UnlockCamRotation()
    {
        MyPinchZoomCamScript.RotateCameraAroundFunct(MyGarageSceneCamera.CamRotDirecType.X_Pos, 0f);
    }

    public void LockCamRotation()
    {
        MyPinchZoomCamScript.DisableCameraRotation();
    }

    //mirrors
    private void ToggleMirrorEffect()
    {
        // UnlockAirBalance runs on every press, whether the mirror is being turned on or off.
        CustomizationManagerScript.UnlockAirBalance();

        MirrorEffectObject.SetActive(!MirrorEffectObject.activeSelf);
    }

    //mix menu
    private void SaveNewlyMadeSkin()
    {
        SkinMakerManagerScript.SaveCurrSkin();
    }

    //import/export skin menu
    private void OpenImpExpSkinMenu()
    {
        openImpExpSkinMenuObj.SetActive(true);
    }

    private void CloseImpExpSkinMenu()
    {
        openImpExpSkinMenuObj.SetActive(false);
    }

    private void ImporAndApplyNewSkinFromPhone()
    {
        // imageToSave is static on GalImgPaintWorks, so it holds whatever the gallery picker last
        // set; null is taken as no image picked.
        if(GalImgPaintWorks.imageToSave != null)
        {
            SkinMakerManagerScript.ApplyImportedNewSkin(GalImgPaintWorks.imageToSave);
        }
        else
        {
            CloseImpExpSkinMenu();
            StartCoroutine(ShowProgressMsg("You didn't pick an image!"));
        }
    }

    private void ExportCurrSkinToPhone()
    {
        int maxSize = 512;

        // ExportCurrSkin supplies the file path handed to the file picker; the callback treats a
        // null path as a cancelled transfer.
        NativeFilePicker.ExportFile(SkinMakerManagerScript.ExportCurrSkin(), delegate (string path) {
            if(path != null)
            {
                NativeGallery.ImageProperties imageProperties = NativeGallery.GetImageProperties(path);

                // The limit is on total pixels, not on each side: 1024x256 gives 262144, which
                // equals 512*512 and is not greater, so it is saved.
                if((imageProperties.width * imageProperties.height) > (maxSize*maxSize))
                {
                    StartCoroutine(ShowProgressMsg(("Image must be under " + maxSize + "x" + maxSize + " pixels")));
                }
                else
                {
                    // The same name string, built from TankName and Teamname, goes in as both the
                    // album and the file name.
                    NativeGallery.SaveImageToGallery(path, ("PaintWorks_" + SkinMakerManagerScript.TankName + "_" + SkinMakerManagerScript.Teamname + "_Skin"), ("PaintWorks_" + SkinMakerManagerScript.TankName + "_" + SkinMakerManagerScript.Teamname + "_Skin"), null);

                    StartCoroutine(ShowProgressMsg("Image copied to Photos!"));
                }
            }
            else
            {
                StartCoroutine(ShowProgressMsg("Transfer canceled!"));
            }
        });
    }

    /// <summary>
    /// Each call starts its own five-second timer; a newer message replaces the text, but an older
    /// coroutine still hides the label when its own timer ends.
    /// </summary>
    private IEnumerator ShowProgressMsg(string progressText)
    {
        showProgressMsgTxt.gameObject.SetActive(true);
        showProgressMsgTxt.text = progressText;

        yield return new WaitForSeconds(5f);

        showProgressMsgTxt.gameObject.SetActive(false);
    }

    private void DeleteTexture()
    {
        ResetAll();
    }

    public void AssignValues(SkinMakerManager skinMakerManagerScript)
    {
        // Saving, import and export all read the manager stored here.
        SkinMakerManagerScript = skinMakerManagerScript;
    }
}
