using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Singleton set in Awake. Each frame it drains driver stamina, runs the sleep recovery and the
/// yawn/blackout effect, and mirrors the level on the stamina bars.
/// </summary>
public class DriverStaminaAndSleepMenu : MonoBehaviour
{
    public static DriverStaminaAndSleepMenu instance;

    [SerializeField] Button openConfirmSleepMenuButton = null;
    [SerializeField] GameObject confirmSleepMenu = null;
    [SerializeField] Button confirmSleepMenuOKButton = null;
    [SerializeField] Button confirmSleepMenuCloseButton = null;

    ////////////////////////////////
    ////Stamina variables///////////
    ////////////////////////////////
    [SerializeField] Image driverCurrStaminaLeftBar = null; //we refer to this whenever we need to show the changes on the screen during gameplay

    float currStaminaLevel; //0 to max level //percent calculated by this var divided by max value
    float maxStamina; //this one is 100 //no need to calculate
    float staminaDecreaseFactorPerSecond = 0.1f; //at nornmal driving speeds; this is to regulate the effects off speed
    float staminaIncreaseFactorPerSecond = 1f; //when it is night //will be multiplied more when driver EXTREMELY tired
    float timeReqdToFullyTiredInSecs = 600; //this is to be calibrated :) and played around
    float timeReqdToFullyRecoveredInSecs = 7200; //this is to be calibrated :) and played around
    float fullSleepRecoveryTimeInGameSecs = 21600;
    float sleepRecoveryTimeToGameTimeFactor = 1; //how much we reduce the sleep recovery time when skipping time

    float currSessionSleepRecoveryTotalGameTimeInSecs; //this will be increased in each session if we skip/reward with full ad

    [SerializeField] GameObject sleepIngScreenMenuObj = null; //shown while the driver is sleeping, with the recovery bar under it
    [SerializeField] Button watchAdAndSkipSleepButton = null; //we'll disable if there already is an uncompleted session
    [SerializeField] Image staminaRecoveryBar = null;
    bool staminaRecoveryInProgress; //this will switch to false whenever we click on the confirm button in that confirm sleeping settings menu

    float showBlackOutsStaminaThreshold = 30; //less than this percent and we
                                              //call the IEnum for Spawning the Screen Face in/out effect

    [SerializeField] GameObject sleepBlackoutEffectObj = null;
    [SerializeField] Image sleepBlackoutEffectImage = null;

    [SerializeField] AudioSource sleepYawnSound = null;
    [SerializeField] AudioClip[] sleepYawnSoundClips = null;

    bool blackOutInProgress;

