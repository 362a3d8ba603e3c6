using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyTutorialMenu : MonoBehaviour
{
    [SerializeField] private GameObject myDriverObj;
    [SerializeField] private Transform tutorialMenuCameraT;
    private float CameraHeight = 1.60f;         //initial camera ht is 1.60
    private float CameraDistance = 3.10f;       //3.10 distance for camera behind its target
    [SerializeField] private GameObject[] allTutorialSlidesObjs;
    [SerializeField] private Transform[] allTutorialSlidesCamTargets;
    [SerializeField] private Button nextSlideButton;
    private int totalSlidesObjs;
    private int currSlideIndex;
    private Transform currSlideCamTargetObj;
    private bool currentlyMovingCam=false;
    [SerializeField] private InputField EditPlayerNameInpField;                        //to type and view player's name
    [SerializeField] private Text PlayerNameText;                        //to type and view player's name
    [SerializeField] private GameObject pauseMenuButtObj;

    /// <summary>
    /// Deleting the key lets the next Start write it again.
    /// </summary>
    private void OnDisable()
    {
        //Clearing previously saved PlayerPrefs (saved on start if there was not saved earlier) ...
        //For creating new keys at start ...
        PlayerPrefs.DeleteKey("CityTrafficStarted");
    }

    private void Start()
    {
        //No need to waste any time on this ...
        if (pauseMenuButtObj != null)
        {
            pauseMenuButtObj.SetActive(false);
        }
        //Getting number of menu slides ...
        totalSlidesObjs = allTutorialSlidesObjs.Length;
        //starting with 1st slide (index=0) ...
        currSlideIndex = 0;
        //getting the camera target obj from its array ...
        if (allTutorialSlidesCamTargets != null && allTutorialSlidesCamTargets.Length > 0)
        {
            currSlideCamTargetObj = allTutorialSlidesCamTargets[currSlideIndex];
        }
        currentlyMovingCam = true;
        StartCoroutine(SetTutorialCamPos(2f));
        
        //Saving this key value only on game start. TrafficSignalSpeedSet script will load this and will make traffic flow ON,
        // at New City trafficSignals. Without this starting tutorial will appear as completely dead city ...
        //This key will deleted on app close. Only need at new scene load ...
        if (!PlayerPrefs.HasKey("CityTrafficStarted"))
        {
            PlayerPrefs.SetInt("CityTrafficStarted", 1);
        }
        
        //Sending minimum value of clamp ... for upper and lower limit ...
        SettingVehicleCountIntegrated_Instance.instance.SetVehCount_Chkr(10);
        //Keeping truck on highway minimum on start ...
        if (myDriverObj != null)
        {
            // The driver is placed at a fixed spawn, facing 180 degrees of yaw.
            MyReferencesManager.instance.AssigningReferences.NonLocalcameras = true;
            myDriverObj.transform.position = new Vector3(7111.99f, 3.62f, -2668.16f);
            myDriverObj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }
    }

    /// <summary>
    /// Fn to set camera in position for current slide ...
    /// </summary>
    /// <returns></returns>
    IEnumerator SetTutorialCamPos(float reqdTimeForCurrCamMove)
    {
        float currTime = 0f;
        // The start pose is captured once, so each frame lerps from a fixed origin instead of from
        // the last frame's pose.
        Vector3 startingCamPos = tutorialMenuCameraT.position;
        Quaternion startingCamRot = tutorialMenuCameraT.rotation;
        // The loop runs one frame past the duration, and the percent is clamped, so the last frame
        // lands exactly on the target. For a 2 s move, currTime 2.016 gives 1.008, clamped to 1.
        while (currTime <= reqdTimeForCurrCamMove)
        {
            // Unscaled time keeps the camera moving even when Time.timeScale is 0.
            currTime += Time.unscaledDeltaTime;

            #region Setting Camera For Operation ...
            // With no target the timer still runs, and the button state is still refreshed at the
            // end.
            if (currSlideCamTargetObj != null)
            {

                float percentTimePassed;
                if (reqdTimeForCurrCamMove > 0f)
                {
                    percentTimePassed = currTime / reqdTimeForCurrCamMove;
                    if (percentTimePassed > 1f)
                    {
                        percentTimePassed = 1f;
                    }
                }
                else
                {
                    // A zero or negative duration snaps straight to the target.
                    percentTimePassed = 1f;
                }

                tutorialMenuCameraT.position = Vector3.Lerp(
                    startingCamPos, currSlideCamTargetObj.position, percentTimePassed);

                tutorialMenuCameraT.rotation = Quaternion.Lerp(
                    startingCamRot, currSlideCamTargetObj.rotation, percentTimePassed);
            }
            #endregion Setting Camera For Operation ...

            yield return null;
        }
        currentlyMovingCam = false;
        #region Enabling nextSlideButton only when no next slide is avaialble  ...
        if (nextSlideButton != null)
        {
            // The last index is totalSlidesObjs - 1. With 5 slides, the button locks once the
            // index reaches 4. With no slides it is always locked.
            if (currSlideIndex >= totalSlidesObjs - 1)
            { nextSlideButton.interactable = false; }
            else
            { nextSlideButton.interactable = true; }
        }
        #endregion Enabling nextSlideButton only when no next slide is available ...
    }

    /// <summary>
    /// Fn called from inspector on button pressed, like play etc
    /// </summary>
    public void MoveToNextSlide()
    {
        //enabling next slide obj ...
        currSlideIndex++;
        // currSlideIndex keeps growing past the end. This guard keeps both indexes in range, since
        // index - 1 is at least 0 after the increment.
        if (currSlideIndex < totalSlidesObjs)        //to avoid crashing ...
        {
            allTutorialSlidesObjs[currSlideIndex].SetActive(true);
            //old slide obj deactivation ...
            allTutorialSlidesObjs[currSlideIndex - 1].SetActive(false);
        }
        // The camera-target array may be shorter than the slide array. Later slides then keep the
        // last target.
        if (currSlideIndex < allTutorialSlidesCamTargets.Length)
        {
            //getting camera target for current slide ...
            currSlideCamTargetObj = allTutorialSlidesCamTargets[currSlideIndex];
        }
        //AGAIN SETTING CAM TO RELOAD TIME FOR NEXT SLIDE ...
        currentlyMovingCam = true;  
        StartCoroutine(SetTutorialCamPos(2f));
    }

    /// <summary>
    /// Fn to I-Type Player Name ...
    /// </summary>
    public void SavePlayerName()
    {
        // Empty text leaves any previously saved name unchanged.
        if (EditPlayerNameInpField.text.Length > 0)
        {
            PlayerPrefs.SetString("mySavedPlayerName", EditPlayerNameInpField.text);
        }
    }


    /// <summary>
    /// Whenever tutorial finishes, this Fn gets called from inspector ...
    /// </summary>
    public void AllWorkDone()
    {
        #region Reassigning references to Real Mount For Driving Player ...
        MyReferencesManager.instance.ReAssigningReferencesNeeded = true;
        #endregion Reassigning references to Real Mount For Driving Player ...

        #region PlayerPream Related Assignment ...
        // Only the value 1 switches the option. A missing key or any other value leaves it as it
        // was.
        if (PlayerPrefs.HasKey("RewardingAssetsInUse"))
        {
            if (PlayerPrefs.GetInt("RewardingAssetsInUse") == 1)
            {
                MyRewardedAssets.instance.ChosenRewardedOption = MyRewardedAssets.RewardedOptions.PlayerPrefkeyReward;
            }
        }
        #endregion PlayerPream Related Assignment ...
    }
}
