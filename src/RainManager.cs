using UnityEngine;
using UnityEngine.Rendering.Universal;
using System.Collections;

//NOTES:
//USE SERIALIZEFIELD FOR FIELD ASSIGNING IN SCENES

public partial class RainManager : MonoBehaviour
{
    public bool startRainManually;
    public bool stopRainManually;
    //METHODS TO USE GLOBALLY, TO CONTROL STARTING AND STOPPING OF RAIN AND FOG
    public static RainManager instance;
    private bool applyingSleepRecoveryTime;

    //SCENE PERSISTENT COMPONENTS
    public Material cloudsMat;
    [SerializeField]
    private ParticleSystem RainingEffectSystem;
    public AudioSource RainingEffectSound;
    [SerializeField]
    private GameObject LowMedGQWetRoadsObj;
    [SerializeField]
    private Material[] LowMedGQRoadRefMats;
    [SerializeField]
    private GameObject NormalRoadsObj;
    private float NormRainOrFogProcessSpeed;
    private bool itsRainingAtTheMoment;
    [SerializeField]
    private float RainOrFogCountDownTimer;      //the countdown starts from the value the scene gives it
    private bool itsFoggyAtTheMoment;
    [Header("Others Items")]
    [SerializeField]
    private VehiclesManager VehiclesManagerScript;
    [SerializeField]
    private EnviorenmentalSettings TimeManagerScript;
    private Light sunLightObj;
    private AnimationCurve sunIntensity;
    private AnimationCurve reflectionIntensityMultiplier;
    [SerializeField]
    private ParticleSystem ThunderParticles;
    [SerializeField]
    private GameObject ThunderLight;
    public AudioSource ThunderSound;
    [SerializeField]
    private AudioClip[] ThunderSoundClips;
    private Coroutine myThunderCoroutine, myThunderStrikeCoroutine;
    private Coroutine myCloudsCoroutine, myFogCoroutine, myEmissionCoroutine, mySunCoroutine;
    private float ThunderTimer;
    private const byte k_MaxByteForOverexposedColor = 191;

    /// <summary>
    /// Only the first instance survives. A duplicate destroys its own GameObject and returns before
    /// starting a second countdown.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        if (RainingEffectSound == null)
            RainingEffectSound = RainingEffectSystem.GetComponent<AudioSource>();