    /// <summary>
    /// Percent of max; for example, a level of 15 with a max of 100 gives 15.
    /// </summary>
    public float GetCurrStaminaLevelPercent() {
        return (currStaminaLevel / maxStamina) * 100;
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The driver starts with the stamina SaveRecord kept, else rested; the drain starts here.
    /// </summary>
    private void Start()
    {
        maxStamina = 100;
        currStaminaLevel = PlayerPrefs.GetFloat("DriverStaminaLevel", maxStamina);
        driverCurrStaminaLeftBar.fillAmount = currStaminaLevel / maxStamina;

        openConfirmSleepMenuButton.onClick.AddListener(delegate { ChangeConfirmSleepMenuStatus(true); });
        confirmSleepMenuOKButton.onClick.AddListener(ConfirmSleepSettings);
        confirmSleepMenuCloseButton.onClick.AddListener(delegate { ChangeConfirmSleepMenuStatus(false); });
        watchAdAndSkipSleepButton.onClick.AddListener(WatchAdAndSkipSleepingTime);

        ApplyPlayerFullStaminaAndSettings();
    }

    private void OnDisable()
    {
        SaveRecord();
    }


    private void ConfirmSleepSettings()
    {
        currSessionSleepRecoveryTotalGameTimeInSecs = fullSleepRecoveryTimeInGameSecs; //(= 6 hours = 21600)
        sleepIngScreenMenuObj.SetActive(true);
        // The driver does not tire while he sleeps; the recovery restarts the drain when it ends.
        // Started by name, so that RewardThePlayer can stop it by name.
        StopCoroutine("DecreaseStaminaNormalWay");
        StartCoroutine("ApplySleepRecoverySettings");
        ChangeConfirmSleepMenuStatus(false);

    }

    IEnumerator ApplySleepRecoverySettings()
    {
        // The skip button stays disabled until the recovery loop below finishes.
        watchAdAndSkipSleepButton.interactable = false;
        staminaRecoveryInProgress = true;

        SoundScript.instance.StartDrivingSleepNapCo();

        while (currStaminaLevel < maxStamina) //until the stamina is recovered
        {
            // Recovery rate goes from 5x the factor when empty down to 3x when full, so the bar
            // climbs fast at first and slows near the top. With factor 1 at half stamina it gains
            // 4 per second.
            currStaminaLevel += (Time.deltaTime * Mathf.Lerp(3 * staminaIncreaseFactorPerSecond,
                                 staminaIncreaseFactorPerSecond * 5f, (1 - (currStaminaLevel / maxStamina)))); //increase stamina "gradually"-ish

            if (currStaminaLevel > maxStamina)
                currStaminaLevel = maxStamina; //for the check below

            staminaRecoveryBar.fillAmount = currStaminaLevel / maxStamina;
            driverCurrStaminaLeftBar.fillAmount = currStaminaLevel / maxStamina;

            // One step per frame; deltaTime keeps the gain per second independent of frame rate.
            yield return null;
        }

        SoundScript.instance.StopDrivingSleepNapCo();
        // The game time slept goes on the weather's countdown.
        RainManager.instance.ApplyCurrSessionSleepRecoveryTimeToRainFogCountDownTime(fullSleepRecoveryTimeInGameSecs);

        //reset everything here
        BodyMovementScript.instance.currMoodText.text = BodyMovementScript.instance.driverModerateMoodString;
        watchAdAndSkipSleepButton.interactable = true;
        sleepIngScreenMenuObj.SetActive(false);
        staminaRecoveryInProgress = false;

        ApplyPlayerFullStaminaAndSettings();
    }

    IEnumerator DecreaseStaminaNormalWay()
    {
        // Runs every frame with no exit. The drain rate goes from 0.2 per second at full stamina
        // to 0.8 per second at empty (2x and 8x the 0.1 factor), so tiredness speeds up as stamina
        // falls; at half it is 0.5 per second.
        while (true) //forever until game is over or restarted
        {
            //reduce stamina over time //not linear
            currStaminaLevel -= (Time.deltaTime * Mathf.Lerp(8 * staminaDecreaseFactorPerSecond,
                                 staminaDecreaseFactorPerSecond * 2, ((currStaminaLevel / maxStamina))));

            // The floor at 0 keeps the bar fill and the percent from going negative.
            if (currStaminaLevel <= 0) //if driver is fully tired
            {
                currStaminaLevel = 0;
            }

            driverCurrStaminaLeftBar.fillAmount = (currStaminaLevel / maxStamina);


            // This starts a coroutine every frame while below the threshold. ShowNextBlackoutNow
            // returns at once while a blackout runs, so only one plays at a time.
            if (GetCurrStaminaLevelPercent() <= showBlackOutsStaminaThreshold)
                StartCoroutine(ShowNextBlackoutNow()); //self iterated //until stamina is above the threshold

            yield return null;
        }

    }

    IEnumerator ShowNextBlackoutNow()
    {
        if (!blackOutInProgress)
        {
            // Set before the first yield so coroutines started in the following frames skip.
            blackOutInProgress = true;

            sleepBlackoutEffectObj.SetActive(true);
            // Random.Range with ints excludes the upper bound, so every clip can be picked; the
            // array needs at least one clip.
            sleepYawnSound.clip = sleepYawnSoundClips[Random.Range(0, sleepYawnSoundClips.Length)];
            sleepYawnSound.Play();

            //became invisible
            yield return StartCoroutine(ChangeBlackOutColour(0, 0.55f));

            yield return new WaitForSeconds(1.4f);

            //back again
            yield return StartCoroutine(ChangeBlackOutColour(1, 2f));

            yield return new WaitForSeconds(0.25f);

            sleepBlackoutEffectObj.SetActive(false);

            // Cooldown. With the fades and waits, a new blackout can begin about every 6.7 seconds
            // (0.55 + 1.4 + 2 + 0.25 + 2.5).
            yield return new WaitForSeconds(2.5f);

            blackOutInProgress = false;
        }

    }


    /// <summary>
    /// The start alpha is read once, so the fade is linear from it to the target. Lerp clamps
    /// counter/duration, so the last frame lands exactly on the target; a duration of 0 or less
    /// changes nothing.
    /// </summary>
    IEnumerator ChangeBlackOutColour(float targetAlpha, float duration)
    {
        float counter = 0;

        //Get current alpha
        float currentAlpha = sleepBlackoutEffectImage.color.a;

        while (counter < duration)
        {
            counter += Time.deltaTime;
            //Fade towards the target alpha
            float alpha = Mathf.Lerp(currentAlpha, targetAlpha, counter / duration);
            Debug.Log(alpha);

            //Change alpha only
            sleepBlackoutEffectImage.color = new Color(sleepBlackoutEffectImage.color.r, sleepBlackoutEffectImage.color.g, sleepBlackoutEffectImage.color.b, alpha);
            //Wait for a frame

            yield return null;
        }
    }

    private void ChangeConfirmSleepMenuStatus(bool newStatus)
    {
        confirmSleepMenu.SetActive(newStatus);

        // Clears the UI selection so no button of the hidden menu stays selected.
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void ChangeOpenConfirmSleepMenuButtonStatus(bool newStatus)
    {
        openConfirmSleepMenuButton.interactable = newStatus;
    }

    //just start the porcess
    void WatchAdAndSkipSleepingTime() {
        // Stops the nap sound before the ad; nothing here changes stamina.
        SoundScript.instance.StopDrivingSleepNapCo();

        MyGameManager.instance.myAdsMangScript.RequestingAd(1);

    }

    /// <summary>
    /// Stamina is refilled whether or not the ad was watched to the end; only the session recovery
    /// total depends on it.
    /// </summary>
    public void RewardThePlayer(bool watchedFullAd) {

        if (watchedFullAd)
        {
            currSessionSleepRecoveryTotalGameTimeInSecs += fullSleepRecoveryTimeInGameSecs; //add 6 or more hours of sleep recovery
            RainManager.instance.ApplyCurrSessionSleepRecoveryTimeToRainFogCountDownTime(fullSleepRecoveryTimeInGameSecs);
        }

        currStaminaLevel = maxStamina; //applies immediately

        staminaRecoveryBar.fillAmount = 1;
        driverCurrStaminaLeftBar.fillAmount = 1;

        StopCoroutine("ApplySleepRecoverySettings");
        StopCoroutine("DecreaseStaminaNormalWay");

        //reset everything here
        BodyMovementScript.instance.currMoodText.text = BodyMovementScript.instance.driverModerateMoodString;
        watchAdAndSkipSleepButton.interactable = true;
        sleepIngScreenMenuObj.SetActive(false);
        staminaRecoveryInProgress = false;

        // Restarts the drain after the refill.
        ApplyPlayerFullStaminaAndSettings();
    }

    /// <summary>
    /// Shared end state after a recovery; the drain coroutine is started from here.
    /// </summary>
    void ApplyPlayerFullStaminaAndSettings()
    {
        staminaRecoveryInProgress = false;
        watchAdAndSkipSleepButton.interactable = true; //just in case

        //change the mood to moderate again
        BodyMovementScript.instance.currMoodText.text = BodyMovementScript.instance.driverModerateMoodString;

        //to start the decreasing itself //by name, so that RewardThePlayer stops it before the next one
        StartCoroutine("DecreaseStaminaNormalWay");
        SoundScript.instance.StopDrivingSleepNapCo();
    }

    public void SaveRecord()
    {
        PlayerPrefs.SetFloat("DriverStaminaLevel", currStaminaLevel);
    }
}