        StartCoroutine(RainOrFogCountDown());
    }

    void Update()
    {
        // Each flag is cleared before its guard is checked, so a request is used up once even when
        // it is ignored.
        if (startRainManually)
        {
            startRainManually = false;

            // Manual start is refused while rain, fog or a sleep-recovery countdown is active.
            if (!itsFoggyAtTheMoment && !itsRainingAtTheMoment && !applyingSleepRecoveryTime)
            {
                StartTheRain();
            }
        }

        if (stopRainManually)
        {
            stopRainManually = false;

            if (itsRainingAtTheMoment)
            {
                StopTheRain();
            }
        }
    }

    public void StartTheRain()
    {
        itsRainingAtTheMoment = true;
        itsFoggyAtTheMoment = false;
        myCloudsCoroutine = RestartEffect(myCloudsCoroutine, ChangeClouds(2f, true));
        myFogCoroutine = RestartEffect(myFogCoroutine, DoFogSettings(0f)); //to disable if its foggy
        myEmissionCoroutine = RestartEffect(myEmissionCoroutine, SetRainEffectEmmission(true));
        RainingEffectSystem.lights.light.enabled = true;
        StartCoroutine(SetRainSoundVolume(true));
        mySunCoroutine = RestartEffect(mySunCoroutine, SunSettingsForRain(true));
        StartCoroutine(ChangeWetRoads(1f));

        // Stopping the previous loop first keeps only one thunder loop per rain.
        if (myThunderCoroutine != null)
        {
            StopCoroutine(myThunderCoroutine);
            myThunderCoroutine = null;
        }
        myThunderCoroutine = StartCoroutine(OrganizeRainThunders());
        // The height comes from the remaining countdown. For example, 20 s left puts the rain
        // emitter at y = 27 above this object's XZ.
        RainingEffectSystem.transform.position = new Vector3(transform.position.x, RainOrFogCountDownTimer + 7f, transform.position.z); //so we have less snowy affect on way off the end of the timer

        MyVehicleInputController.instance.ChangeRainStatus(true);
    }

    public void StopTheRain()
    {
        itsRainingAtTheMoment = false;
        myCloudsCoroutine = RestartEffect(myCloudsCoroutine, ChangeClouds(0f, true));
        myEmissionCoroutine = RestartEffect(myEmissionCoroutine, SetRainEffectEmmission(false));
        RainingEffectSystem.lights.light.enabled = false;
        StartCoroutine(SetRainSoundVolume(false));
        mySunCoroutine = RestartEffect(mySunCoroutine, SunSettingsForRain(false));
        StartCoroutine(ChangeWetRoads(0.52f));

        //stop thunder stuff
        if (!ThunderParticles.gameObject.activeInHierarchy)
            ThunderParticles.gameObject.SetActive(true);
        ThunderParticles.Stop();
        ThunderLight.SetActive(false);
        ThunderSound.enabled = false;

        if (myThunderCoroutine != null)
        {
            StopCoroutine(myThunderCoroutine);
            myThunderCoroutine = null;
        }
        // A strike still under way ends with the rain too.
        if (myThunderStrikeCoroutine != null)
        {
            StopCoroutine(myThunderStrikeCoroutine);
        }

        MyVehicleInputController.instance.ChangeRainStatus(false);
    }

    public void StartTheFog()
    {
        itsFoggyAtTheMoment = true;
        itsRainingAtTheMoment = false;
        myFogCoroutine = RestartEffect(myFogCoroutine, DoFogSettings(0.7f));
        myEmissionCoroutine = RestartEffect(myEmissionCoroutine, SetRainEffectEmmission(false));
        StartCoroutine(ChangeWetRoads(0.52f)); //to disable if its raining
        RainingEffectSystem.lights.light.enabled = false;
    }

    public void StopTheFog()
    {
        itsFoggyAtTheMoment = false;
        myFogCoroutine = RestartEffect(myFogCoroutine, DoFogSettings(0f));
    }

    /// <summary>
    /// Stops the effect's earlier run before starting the new one, as the thunder loop is stopped,
    /// so two runs never pull the same value toward different targets. A lerp by a fraction can end
    /// one step short of its target, where that run goes on for ever.
    /// </summary>
    Coroutine RestartEffect(Coroutine earlierRun, IEnumerator newRun)
    {
        if (earlierRun != null)
            StopCoroutine(earlierRun);
        return StartCoroutine(newRun);
    }

    /// <summary>
    /// While the flag is set, the countdown does not call StopAllCoroutines and its end changes no
    /// weather. The flag is cleared when the countdown reaches zero.
    /// </summary>
    public void ApplyCurrSessionSleepRecoveryTimeToRainFogCountDownTime(float sleepRecoverSessionTimeInGameSecs)
    {
        applyingSleepRecoveryTime = true;
        RainOrFogCountDownTimer += sleepRecoverSessionTimeInGameSecs;
    }

    IEnumerator RainOrFogCountDown()
    {
        while (RainOrFogCountDownTimer > 0f)
        {
            RainOrFogCountDownTimer -= Time.deltaTime;

            if (RainOrFogCountDownTimer >= 10f)
            {
                if (!applyingSleepRecoveryTime)
                {
                    if (!itsRainingAtTheMoment && !itsFoggyAtTheMoment)
                        StopAllCoroutines();
                }

                yield return null;
            }
            else
                yield return new WaitForSeconds(RainOrFogCountDownTimer);
        }

        // A countdown that ran a sleep-recovery period only clears the flag and leaves the weather
        // as it is.
        if (applyingSleepRecoveryTime)
        {
            applyingSleepRecoveryTime = false;
        }
        else
        {
            // At zero, rain stops, a clear sky turns to fog, and fog clears.
            if (itsRainingAtTheMoment)
            {
                StopTheRain();
            }
            else if (!itsFoggyAtTheMoment)
            {
                StartTheFog();
            }
            else if (itsFoggyAtTheMoment)
            {
                StopTheFog();
            }
        }
    }

    IEnumerator DoFogSettings(float targetFogValue)
    {
        // These rates are a fixed fraction per frame, so fade length depends on frame count.
        // Clearing at 0.2 from 0.7 goes 0.56, 0.448, … and drops below 0.08 after about 10 frames,
        // where density is snapped to 0 and fog is switched off.
        float effectChangingSpeed = 0.5f;

        if (targetFogValue == 0f)
        {
            effectChangingSpeed = 0.2f;
        }

        // Callers must pass exactly 0f or 0.7f for the special handling here to run.
        if (targetFogValue == 0.7f)
        {
            //so we have no lag freeze
            RenderSettings.fog = true;
            //temporarly set fog settings one frame ahead, so shaders and values are ready for the effect lerping
            RenderSettings.fogColor = new Color(0.7372549f, 0.793697f, 0.8313726f, 1f);
            RenderSettings.fogMode = FogMode.Exponential;
            RenderSettings.fogDensity = 0f; //to instantly disable it once it start the lerping loop
        }

        while (RenderSettings.fogDensity != targetFogValue)
        {
            RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, targetFogValue, effectChangingSpeed);

            //if fog and it reaches 0.08f, strictly set it to 0f and disable the skybox fog
            if (RenderSettings.fogDensity <= 0.08f && targetFogValue == 0f)
            {
                //disable it
                RenderSettings.fog = false;
                effectChangingSpeed = 0.6f;
                //set it as final target value
                RenderSettings.fogDensity = 0f;
            }

            if (RenderSettings.fogDensity <= 0.02f && targetFogValue == 0.7f)
                effectChangingSpeed = 0.4f;

            yield return null;
        }
    }

    IEnumerator OrganizeRainThunders()
    {
        // Thunder waits until the countdown is at most 3.
        yield return new WaitWhile(() => RainOrFogCountDownTimer > 3f);
        while (true)
        {
            float randTime = UnityEngine.Random.Range(2f, 60f); //random time, on each loop, so no intruptions happen on each thunder
            yield return new WaitForSeconds(randTime);
            //it play with chance, but we want it a bit higher, that way we pick a random chance \\
            int pickRandChance = UnityEngine.Random.Range(1, 4);
            // Range(1, 4) returns 1, 2 or 3, so a thunder starts on 2 of 3 passes.
            if (pickRandChance >= 2)
            {
                myThunderStrikeCoroutine = StartCoroutine(DoThunderNow());
                yield return null;
            }
        }
    }

    IEnumerator DoThunderNow()
    {
        // Each thunder also waits here, because it is started as its own coroutine.
        yield return new WaitWhile(() => RainOrFogCountDownTimer > 3f);

        if (!ThunderParticles.gameObject.activeInHierarchy)
            ThunderParticles.gameObject.SetActive(true);

        ThunderParticles.Stop();
        ThunderLight.SetActive(false);

        //First Thunder Particle And Sound\\
        yield return null;
        Vector3 randPosXZ = RainingEffectSystem.transform.position;
        // The first strike lands within ±3 of the rain emitter on X and Z.
        randPosXZ.x += UnityEngine.Random.Range(-3f, 3f);
        randPosXZ.z += UnityEngine.Random.Range(-3f, 3f);
        ThunderParticles.transform.position = randPosXZ; //on a random pos instead

        yield return null;
        ThunderParticles.Play();
        BetterScatters.instance.PlayFogScatter(ThunderParticles.transform.position, 0.6f);
        RandomThunderSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 10f));

        //Second Thunder Particle\\
        yield return null;
        // The light shows only with the second strike, for 0.2 s. Sound plays only with the first.
        ThunderLight.SetActive(true);
        ThunderParticles.Stop();
        //settle on the same right position
        randPosXZ.x += UnityEngine.Random.Range(-4f, 4f);
        randPosXZ.z += UnityEngine.Random.Range(-4f, 4f);
        // The second offset adds to the first, so it can be up to ±7 from the rain emitter.
        ThunderParticles.transform.position = randPosXZ; //on a random pos near the former

        yield return null;
        ThunderParticles.Play();
        BetterScatters.instance.PlayFogScatter(ThunderParticles.transform.position, 0.6f);
        yield return new WaitForSeconds(0.2f);
        ThunderLight.SetActive(false);
    }

    IEnumerator ChangeClouds(float targetTopCloudiness, bool itsRegardingRain)
    {
        float targetPlasticclouds; //only actual clouds can be changed on a bit and to different intensity values

        // A clear sky (0) pairs with -1.5 for _Plasticclouds. Any other target pairs with 2.
        if (targetTopCloudiness == 0f)
        {
            targetPlasticclouds = -1.5f;
        }
        else
            targetPlasticclouds = 2f;

        float currTopCloudiness = cloudsMat.GetFloat("_TopCloudiness");
        float currPlasticclouds = cloudsMat.GetFloat("_Plasticclouds");

        // Only _TopCloudiness ends the loop, within a thousandth of its target, short of which a
        // small lerp fraction stops moving it; both properties are set exactly afterwards. For
        // rain, t = deltaTime / 2 is about 0.008 per frame at 60 fps.
        while (Mathf.Abs(cloudsMat.GetFloat("_TopCloudiness") - targetTopCloudiness) > 0.001f)
        {
            currTopCloudiness = cloudsMat.GetFloat("_TopCloudiness");
            currPlasticclouds = cloudsMat.GetFloat("_Plasticclouds");

            if (itsRegardingRain)
            {
                cloudsMat.SetFloat("_TopCloudiness", Mathf.Lerp(currTopCloudiness, targetTopCloudiness, Time.deltaTime / 2f));
                cloudsMat.SetFloat("_Plasticclouds", Mathf.Lerp(currPlasticclouds, targetPlasticclouds, Time.deltaTime / 2f));
            }
            else
            {
                cloudsMat.SetFloat("_TopCloudiness", Mathf.Lerp(currTopCloudiness, targetTopCloudiness, Time.deltaTime));
                cloudsMat.SetFloat("_Plasticclouds", Mathf.Lerp(currPlasticclouds, targetPlasticclouds, Time.deltaTime));
            }

            yield return null;
        }

        //strickly set it as well \\
        cloudsMat.SetFloat("_TopCloudiness", targetTopCloudiness);
        cloudsMat.SetFloat("_Plasticclouds", targetPlasticclouds);
    }

    Color ChangeHDRColorIntensity(Color subjectColor, float intensityChange)
    {
        Color subjectColorAlpha32 = subjectColor;
        // 51/255 gives an alpha of 0.2 on the base colour.
        subjectColorAlpha32.a = 51f / 255f;

        // Channels are scaled to 0-255 by the intensity and capped at 255 before the byte cast.
        // Alpha is 191 when intensity is at most 1, otherwise 255.
        Color subjectColorWithIntensity = new Color32((byte)Mathf.Min(subjectColor.r * 255f * intensityChange, 255f), (byte)Mathf.Min(subjectColor.g * 255f * intensityChange, 255f), 
            (byte)Mathf.Min(subjectColor.b * 255f * intensityChange, 255f), (byte)(intensityChange <= 1f ? k_MaxByteForOverexposedColor : 255f));

        Color subjectColorWithIntensityFinal = HDRColorUtility.AddedColorIntensityFromColor32(subjectColorAlpha32, subjectColorWithIntensity);

        // The returned colour always has alpha 0.
        subjectColorWithIntensityFinal.a = 0f;

        return subjectColorWithIntensityFinal;
    }

    IEnumerator SunSettingsForRain(bool goingTowardsRainOrFog)
    {
        //get Sun light Obj
        if (sunLightObj == null)
            sunLightObj = RenderSettings.sun;

        //Sun light Intensity and Color
        if (sunIntensity == null)
        {
            // This needs a scene object named "_DynamicDayNightSystem" with
            // DynamicDayAndNightSystem. The curves are fetched once and cached.
            sunIntensity = GameObject.Find("_DynamicDayNightSystem").GetComponent<DynamicDayAndNightSystem>().lightIntensity;
        }

        //Reflections
        if (reflectionIntensityMultiplier == null)
        {
            reflectionIntensityMultiplier = GameObject.Find("_DynamicDayNightSystem").GetComponent<DynamicDayAndNightSystem>().reflectionIntensityMultiplier;
        }

        float effectChangingSpeed = 1f;
        float prevSunLightIntensity = sunLightObj.intensity;
        float prevReflectionIntensity = RenderSettings.reflectionIntensity;

        float NewSunLightIntensity = 0f;
        float NewReflectionIntensity = 0f;
        // Curves are sampled at GameSecs / 3600. For example, 43200 samples at 12. Rain or fog
        // multiplies both values by 1.6.
        if (goingTowardsRainOrFog)
        {
            //get the new sun light intensity from the curve file that has intensity multiplier values per game secs
            NewSunLightIntensity = (sunIntensity.Evaluate(NormalDayAndNightSystem.instance.GameSecs / 3600) * 1.6f);
            NewReflectionIntensity = (reflectionIntensityMultiplier.Evaluate(NormalDayAndNightSystem.instance.GameSecs / 3600) * 1.6f);
        }
        else
        {
            //get the new sun light intensity from the curve file that has intensity multiplier values per game secs
            NewSunLightIntensity = (sunIntensity.Evaluate(NormalDayAndNightSystem.instance.GameSecs / 3600));
            NewReflectionIntensity = (reflectionIntensityMultiplier.Evaluate(NormalDayAndNightSystem.instance.GameSecs / 3600));
        }

        // This offset is set to 30 whether rain is starting or ending.
        TimeManagerScript.sunLightAtOffset = 30f;


        // At t = 1, Lerp lands on the target, so the sun changes in one frame.
        while (sunLightObj.intensity != NewSunLightIntensity)
        {
            prevSunLightIntensity = sunLightObj.intensity;

            sunLightObj.intensity = Mathf.Lerp(prevSunLightIntensity, NewSunLightIntensity, effectChangingSpeed);

            yield return null;
        }

        // Reflections start only after the sun loop ends. They halve the remaining gap each frame.
        while (RenderSettings.reflectionIntensity != NewReflectionIntensity)
        {
            prevReflectionIntensity = RenderSettings.reflectionIntensity;

            RenderSettings.reflectionIntensity = Mathf.Lerp(prevReflectionIntensity, NewReflectionIntensity, effectChangingSpeed / 2f);

            yield return null;
        }

    }

    IEnumerator SetRainEffectEmmission(bool goingTowardsRain)
    {
        // The emission module writes through to the particle system, so changing this copy changes
        // the system.
        var emission = RainingEffectSystem.emission;
        if (goingTowardsRain)
        {
            emission.enabled = true;
            RainingEffectSystem.Play();

            // Lerp clamps t to 1, so the rate jumps straight to 2–7 per second.
            float effectChangingSpeed = 2f;

            while (emission.rateOverTime.constantMin != 2f || emission.rateOverTime.constantMax != 7f)
            {
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(emission.rateOverTime.constantMin, 2f, effectChangingSpeed), Mathf.Lerp(emission.rateOverTime.constantMax, 7f, effectChangingSpeed));
                yield return null;
            }

            // Clearing after the low rate is set drops particles left over from an earlier fade.
            RainingEffectSystem.Clear(); //to clear the sky from the prev existing on going particles (rain or fog) when the current rain one has not been finished

            // Heavy rain (14–30 per second, 0.3 of the gap per frame) starts only once the
            // countdown is at most 8.
            yield return new WaitWhile(() => RainOrFogCountDownTimer > 8f);

            while (emission.rateOverTime.constantMin != 14f || emission.rateOverTime.constantMax != 30f)
            {
                effectChangingSpeed = 0.3f;
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(emission.rateOverTime.constantMin, 14f, effectChangingSpeed), Mathf.Lerp(emission.rateOverTime.constantMax, 30f, effectChangingSpeed));
                yield return null;
            }
        }
        else
        {
            // Emission is enabled and the system played even when stopping, so the fade toward 0–2
            // is visible. Stop and disable follow only after it reaches that range.
            emission.enabled = true;
            RainingEffectSystem.Play();

            float effectChangingSpeed = 0.7f;

            while (emission.rateOverTime.constantMin != 0f || emission.rateOverTime.constantMax != 2f)
            {
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(emission.rateOverTime.constantMin, 0f, effectChangingSpeed), Mathf.Lerp(emission.rateOverTime.constantMax, 2f, effectChangingSpeed));
                yield return null;
            }

            RainingEffectSystem.Clear(); //to clear the sky from the prev existing on going particles (rain or fog) when the current rain one has not been finished
            RainingEffectSystem.Stop();
            emission.enabled = false;
        }
    }

    IEnumerator SetRainSoundVolume(bool goingTowardsRain)
    {
        float effectChangingSpeed = 0.7f;
        float targetVolumeRain = goingTowardsRain ? 1f : 0f;

        // At 0.7 per frame, volume goes 1, 0.3, 0.09, … toward 0.
        while (RainingEffectSound.volume != targetVolumeRain)
        {
            RainingEffectSound.volume = Mathf.Lerp(RainingEffectSound.volume, targetVolumeRain, effectChangingSpeed);
            yield return null;
        }
    }

    IEnumerator ChangeWetRoads(float TargetReflectionFloat)
    {
        // t starts at 0.00736 and grows by deltaTime each frame. Once it passes 1, Lerp lands on
        // the target, which takes about 1 s at 60 fps.
        float ChangingMatsSpeed = 0.00736f;

        // Progress is read from the first material only, so the array must not be empty. Every
        // material is written. 1 is used for rain and 0.52 otherwise.
        while (LowMedGQRoadRefMats[0].GetFloat("_MinRefloFloat") != TargetReflectionFloat)
        {
            ChangeWetRoadsReflection(Mathf.Lerp(LowMedGQRoadRefMats[0].GetFloat("_MinRefloFloat"), TargetReflectionFloat, ChangingMatsSpeed));
            ChangingMatsSpeed += Time.deltaTime;
            yield return null;
        }

        //true set it just in case
        ChangeWetRoadsReflection(TargetReflectionFloat);
    }

    void ChangeWetRoadsReflection(float NewReflectionFloat)
    {
        //1st FOR GPU AT FIRST, 3RD WHEN FIRST GPU NOT AVAILABLE \\
        foreach (var item in LowMedGQRoadRefMats)
        {
            item.SetFloat("_MinRefloFloat", NewReflectionFloat);
        }
    }
}
