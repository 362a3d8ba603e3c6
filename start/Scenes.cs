using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The scenes' objects, built from the game's own classes as the scene files would hold them: which
    /// components sit on which object, and the few values that the jobs need. Every other serialized field is
    /// filled by SceneWiring.
    /// </summary>
    public static class Scenes
    {
        public const int LevelScene = 0, GarageScene = 1;
        public static readonly string[] Names = { "LevelScene", "GarageArea" };

        /// <summary>Points the host at these scenes and the data folder, and loads the first scene.</summary>
        public static void Boot(string dataFolder)
        {
            Host.Reset(dataFolder);
            Host.SceneNames = Names;
            Host.SceneBuilder = Build;
            Host.LoadScene(LevelScene);
        }

        public static void Build(int index)
        {
            var wiring = new SceneWiring();
            if (index == LevelScene) BuildLevelScene(wiring);
            if (index == GarageScene) BuildGarageScene(wiring);
            wiring.WireAll();
        }

        /// <summary>An object with the game's components named, in that order; a class not in the build is skipped.</summary>
        public static GameObject Obj(string name, Transform parent, params string[] classNames)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (string c in classNames)
            {
                Type t = SceneWiring.GameAssembly.GetType(c) ?? typeof(Host).Assembly.GetTypes().FirstOrDefault(x => x.FullName == c || x.FullName == "UnityEngine." + c);
                if (t != null) g.AddComponent(t);
            }
            return g;
        }

        static Text Label(Transform parent, string name, string text)
        {
            var label = SceneWiring.Child<Text>(parent, name);
            label.text = text;
            return label;
        }

        static Button ButtonWithLabel(Transform parent, string name, string label)
        {
            var button = SceneWiring.Child<Button>(parent, name);
            Label(button.transform, "Text", label);
            return button;
        }

        static readonly string[] languageNames = { "English", "Spanish", "Indonesian", "Turkish", "Portuguese", "French", "German", "Russian" };
        static readonly string[] translationFields = { "englishStrings", "spanishStrings", "indonesianStrings", "turkishStrings", "portugeseStrings", "frenchStrings", "germanStrings", "russianStrings" };
        static readonly string[][] translations =
        {
            new[] { "Player Profile", "Perfil del jugador", "Profil Pemain", "Oyuncu Profili", "Perfil do Jogador", "Profil du joueur", "Spielerprofil", "Профиль игрока" },
            new[] { "Select Language", "Seleccionar idioma", "Pilih Bahasa", "Dil Seçin", "Selecionar Idioma", "Choisir la langue", "Sprache wählen", "Выбор языка" },
            new[] { "Settings", "Ajustes", "Pengaturan", "Ayarlar", "Configurações", "Paramètres", "Einstellungen", "Настройки" },
        };

        /// <summary>What both scenes hold: the kept root, the game manager with its profile and language menus.</summary>
        static GameObject BuildCommon(SceneWiring wiring)
        {
            GameObject general = Obj("General", null, "MySingletonScript");
            Obj("MonetizationManager", general.transform, "MyMonetizationManager");
            Obj("SoundManager", general.transform, "SoundManager", "DynamicSoundController");
            Obj("IAPManager", general.transform, "MyIAPManager");
            Obj("LanguagesManager", general.transform, "LangaugesManager", "AvailLanguagesManager");

            // The scene's own holders that the menus reach through their instance.
            Obj("SceneReferences", null, "ReferencesManager", "MyReferencesManager", "CamerasManager", "PlayerStats", "NewUserHelpManager",
                "MyRewardedAssets", "SettingVehicleCountIntegrated_Instance", "ChangeScrollRectScript");

            GameObject canvas = Obj("Canvas", null);
            // Collects the texts of the canvas for the translation tables.
            canvas.AddComponent(SceneWiring.GameAssembly.GetType("GetAllTranslationTextsBeforeHand"));

            // The settings menu, closed until opened: its language dropdown and its close button.
            GameObject settingsMenu = Obj("SettingsMenu", canvas.transform);
            Text settingsTitle = Label(settingsMenu.transform, "Title", "Settings");
            var languageDropdown = SceneWiring.Child<Dropdown>(settingsMenu.transform, "LanguageDropdown");
            languageDropdown.options = languageNames.Select(n => new Dropdown.OptionData(n)).ToList();
            var closeSettings = ButtonWithLabel(settingsMenu.transform, "CloseSettingsButton", "Close");
            Obj("SignInMenu", Obj("SettingsMenu", general.transform).transform, "UserSignInMenu");
            settingsMenu.SetActive(false);
            var volume = SceneWiring.Child<UnityEngine.Rendering.Volume>(settingsMenu.transform, "PostProcessVolume");
            volume.profile.Add<UnityEngine.Rendering.Universal.Bloom>();
            wiring.Set("SettingsMenu.SettingsMenuObj", (c, f) => settingsMenu);
            wiring.Set("SettingsMenu.SelectedLanguage", (c, f) => languageDropdown);
            wiring.Set("SettingsMenu.CloseMenuButton", (c, f) => closeSettings);
            wiring.Set("SettingsMenu.PPVolumeScript", (c, f) => volume);
            // The shadow distance sits in a row of its own, which the shadows setting hides.
            var shadowsDistance = SceneWiring.Child<Dropdown>(SceneWiring.Child<Transform>(settingsMenu.transform, "ShadowsDistanceRow"), "ShadowsDistance");
            wiring.Set("SettingsMenu.ShadowsDistance", (c, f) => shadowsDistance);

            // The profile menu is open in the scene; DoFreshSceneSetup closes it and the first-time setup opens it.
            GameObject profileMenu = Obj("EditPlayerProfileMenu", canvas.transform);
            Label(profileMenu.transform, "Title", "Player Profile");
            Label(profileMenu.transform, "NameLabel", "Nickname");
            var nameInput = SceneWiring.Child<InputField>(profileMenu.transform, "PlayerNameInput");
            nameInput.textComponent = Label(nameInput.transform, "Text", "");
            var saveProfile = ButtonWithLabel(profileMenu.transform, "SaveProfileButton", "Save");
            var photoButton = ButtonWithLabel(profileMenu.transform, "ProfilePhotoButton", "Photo");
            var photo = SceneWiring.Child<RawImage>(profileMenu.transform, "ProfilePhoto");
            var closeProfile = ButtonWithLabel(profileMenu.transform, "CloseProfileButton", "Close");
            profileMenu.AddComponent(SceneWiring.GameAssembly.GetType("CloseThisMenu"));

            GameObject languageMenu = Obj("LanguageMenu", canvas.transform);
            Label(languageMenu.transform, "Title", "Select Language");
            Button[] languageButtons = languageNames.Select(n => ButtonWithLabel(languageMenu.transform, n, n)).ToArray();
            languageMenu.SetActive(false);

            // The profile menu script sits on the game manager's object, which it takes with GetComponent.
            Obj("GameManager", null, "MyGameManager", "MyAdsManager", "PlayerProfileMenu");
            BuildGarageBays(wiring);
            wiring.Set("CloseThisMenu.closeThisMenuButton", (c, f) => closeProfile);

            // The static texts of the scene in the game's eight languages, in MyTranslationManager's order.
            Obj("Translations", null, "MyTranslationManager");
            wiring.Set("MyTranslationManager.allMenusTextsObjs", (c, f) => new[] { profileMenu.transform.Find("Title").GetComponent<Text>(), languageMenu.transform.Find("Title").GetComponent<Text>(), settingsTitle });
            for (int l = 0; l < translationFields.Length; l++)
            {
                int language = l;
                wiring.Set("MyTranslationManager." + translationFields[l], (c, f) => translations.Select(t => t[language]).ToArray());
            }
            wiring.Set("MyGameManager.EditPlayerProfileMenuObj", (c, f) => profileMenu);
            wiring.Set("MyGameManager.playerLanguageSelectionMenu", (c, f) => languageMenu);
            wiring.Set("MyGameManager.playerLanguageSelectionMenuButts", (c, f) => languageButtons);
            wiring.Set("PlayerProfileMenu.EditPlayerNameInpField", (c, f) => nameInput);
            wiring.Set("PlayerProfileMenu.SavePlayerNameAndPhotoButt", (c, f) => saveProfile);
            wiring.Set("PlayerProfileMenu.EditPlayerProfPhotoButt", (c, f) => photoButton);
            wiring.Set("PlayerProfileMenu.profilePhotoRawImageObj", (c, f) => photo);
            BuildShopAndAdsObjects(wiring, general, canvas);
            BuildSounds(wiring);
            return canvas;
        }

        /// <summary>The sound manager's sounds, as far as the game's indexes reach (10 the cash sound).</summary>
        static void BuildSounds(SceneWiring wiring)
        {
            wiring.Set("SoundManager.allSounds", (c, f) => Enumerable.Range(0, 11).Select(i => new AudioClip { name = i == 10 ? "CashSound" : "Sound" + i }).ToArray());
        }

        static void BuildLevelScene(SceneWiring wiring)
        {
            GameObject canvas = BuildCommon(wiring);

            // The menus are closed until the game opens them; the pause button opens the pause menu, as the scene wires it.
            foreach (string menu in new[] { "SelectJobsMenu", "PauseMenu", "JobCompletedMenu", "BuyAssettsMenu" })
                Obj(menu, canvas.transform, menu).SetActive(false);
            Obj("AssettsListMenu", canvas.transform.Find("BuyAssettsMenu"), "AssettsListMenu");
            Transform pauseMenu = canvas.transform.Find("PauseMenu");
            ButtonWithLabel(canvas.transform, "PauseButton", "Pause").onClick.AddListener(() => pauseMenu.gameObject.SetActive(true));
            Label(pauseMenu, "Title", "Paused");
            Text pauseCash = Label(pauseMenu, "PlayerCashText", "$0");
            Button garageButton = ButtonWithLabel(pauseMenu, "OpenGarageSceneButton", "Garage");
            Button closePause = ButtonWithLabel(pauseMenu, "CloseMenuButton", "Close");
            wiring.Set("PauseMenu.PlayerCashText", (c, f) => pauseCash);
            wiring.Set("PauseMenu.OpenGarageSceneButton", (c, f) => garageButton);
            wiring.Set("PauseMenu.CloseMenuButton", (c, f) => closePause);
            wiring.Set("MyGameManager.allShowPlayerCashTexts", (c, f) => new[] { pauseCash });
            // The profile panel: the photo in its frame, the name, the XP level and its progress.
            Image photoFrame = SceneWiring.Child<Image>(pauseMenu, "ProfilePhotoFrame");
            photoFrame.enabled = false;
            RawImage pausePhoto = SceneWiring.Child<RawImage>(photoFrame.transform, "ProfilePhoto");
            pausePhoto.enabled = false;
            wiring.Set("PauseMenu.profilePhotoImageObj", (c, f) => pausePhoto);
            foreach (string text in new[] { "PlayerNameText", "CurrXPLevelText", "TargetXPLevelEndPointText", "CurrProgressInTargetXPLevelText" })
            {
                Text shown = Label(pauseMenu, text, "");
                wiring.Set("PauseMenu." + text, (c, f) => shown);
            }
            Button settingsButton = ButtonWithLabel(pauseMenu, "SettingsMenuButton", "Settings");
            wiring.Set("PauseMenu.SettingsMenuButton", (c, f) => settingsButton);
            wiring.Set("PauseMenu.SettingsMenu", (c, f) => canvas.transform.Find("SettingsMenu").gameObject);
            BuildPauseMenuCloudAndShop(wiring, pauseMenu);

            // The tutorial: its slides, the next button, the name field with its save button, and the done button,
            // wired to the menu's handlers as the scene's OnClick lists hold them; its close button hides it.
            GameObject tutorial = Obj("TutorialMenu", canvas.transform, "MyTutorialMenu", "CloseThisMenu");
            GameObject[] slides = new[] { "Welcome", "Drive", "Deliver" }.Select(n => Obj(n + "Slide", tutorial.transform)).ToArray();
            for (int i = 0; i < slides.Length; i++)
            {
                Label(slides[i].transform, "Text", tutorialSlideTexts[i]);
                slides[i].SetActive(i == 0);
            }
            Transform[] camTargets = slides.Select((s, i) => SceneWiring.Child<Transform>(tutorial.transform, "CamTarget" + i)).ToArray();
            for (int i = 0; i < camTargets.Length; i++) camTargets[i].position = new Vector3(10f * i, 2f, -5f);
            var tutorialName = SceneWiring.Child<InputField>(slides[0].transform, "TutorialNameInput");
            tutorialName.textComponent = Label(tutorialName.transform, "Text", "");
            Button saveName = ButtonWithLabel(slides[0].transform, "SaveNameButton", "Save Name");
            Button nextSlide = ButtonWithLabel(tutorial.transform, "NextSlideButton", "Next");
            Button tutorialDone = ButtonWithLabel(slides[slides.Length - 1].transform, "TutorialDoneButton", "Done");
            Button closeTutorial = ButtonWithLabel(tutorial.transform, "CloseTutorialButton", "Close Tutorial");
            var tutorialMenu = (MyTutorialMenu)tutorial.GetComponent(typeof(MyTutorialMenu));
            nextSlide.onClick.AddListener(tutorialMenu.MoveToNextSlide);
            saveName.onClick.AddListener(tutorialMenu.SavePlayerName);
            tutorialDone.onClick.AddListener(tutorialMenu.AllWorkDone);
            wiring.Set("MyTutorialMenu.allTutorialSlidesObjs", (c, f) => slides);
            wiring.Set("MyTutorialMenu.allTutorialSlidesCamTargets", (c, f) => camTargets);
            wiring.Set("MyTutorialMenu.nextSlideButton", (c, f) => nextSlide);
            wiring.Set("MyTutorialMenu.EditPlayerNameInpField", (c, f) => tutorialName);
            wiring.Set("CloseThisMenu.closeThisMenuButton", (c, f) => c.gameObject == tutorial ? closeTutorial : (object)c.transform.Find("CloseProfileButton").GetComponent<Button>());

            Obj("AppController", null, "MyAppControllerScript", "NetworkInterfaceNew");
            Obj("Environment", null, "EnviorenmentalSettings", "VehiclesManager");
            Obj("Jobs", null, "JobManager", "MyJobsOrganizer", "TestCalculateDistances");
            BuildJobsObjects(wiring, canvas);
            // The job vehicles have the attachment slots that the garage's have.
            foreach (VehicleProfiles jobVehicle in Host.AllObjects().First(g => g.name == "Prefabs").GetComponentsInChildren<VehicleProfiles>(true))
                AddAttachmentSlots(jobVehicle.gameObject, jobVehicle.vehicleType != MyGameManager.VehicleType.Trailer);
            Obj("Navigation", null, "BoxCollider", "MyNavigationManager", "MyMinimapRoutes");
            Obj("MinimapCamera", null, "Camera", "MyMinimapCamera");
            // The driver on foot, moved by the two on-screen joysticks.
            GameObject driver = Obj("Driver", null, "Rigidbody", "CapsuleCollider", "PELLANOR.Common.Vehicles.Vehicle", "MyVehicleInputController", "MyTruckDriver");
            driver.tag = "player";
            ((MyTruckDriver)driver.GetComponent(typeof(MyTruckDriver))).DriverName = "Driver";
            wiring.Set("MyTutorialMenu.myDriverObj", (c, f) => driver);

            // A zone that hides its objects, a street lamp and its sound, while the player is inside.
            GameObject zone = Obj("CityZone", null, "BoxCollider", "MyEnabDisabObjectsAndSound");
            GameObject[] zoneObjects = { Obj("StreetLamp", null), Obj("StreetSound", null, "AudioSource") };
            wiring.Set("MyEnabDisabObjectsAndSound.ObjectsToEnabDisab", (c, f) => zoneObjects);
            GameObject joysticks = Obj("DriverJoysticks", canvas.transform);
            GameObject moveJoystick = Obj("MoveDriverJoystick", joysticks.transform, "MyJoystick");
            GameObject rotateJoystick = Obj("RotateDriverJoystick", joysticks.transform, "MyJoystick");
            wiring.Set("MyTruckDriver.DriverJoysticksObj", (c, f) => joysticks);
            wiring.Set("MyTruckDriver.MoveDriverJoystick", (c, f) => moveJoystick.GetComponent(f.FieldType));
            wiring.Set("MyTruckDriver.RotateDriverJoystick", (c, f) => rotateJoystick.GetComponent(f.FieldType));
            BuildWorldObjects(wiring, canvas);
            BuildDrivingObjects(wiring, canvas);
            BuildNavigationObjects(wiring, canvas);
            BuildDriverMenusAndAssetsShop(wiring, canvas);
            BuildTruckCareObjects(wiring, canvas);
            BuildSettingsAndPauseMenus(wiring, canvas);
            BuildTrailerObjects(wiring, canvas);
        }

        /// <summary>A button drawn in a colour of its own, the colour of a function that is on.</summary>
        static T HudButton<T>(Transform parent, string name, string label) where T : Button
        {
            var button = SceneWiring.Child<T>(parent, name);
            Label(button.transform, "Text", label);
            button.image = button.gameObject.AddComponent<Image>();
            button.image.color = new Color(0.35f, 0.85f, 0.35f);
            return button;
        }

        static Image Gauge(Transform parent, string name)
        {
            var gauge = SceneWiring.Child<Image>(parent, name);
            gauge.type = Image.Type.Filled;
            return gauge;
        }

        static Dropdown SettingsDropdown(Transform parent, string name, params string[] options)
        {
            var dropdown = SceneWiring.Child<Dropdown>(parent, name);
            dropdown.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
            return dropdown;
        }

        /// <summary>
        /// The level scene's truck, as its prefab holds it, and the driving HUD: the door and sleep cab buttons, the
        /// steering controls, the pedals, the gear, function and light buttons, the gauges and the warning lights; and
        /// the settings menu's vehicle controls. The truck's door zone shows the door button to the driver on foot.
        /// </summary>
        static void BuildDrivingObjects(SceneWiring wiring, GameObject canvas)
        {
            GameObject truck = Obj("SemiTruck_PeterBilt579", null, "Rigidbody", "BoxCollider", "PELLANOR.VehiclePhysics2.VehicleController", "VehicleProfiles",
                "MyVehicleActiveAttachments", "MyVehicleActiveParts", "MyVehicleFunctions", "PELLANOR.VehiclePhysics2.Modules.Fuel.FuelModule",
                "PELLANOR.VehiclePhysics2.Modules.CruiseControl.CruiseControlModule", "VehiclesManager", "SettingVehicleCountIntegrated");
            truck.transform.position = new Vector3(20f, 0f, 10f);
            var vc = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            // The player's vehicle, as the world's triggers know it: tagged, on the player's layer (6), its body's collider
            // beside its controller; on and running for the touch kit, with its traffic count; the scene's references hold it.
            truck.tag = "PlayerVehicle";
            truck.layer = 6;
            truck.GetComponent<VehiclesManager>().vehicleOnAndRunning = true;
            truck.GetComponent<SettingVehicleCountIntegrated>().VehiclesCount = 10;
            wiring.Set("MyReferencesManager.ThisVehicleController", (c, f) => vc);
            wiring.Set("MyReferencesManager.TruckController", (c, f) => vc);
            wiring.Set("TouchController.currentVehicle", (c, f) => truck);
            vc.powertrain.engine.runOnStart = false;
            vc.soundComponents.Add(new PELLANOR.VehiclePhysics2.Sound.SoundComponents.EngineBrakeComponent());
            var fuel = truck.GetComponent<PELLANOR.VehiclePhysics2.Modules.Fuel.FuelModule>();
            fuel.capacity = fuel.amount = 100f;
            fuel.idleUse = 0.01f;
            fuel.fullThrottleUse = 0.5f;
            GameVehicle(truck.GetComponent<VehicleProfiles>(), 0);
            wiring.Set("MyGameManager.MinSpeedRequiredToEnterExitVehicle", (c, f) => 5f);
            wiring.Set("MyVehicleActiveAttachments.WinchObj", (c, f) => null);

            // Its children in the prefab's order: the engine sound sits at the path 7/5/3 that MyVehicleFunctions reads.
            Obj("Semi_Truck_Cabin_Only", truck.transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerHitchModule");
            Transform headLights = Obj("--> HeadLights", truck.transform).transform, tailLights = Obj("--> TailLights", truck.transform).transform;
            GameObject cameras = Obj("MyMainCamerasList", truck.transform, "MyCameraChanger");
            Camera[] truckCams = Enumerable.Range(0, 10).Select(i => SceneWiring.Child<Camera>(cameras.transform, i == 9 ? "Cabin_Cam" : "Cam" + i)).ToArray();
            // Only the first is on, as the prefab holds it: its camera script (added with the navigation objects) turns the touches on.
            foreach (Camera cam in truckCams.Skip(1)) cam.gameObject.SetActive(false);
            Obj("--> DriverExitPoint", truck.transform).transform.localPosition = new Vector3(-2f, 0f, 1f);
            Obj("DriverDoorZone", truck.transform, "BoxCollider").GetComponent<BoxCollider>().isTrigger = true;
            Transform cabin = Obj("Cabin", truck.transform).transform;
            Transform engineSound = Obj("--> EngineSoundController", truck.transform).transform;
            for (int i = 0; i < 6; i++) Obj("Sound" + i, engineSound);
            for (int i = 0; i < 4; i++) Obj("Sound5_" + i, engineSound.GetChild(5));
            engineSound.GetChild(5).GetChild(3).gameObject.AddComponent<SoldaTec.RealisticEngineSound>().audioMixGroup =
                new UnityEngine.Audio.AudioMixerGroup { audioMixer = new UnityEngine.Audio.AudioMixer() };
            Obj("VehiclePhysics", truck.transform);
            // The driver in the sleep cab, away until he goes there.
            Obj("--> SleepCabDriver", truck.transform).SetActive(false);
            // Its attachment slots, as every truck has them, which an owned job's copy of it shows from its file.
            AddAttachmentSlots(truck, true);
            wiring.Set("MyCameraChanger.parentVCScript", (c, f) => c.transform.parent == truck.transform ? vc : SceneWiring.Make(f.FieldType, c.transform, f.Name, null));
            wiring.Set("MyCameraChanger.MyCameras", (c, f) => c.transform.parent == truck.transform ? truckCams : SceneWiring.Make(f.FieldType, c.transform, f.Name, null));
            wiring.Set("MyCameraChanger.InteriorItemsObj", (c, f) => c.transform.parent == truck.transform ? cabin.gameObject : SceneWiring.Make(f.FieldType, c.transform, f.Name, null));

            // The lamps, off until switched on: one of each kind, with the parts that MyVehicleFunctions reads on them.
            foreach (var (field, parent, parts) in new[] { ("reverseLights", tailLights, new[] { "Light", "AudioSource" }), ("brakeLights", tailLights, new[] { "Light" }),
                ("tailLights", tailLights, new[] { "AudioLowPassFilter" }), ("leftBlinkerLights", headLights, new string[0]), ("rightBlinkersLights", headLights, new string[0]),
                ("highBeamFlashLights", headLights, new string[0]), ("normalBeamLights", headLights, new string[0]), ("lowBeamLights", headLights, new string[0]),
                ("fogLights", headLights, new string[0]), ("beaconLights", headLights, new string[0]), ("cabinLights", cabin, new[] { "AudioLowPassFilter" }) })
            {
                GameObject lamp = Obj(field.Substring(0, 1).ToUpper() + field.Substring(1, field.Length - 2), parent, parts);
                lamp.SetActive(false);
                wiring.Set("MyVehicleFunctions." + field, (c, f) => new[] { lamp });
            }
            // The cab: hand brake and wiper levers, the tag lift, the window and seat limits, the dash lights' materials.
            GameObject handBrakeLever = Obj("HandBrakeLever", cabin, "AudioSource");
            GameObject wipersLever = Obj("WipersLever", cabin);
            Obj("Knob", wipersLever.transform);
            GameObject tagLift = Obj("TagLift", truck.transform);
            wiring.Set("MyVehicleFunctions.handBrakeLever", (c, f) => handBrakeLever.transform);
            wiring.Set("MyVehicleFunctions.handBrakeLeverPos", (c, f) => new[] { new Vector3(-30f, 0f, 0f), Vector3.zero });
            wiring.Set("MyVehicleFunctions.MyWipersLever", (c, f) => wipersLever.transform);
            wiring.Set("MyVehicleFunctions.myWiperSpeeds", (c, f) => new[] { 2f, 1.5f, 3f });
            wiring.Set("MyVehicleFunctions.TagLiftUser", (c, f) => true);
            wiring.Set("MyVehicleFunctions.MyTagLift", (c, f) => tagLift.transform);
            wiring.Set("MyVehicleFunctions.TagLiftMaxUpPos", (c, f) => 0.3f);
            wiring.Set("MyVehicleFunctions.MyWindowMaxUpPos", (c, f) => 0.4f);
            foreach (var (field, value) in new[] { ("SeatMaxUpPos", 0.1f), ("SeatMaxDownPos", -0.1f), ("SeatMaxForwardPos", 0.1f), ("SeatMaxBackwardPos", -0.1f) })
                wiring.Set("MyVehicleFunctions." + field, (c, f) => value);
            Resources.Registered["Dash_Light_Mats/Truck_Interior_UI"] = new Material((Shader)null);
            for (int i = 1; i < 24; i++) Resources.Registered["Dash_Light_Mats/DLM_" + i] = new Material((Shader)null);


            // The in-cab dash: its display, on while the engine runs, with the gear, speed and splice gauges; its lamps.
            GameObject dash = Obj("DashBoard", cabin, "MyDashGUIs");
            GameObject dashDisplay = Obj("DashDisplay", dash.transform);
            dashDisplay.SetActive(false);
            var dashGear = SceneWiring.Child<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>(dashDisplay.transform, "DashGearGauge");
            var dashSpeed = SceneWiring.Child<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>(dashDisplay.transform, "DashSpeedGauge");
            var splices = new[] { "DashRpmGauge", "DashFuelGauge", "DashEngineTempGauge" }.Select(n => Gauge(dashDisplay.transform, n).gameObject.AddComponent<MySpliceGuage>()).ToArray();
            GameObject[] dashLamps = new[] { "DashLowFuelLight", "DashEngineHotLight", "DashABSLight", "DashTCSLight" }.Select(n => Obj(n, dash.transform)).ToArray();
            foreach (GameObject lamp in dashLamps) lamp.SetActive(false);
            wiring.Set("MyDashGUIs.ThisVehicleScript", (c, f) => vc);
            wiring.Set("MyDashGUIs.DefaultDashDisplay", (c, f) => dashDisplay);
            wiring.Set("MyDashGUIs.allDashWarnLights", (c, f) => dashLamps);
            wiring.Set("MyDashGUIs.digitalGearGauge", (c, f) => dashGear);
            wiring.Set("MyDashGUIs.digitalSpeedGauge", (c, f) => dashSpeed);
            wiring.Set("MyDashGUIs.spliceRpmGauge", (c, f) => splices[0]);
            wiring.Set("MyDashGUIs.spliceFuelGauge", (c, f) => splices[1]);
            wiring.Set("MyDashGUIs.spliceEngTempGauge", (c, f) => splices[2]);
            wiring.Set("MySpliceGuage.MaxFillAmount", (c, f) => 1f);

            // The driver's body, hidden while he drives.
            Transform driverBody = Obj("DriverBody", GameObject.Find("Driver").transform).transform;
            wiring.Set("MyVehicleInputController.myDriver", (c, f) => driverBody);

            // The HUD. The door and sleep cab buttons stand apart from the driving controls, which show only in the seat.
            GameObject hud = Obj("DrivingHUD", canvas.transform);
            var functionButtons = new Button[23];
            var functionNames = new[] { "Wipers", "Engine", "Handbrake", "TagLift", "CruiseControl", "EngineBrake", null, null, null, "Camera", null, "MirrorCams",
                null, null, "Enter / Exit", "Sleep Cab" };
            functionButtons[14] = HudButton<Button>(hud.transform, "DoorButton", functionNames[14]);
            functionButtons[15] = HudButton<Button>(hud.transform, "SleepCabButton", functionNames[15]);
            GameObject steering = Obj("SteeringControls", hud.transform);
            GameObject buttons = Obj("DrivingButtons", hud.transform);
            GameObject[] steeringTypes = new[] { "WheelSteering", "TapSteering", "TiltSteering", "KeyboardSteering", "MouseSteering" }.Select(n => Obj(n, steering.transform)).ToArray();
            Obj("SteeringWheel", steeringTypes[0].transform, "MySteeringWheel");
            GameObject steeringJoystick = Obj("SteeringJoystick", steeringTypes[4].transform, "MyJoystick");
            GameObject[] pedalsTypes = new[] { "OnScreenPedals", "KeyboardPedals", "KeyboardAndMousePedals" }.Select(n => Obj(n, buttons.transform)).ToArray();
            var holdButtons = new[] { ("ThrottlePedal", "Throttle", pedalsTypes[0].transform), ("BrakePedal", "Brake", pedalsTypes[0].transform),
                ("SteerLeftButton", "Left", steeringTypes[1].transform), ("SteerRightButton", "Right", steeringTypes[1].transform), ("GearUpButton", "Gear +", buttons.transform),
                ("GearDownButton", "Gear -", buttons.transform), ("DriveButton", "D", buttons.transform), ("ReverseButton", "R", buttons.transform),
                ("HornButton", "Horn", buttons.transform), ("FlashButton", "Flash", buttons.transform) }
                .Select(b => HudButton<MyMobileInputButton>(b.Item3, b.Item1, b.Item2)).ToArray();
            Gauge(holdButtons[0].transform, "Fill").fillAmount = 0f;
            Gauge(holdButtons[1].transform, "Fill").fillAmount = 0f;
            for (int i = 0; i < functionButtons.Length; i++)
                if (functionButtons[i] == null)
                    functionButtons[i] = i < functionNames.Length && functionNames[i] != null ? HudButton<Button>(buttons.transform, functionNames[i] + "Button", functionNames[i])
                        : (Button)SceneWiring.Placeholder(typeof(Button), buttons.transform, "MechFunc" + i);
            Button[] lightButtons = new[] { "HeadLights", "HighBeam", "FogLights", "Beacon", "CabinLight", "LeftIndicator", "RightIndicator", "Hazard" }
                .Select(n => HudButton<Button>(buttons.transform, n + "Button", n)).ToArray();
            var gearGauge = SceneWiring.Child<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>(buttons.transform, "GearGauge");
            var speedGauge = SceneWiring.Child<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>(buttons.transform, "SpeedGauge");
            var rpmGauge = SceneWiring.Child<PELLANOR.VehiclePhysics2.VehicleGUI.AnalogGauge>(buttons.transform, "RPMGauge");
            Image fuelGauge = Gauge(buttons.transform, "FuelGauge"), engineTempGauge = Gauge(buttons.transform, "EngineTempGauge");
            GameObject[] warnLights = new[] { "LOW FUEL", "ENGINE HOT", "ABS", "TCS" }.Select(n => Label(buttons.transform, n.Replace(" ", "") + "Warning", n).gameObject).ToArray();
            foreach (GameObject lamp in warnLights) lamp.SetActive(false);

            wiring.Set("MyVehicleInputController.allFunctionButtons", (c, f) => functionButtons);
            wiring.Set("MyVehicleInputController.allVehicleLightsButtons", (c, f) => lightButtons);
            wiring.Set("MyVehicleInputController.allMobileInputButtons", (c, f) => holdButtons);
            wiring.Set("MyVehicleInputController.SteeringControls", (c, f) => steeringTypes);
            wiring.Set("MyVehicleInputController.PaddleSlidersGO", (c, f) => pedalsTypes);
            wiring.Set("MyVehicleInputController.steeringJoyStickScript", (c, f) => steeringJoystick.GetComponent<MyJoystick>());
            wiring.Set("MyVehicleInputController.SteeringControlsObj", (c, f) => steering);
            wiring.Set("MyVehicleInputController.ButtonsControlsObj", (c, f) => buttons);
            wiring.Set("MyVehicleInputController.digitalGearGauge", (c, f) => gearGauge);
            wiring.Set("MyVehicleInputController.digitalSpeedGauge", (c, f) => speedGauge);
            wiring.Set("MyVehicleInputController.analogRPMGauge", (c, f) => rpmGauge);
            wiring.Set("MyVehicleInputController.myFuelGauge", (c, f) => fuelGauge);
            wiring.Set("MyVehicleInputController.myEngineTempGuage", (c, f) => engineTempGauge);
            wiring.Set("MyVehicleInputController.allOnScreenWarnLights", (c, f) => warnLights);
            wiring.Set("MyVehicleInputController.engineTempGuageColours", (c, f) => new Color32[] { new Color32(60, 120, 255, 255), new Color32(60, 200, 60, 255), new Color32(230, 40, 40, 255) });
            wiring.Set("MyVehicleInputController.VipersButtonColours", (c, f) => new Color32[] { ColorBlock.defaultColorBlock.disabledColor, new Color32(120, 200, 255, 255), new Color32(40, 110, 255, 255) });

            // The settings menu's vehicle controls, in the options' order that the handlers take.
            Transform settings = canvas.transform.Find("SettingsMenu");
            var steeringControls = SettingsDropdown(settings, "SteeringControls", "Touch", "Tap", "Tilt", "Keyboard", "Mouse");
            var pedalsControls = SettingsDropdown(settings, "PaddleControls", "On-Screen", "Keyboard", "Keyboard and Mouse");
            var transmissionTypes = SettingsDropdown(settings, "TransmissionTypes", "Auto", "Manual");
            var gearSkip = SettingsDropdown(settings, "AutoTransGearSkip", "Skip Gears", "One By One");
            var sensitivity = SceneWiring.Child<Slider>(settings, "SteeringSensitivity");
            wiring.Set("SettingsMenu.SteeringControls", (c, f) => steeringControls);
            wiring.Set("SettingsMenu.PaddleControls", (c, f) => pedalsControls);
            wiring.Set("SettingsMenu.TransmissionTypes", (c, f) => transmissionTypes);
            wiring.Set("SettingsMenu.autoTranssGearSkipOptions", (c, f) => gearSkip);
            wiring.Set("SettingsMenu.steeringSensitivitySlider", (c, f) => sensitivity);
        }

        /// <summary>
        /// What the level's truck needs besides driving: its dirt, rain windscreen and wipers, cab window, engine and horn
        /// parts and their sounds, the exhaust; the emergency fuel menu, a fuel pump with its menu, a wash bay with its
        /// menu, the screenshot button, and the truck functions menu with the cab window's hold buttons.
        /// </summary>
        static void BuildTruckCareObjects(SceneWiring wiring, GameObject canvas)
        {
            GameObject truck = GameObject.Find("SemiTruck_PeterBilt579");
            var vc = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            Transform cabin = truck.transform.Find("Cabin");

            // The body's paint carries the dirt, each vehicle's its own.
            truck.AddComponent<MyVehicleDirtManager>();
            wiring.Set("MyVehicleDirtManager.allVehicleDirtMats", (c, f) => new[] { c.transform.Find("Body").GetComponent<MeshRenderer>().sharedMaterials[0] });

            // The windscreen's glass and its rain glass, the two wipers and the cab window that slides up to close.
            Material glass = new Material((Shader)null) { name = "WindscreenGlass" }, rainGlass = new Material((Shader)null) { name = "WindscreenRainGlass" };
            var windscreen = Obj("Windscreen", cabin, "MeshRenderer").GetComponent<MeshRenderer>();
            windscreen.sharedMaterials = new[] { glass };
            Transform leftWiper = Obj("LeftWiper", cabin).transform, rightWiper = Obj("RightWiper", cabin).transform;
            Transform cabWindow = Obj("CabWindow", cabin, "InteriorWindow").transform;
            wiring.Set("MyVehicleFunctions.windScreenRend", (c, f) => windscreen);
            wiring.Set("MyVehicleFunctions.allObjsToShowRainEffectRends", (c, f) => new Renderer[] { windscreen });
            wiring.Set("MyVehicleFunctions.normalAndRainEffectMats", (c, f) => new[] { glass, rainGlass });
            wiring.Set("MyVehicleFunctions.leftWiper", (c, f) => leftWiper);
            wiring.Set("MyVehicleFunctions.rightWiper", (c, f) => rightWiper);
            wiring.Set("MyVehicleFunctions.leftWiperRotation", (c, f) => new Vector2(0f, 80f));
            wiring.Set("MyVehicleFunctions.rightWiperRotation", (c, f) => new Vector2(0f, 80f));
            wiring.Set("MyVehicleFunctions.MyCabWindow", (c, f) => cabWindow);
            wiring.Set("InteriorWindow.MyWindow", (c, f) => c.transform);
            wiring.Set("InteriorWindow.FullClosePos", (c, f) => 0.4f);
            wiring.Set("InteriorWindow.AxisToMove", (c, f) => 1);

            // The engine and horn of its parts with their clips; the engine brake's pitch; the horn and the exhaust's crackle.
            truck.GetComponentInChildren<MyEngine>(true).engineBrakeClip = new AudioClip { name = "EngineBrakeClip" };
            truck.GetComponentInChildren<MyHorn>(true).hornClip = new AudioClip { name = "HornClip" };
            var engineBrake = (PELLANOR.VehiclePhysics2.Sound.SoundComponents.EngineBrakeComponent)vc.soundComponents.Find(s => s is PELLANOR.VehiclePhysics2.Sound.SoundComponents.EngineBrakeComponent);
            engineBrake.basePitch = 0.8f;
            engineBrake.pitchRange = 1.2f;
            vc.soundComponents.Add(new PELLANOR.VehiclePhysics2.Sound.SoundComponents.HornComponent());
            Obj("Exhaust", truck.GetComponentInChildren<SoldaTec.RealisticEngineSound>().transform, "SoldaTec.MufflerCrackleSimple");
            wiring.Set("MufflerCrackleSimple.crackleClip", (c, f) => new AudioClip { name = "CrackleClip" });

            // Out of fuel: emergency fuel for its price or for an ad; too little cash shows the popup, which closes.
            wiring.Set("MyGameManager.emergencyFuelPrice", (c, f) => 500);
            GameObject emergencyMenu = Obj("EmergencyFuelMenu", canvas.transform, "EmergencyFuelMenu");
            Label(emergencyMenu.transform, "Title", "Out of fuel! Emergency fuel: $500");
            Button buyEmergency = ButtonWithLabel(emergencyMenu.transform, "BuyEmergencyFuelButton", "Buy Emergency Fuel");
            Button freeEmergency = ButtonWithLabel(emergencyMenu.transform, "FreeEmergencyFuelButton", "Emergency Fuel (Ad)");
            GameObject notEnoughCash = Obj("NotEnoughCashMenu", emergencyMenu.transform);
            Label(notEnoughCash.transform, "Text", "Not enough cash!");
            ButtonWithLabel(notEnoughCash.transform, "CloseNotEnoughCashButton", "OK").onClick.AddListener(() => notEnoughCash.SetActive(false));
            notEnoughCash.SetActive(false);
            emergencyMenu.SetActive(false);
            wiring.Set("EmergencyFuelMenu.BuyEmergencyFuelButton", (c, f) => buyEmergency);
            wiring.Set("EmergencyFuelMenu.FreeEmergencyFuelButton", (c, f) => freeEmergency);
            wiring.Set("EmergencyFuelMenu.rejectPurchaseMenu", (c, f) => notEnoughCash);
            wiring.Set("MyVehicleInputController.emergencyFuelMenu", (c, f) => emergencyMenu);

            // The fuel pump: its menu wakes before the pump, which hides it until the driver walks up.
            GameObject pumpMenu = Obj("FuelPumpMenu", canvas.transform, "MyFuelPumpMenu");
            Label(pumpMenu.transform, "Title", "Fuel Pump");
            Image pumpGauge = Gauge(pumpMenu.transform, "PumpFuelGauge");
            Text pumpAmount = Label(pumpMenu.transform, "CurrFuelAmountText", ""), pumpCharge = Label(pumpMenu.transform, "FuelChargeText", "");
            Button buyFuel = ButtonWithLabel(pumpMenu.transform, "BuyFuelButton", "Buy Fuel");
            Button freeFuel = ButtonWithLabel(pumpMenu.transform, "FreeFuelButton", "Free Fuel (Ad)");
            Button closePump = ButtonWithLabel(pumpMenu.transform, "ClosePumpMenuButton", "Close Pump");
            wiring.Set("MyFuelPumpMenu.fuelGuage", (c, f) => pumpGauge);
            wiring.Set("MyFuelPumpMenu.currFuelAmountText", (c, f) => pumpAmount);
            wiring.Set("MyFuelPumpMenu.currFilledFuelChargeText", (c, f) => pumpCharge);
            wiring.Set("MyFuelPumpMenu.BuyFuelButton", (c, f) => buyFuel);
            wiring.Set("MyFuelPumpMenu.FreeFuelButton", (c, f) => freeFuel);
            wiring.Set("MyFuelPumpMenu.closeThisMenuButton", (c, f) => closePump);
            wiring.Set("MyVehicleInputController.normalFuelMenu", (c, f) => pumpMenu);
            GameObject pump = Obj("FuelPump", null, "BoxCollider", "MyFuelPumpDetector");
            pump.GetComponent<BoxCollider>().isTrigger = true;
            pump.transform.position = new Vector3(40f, 0f, 10f);

            // The wash bay shows the wash button to the truck in it; the wash menu asks first.
            GameObject washBay = Obj("WashBay", null, "BoxCollider", "MyWashSystem");
            washBay.GetComponent<BoxCollider>().isTrigger = true;
            washBay.transform.position = new Vector3(60f, 0f, 10f);
            Transform hud = canvas.transform.Find("DrivingHUD");
            Button openWash = HudButton<Button>(hud, "OpenWashMenuButton", "Wash Truck");
            openWash.gameObject.SetActive(false);
            // The pump's own button opens its menu from the cab.
            Button openPumpMenu = HudButton<Button>(hud.Find("DrivingButtons"), "OpenFuelMenuButton", "Fuel Menu");
            wiring.Set("MyFuelPumpDetector.openNormalFuelMenuButton", (c, f) => openPumpMenu);
            GameObject washMenu = Obj("WashMenu", canvas.transform);
            Label(washMenu.transform, "Title", "Wash: $100 for the truck and $100 for each trailer");
            Button wash = ButtonWithLabel(washMenu.transform, "WashButton", "Wash");
            Button cancelWash = ButtonWithLabel(washMenu.transform, "CancelWashButton", "Cancel Wash");
            washMenu.SetActive(false);
            wiring.Set("MyVehicleInputController.openWashMenuButton", (c, f) => openWash);
            wiring.Set("MyVehicleInputController.washMenuObj", (c, f) => washMenu);
            wiring.Set("MyVehicleInputController.washMenuOKButton", (c, f) => wash);
            wiring.Set("MyVehicleInputController.washMenuCancelButton", (c, f) => cancelWash);

            // The screenshot hides the canvas for its frame, then says it is saved.
            Canvas uiCanvas = canvas.GetComponent<Canvas>() ?? canvas.AddComponent<Canvas>();
            Button screenshot = HudButton<Button>(hud, "ScreenshotButton", "Screenshot");
            GameObject savedMsg = Label(canvas.transform, "ScreenshotSavedMsg", "Screenshot saved").gameObject;
            savedMsg.SetActive(false);
            wiring.Set("MyVehicleInputController.takeScreenShotButton", (c, f) => screenshot);
            wiring.Set("MyVehicleInputController.AllUIDisplaysCanvases", (c, f) => new[] { uiCanvas });
            wiring.Set("MyVehicleInputController.screenShotSavedMsg", (c, f) => savedMsg);

            // The truck functions menu with the driving controls: its sub menu holds the cab window's buttons.
            GameObject functions = Obj("VehicleFunctions", hud.Find("DrivingButtons"), "VehicleFuncsMenusManager");
            Button functionsButton = HudButton<Button>(functions.transform, "FunctionsButton", "Functions");
            GameObject functionsMenu = Obj("FunctionsMenu", functions.transform);
            Button cabWindowMenuButton = HudButton<Button>(functionsMenu.transform, "CabWindowMenuButton", "Cab Window");
            GameObject cabWindowMenu = Obj("CabWindowMenu", functionsMenu.transform);
            var windowButtons = new[] { HudButton<MyMobileInputButton>(cabWindowMenu.transform, "WindowUpButton", "Window Up"),
                HudButton<MyMobileInputButton>(cabWindowMenu.transform, "WindowDownButton", "Window Down") };
            cabWindowMenu.SetActive(false);
            functionsMenu.SetActive(false);
            wiring.Set("VehicleFuncsMenusManager.mainMenuButt", (c, f) => functionsButton);
            wiring.Set("VehicleFuncsMenusManager.mainMenuObj", (c, f) => functionsMenu);
            wiring.Set("VehicleFuncsMenusManager.allSubMenuButts", (c, f) => new[] { cabWindowMenuButton });
            wiring.Set("VehicleFuncsMenusManager.allSubMenuObjs", (c, f) => new[] { cabWindowMenu });
            wiring.Set("VehicleFuncsMenusManager.cabWindowsButts", (c, f) => windowButtons);
        }

        /// <summary>
        /// The settings menu's script on the level's canvas, awake from the scene's load (it applies the kept settings
        /// then), its panel closed until opened: the tabs and their sub-menus (the vehicle controls moved into the
        /// first), every dropdown and slider, consent and privacy. The pause menu's profile button and its profile
        /// menu (fifth child from the end), the big map and social buttons.
        /// </summary>
        static void BuildSettingsAndPauseMenus(SceneWiring wiring, GameObject canvas)
        {
            canvas.AddComponent(SceneWiring.GameAssembly.GetType("SettingsMenu"));
            Transform settings = canvas.transform.Find("SettingsMenu");
            string[] tabNames = { "Controls", "Graphics", "Camera", "Traffic" };
            Button[] tabs = tabNames.Select(n => ButtonWithLabel(settings, n + "Tab", n)).ToArray();
            // The tabs drawn faded until chosen.
            foreach (Button tab in tabs) tab.colors = new ColorBlock { normalColor = new Color32(255, 255, 255, 125), colorMultiplier = 1f };
            GameObject[] subMenus = tabNames.Select(n => Obj(n + "Settings", settings)).ToArray();
            foreach (string control in new[] { "SteeringControls", "PaddleControls", "TransmissionTypes", "AutoTransGearSkip", "SteeringSensitivity" })
                settings.Find(control).SetParent(subMenus[0].transform, false);
            Slider transparency = Slider(subMenus[0].transform, "ControlsTransparency", 0.2f, 1f, 1f);
            var quality = SettingsDropdown(subMenus[1].transform, "GraphicsQuality", "Low", "Medium", "High");
            var shadows = SettingsDropdown(subMenus[1].transform, "Shadows", "Off", "On");
            Transform distanceRow = settings.Find("ShadowsDistanceRow");
            distanceRow.SetParent(subMenus[1].transform, false);
            distanceRow.GetChild(0).GetComponent<Dropdown>().options = new[] { "20 m", "35 m", "60 m", "85 m", "110 m" }.Select(o => new Dropdown.OptionData(o)).ToList();
            var bloom = SettingsDropdown(subMenus[1].transform, "Bloom", "Off", "On");
            var fps = SettingsDropdown(subMenus[1].transform, "TargetFPSRate", "30", "60", "90", "120", "144", "Max");
            var camRotation = SettingsDropdown(subMenus[2].transform, "CamRotWithSteering", "Off", "On");
            Slider camSpeed = Slider(subMenus[2].transform, "CamSpeed", 0.5f, 5f, 2f);
            var traffic = SettingsDropdown(subMenus[3].transform, "TrafficDensity", "Low", "Medium", "High");
            var pedestrians = SettingsDropdown(subMenus[3].transform, "Pedestrians", "Off", "On");
            // The scene's values: medium quality, shadows on to 60 m, bloom on, 60 frames a second, medium traffic.
            quality.value = 1; shadows.value = 1; distanceRow.GetChild(0).GetComponent<Dropdown>().value = 2; bloom.value = 1; fps.value = 1; traffic.value = 1; pedestrians.value = 1;
            foreach (GameObject subMenu in subMenus.Skip(1)) subMenu.SetActive(false);
            Button consent = ButtonWithLabel(settings, "AdsConsentButton", "Ads Consent");
            Button privacy = ButtonWithLabel(settings, "SettingsPrivacyPolicyButton", "Privacy Policy");
            GameObject walkers = Obj("Pedestrians", null);
            Obj("Pedestrian", walkers.transform);

            // The HUD's two control groups that fade with the transparency, and the two gear button frames it tints.
            Transform hudButtons = canvas.transform.Find("DrivingHUD/DrivingButtons");
            CanvasGroup[] groups = { canvas.transform.Find("DrivingHUD/SteeringControls").gameObject.AddComponent<CanvasGroup>(), hudButtons.gameObject.AddComponent<CanvasGroup>() };
            GameObject[] gearFrames = new[] { "AutoGearFrame", "ManualGearFrame" }.Select(n => Obj(n, hudButtons)).ToArray();
            foreach (GameObject frame in gearFrames) SceneWiring.Child<Image>(Obj("Panel", Obj("Border", frame.transform).transform).transform, "Image");

            var fields = new (string field, object value)[] { ("settingsSubMenuButts", tabs), ("settingsSubMenus", subMenus), ("GraphicsQualityStatus", quality),
                ("ShadowsStatus", shadows), ("BloomEffectStatus", bloom), ("TargetFPSRateStatus", fps), ("IntCamRotWithSteering", camRotation),
                ("setCamSpeedSlider", camSpeed), ("trafficDensityOptions", traffic), ("pedestriansOptions", pedestrians), ("mainPedestriansParentObj", walkers),
                ("controlsTransparencyAlphaSlider", transparency), ("controlsTransparencyAlphaControlCancvases", groups), ("TransmissionControlsButtsObj", gearFrames),
                ("updateUserConsentStatusButton", consent), ("privayPolicyButton", privacy) };
            foreach (var (field, value) in fields) wiring.Set("SettingsMenu." + field, (c, f) => value);
            wiring.Set("SettingsMenu.MyDirectionalLight", (c, f) => RenderSettings.sun);

            // The pause menu: the profile button opens the profile menu, its child, which shows what the player owns.
            Transform pauseMenu = canvas.transform.Find("PauseMenu");
            Button profileButton = ButtonWithLabel(pauseMenu, "PlayerProfileButton", "Profile");
            GameObject profileMenu = Obj("PlayerProfileMenu", pauseMenu);
            Label(profileMenu.transform, "Title", "Profile");
            Label(profileMenu.transform, "CountLabel", "Vehicles and assets owned:");
            Text count = Label(profileMenu.transform, "VehiclesAndAssettsCountText", "0");
            ButtonWithLabel(profileMenu.transform, "CloseProfileMenuButton", "Close Profile").onClick.AddListener(() => profileMenu.SetActive(false));
            profileMenu.SetActive(false);
            string[] socialNames = { "Instagram", "YouTube", "Studio Instagram", "TikTok", "Facebook", "Twitter", "Telegram", "LinkedIn", "Studio LinkedIn" };
            Transform socialRow = Obj("SocialMedia", pauseMenu).transform;
            Button[] social = socialNames.Select(n => ButtonWithLabel(socialRow, n.Replace(" ", "") + "Button", n)).ToArray();
            wiring.Set("PauseMenu.openPlayerProfMenuButton", (c, f) => profileButton);
            wiring.Set("PauseMenu.vehiclesAndAssettsCountTexts", (c, f) => new[] { count });
            wiring.Set("PauseMenu.socialMediaButtons", (c, f) => social);
            wiring.AfterWiring(() => profileMenu.transform.SetSiblingIndex(pauseMenu.childCount - 5));
        }

        /// <summary>
        /// Trailers as the game's prefabs hold them: a controller, the coupling module, the lights, the stand and cables
        /// that work on their own on coupling, the king pin ("FifthAttach") that the truck's fifth wheel backs under, and
        /// their dirt; on the jobs' trailers (the double set's second trailer behind its first) and on a trailer standing
        /// behind the level's truck. The truck gets its fifth wheel, with the camera that shows it on the screen and the
        /// points the cables reach; the HUD its trailer buttons.
        /// </summary>
        static void BuildTrailerObjects(SceneWiring wiring, GameObject canvas)
        {
            // After the truck's other children, whose places MyVehicleFunctions counts on.
            Transform truck = GameObject.Find("SemiTruck_PeterBilt579").transform;
            GameObject fifthWheel = Obj("FifthWheel", truck, "BoxCollider", "FifthWheelCamCheck", "MyDetectTrailer");
            fifthWheel.GetComponent<BoxCollider>().isTrigger = true;
            fifthWheel.transform.localPosition = new Vector3(0f, 1.2f, -3f);
            SceneWiring.Child<Camera>(truck, "--> FifthWheelCam").gameObject.SetActive(false);
            Transform cablePoints = Obj("--> TrailerCablesConnPoints", truck).transform;
            Obj("AirLinePoint", cablePoints);
            Obj("ElectricLinePoint", cablePoints);

            Transform prefabs = Host.AllObjects().First(o => o.name == "Prefabs").transform;
            foreach (string name in new[] { "FlatbedTrailer", "BoxTrailer", "DoubleTrailer" })
            {
                Transform trailer = prefabs.Find(name);
                var vc = trailer.gameObject.AddComponent<PELLANOR.VehiclePhysics2.VehicleController>();
                trailer.gameObject.AddComponent<MyVehicleDirtManager>();
                vc.powertrain.engine.runOnStart = false;
                Obj("Semi_Truck_Cabin_Only", trailer, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule")
                    .GetComponent<PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule>().connector = trailer.GetComponent<Rigidbody>();
                GameObject kingPin = Obj("KingPin", trailer, "BoxCollider");
                kingPin.tag = "FifthAttach";
                kingPin.GetComponent<BoxCollider>().isTrigger = true;
                kingPin.transform.localPosition = new Vector3(0f, 1.2f, 5f);

                // The lamps, dark until the truck lights them, each with its material (the file's light colour tints it);
                // a blinker side has a lit lamp (0, hidden but while it flashes) and an unlit one (1).
                Transform lights = Obj("--> TrailerLights", trailer, "MyTrailerFunctions").transform;
                foreach (string lamp in new[] { "TrailerReverseLight", "TrailerBrakeLight", "TrailerTailLight", "TrailerLeftBlinker0", "TrailerLeftBlinker1", "TrailerRightBlinker0", "TrailerRightBlinker1" })
                {
                    MeshRenderer lampRenderer = Obj(lamp, lights, "MeshRenderer").GetComponent<MeshRenderer>();
                    lampRenderer.enabled = false;
                    lampRenderer.sharedMaterial = new Material((Shader)null) { name = lamp };
                }
                lights.Find("TrailerLeftBlinker0").gameObject.SetActive(false);
                lights.Find("TrailerRightBlinker0").gameObject.SetActive(false);

                GameObject standAndCables = Obj("--> TrailerStandAndCables", trailer, "AudioSource", "MyTrailerStandAndCables");
                ((MyTrailerStandAndCables)standAndCables.GetComponent(typeof(MyTrailerStandAndCables))).autoOperationIsSelected = true;
                Obj("TrailerStand", standAndCables.transform, "AudioSource");
                Obj("TrailerStandLever", standAndCables.transform, "Animation");
                GameObject realCables = Obj("RealCables", standAndCables.transform);
                Obj("AirCable", realCables.transform, "SyvoVan.Rope");
                Obj("ElectricCable", realCables.transform, "SyvoVan.Rope");
                realCables.SetActive(false);
                Obj("FakeCables", standAndCables.transform);
            }
            foreach (var (field, lamps) in new[] { ("reverseLights", new[] { "TrailerReverseLight" }), ("brakeLights", new[] { "TrailerBrakeLight" }), ("tailLights", new[] { "TrailerTailLight" }),
                ("leftBlinkerLights", new[] { "TrailerLeftBlinker0", "TrailerLeftBlinker1" }), ("rightBlinkersLights", new[] { "TrailerRightBlinker0", "TrailerRightBlinker1" }) })
                wiring.Set("MyTrailerFunctions." + field, (c, f) => lamps.Select(l => c.transform.Find(l).gameObject).ToArray());

            // The double set: its second trailer stands behind the first, as the set's prefab holds it, with its own coupling
            // module and hitch (whose joint holds it to the body before it), parking collider, connection points, cargo
            // holder, dirt and attachment slots; MyXtraTrailers on the first trailer knows it.
            Transform set = prefabs.Find("DoubleTrailer");
            Obj("Back_Connection_Point", set).transform.localPosition = new Vector3(0f, 0f, -14f);
            GameObject second = Obj("SecondTrailer", set, "Rigidbody", "PELLANOR.VehiclePhysics2.VehicleController", "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule",
                "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerHitchModule", "FixedJoint", "MyVehicleDirtManager");
            second.transform.localPosition = new Vector3(0f, 0f, -14f);
            var secondVC = second.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            secondVC.powertrain.engine.runOnStart = false;
            second.GetComponent<PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerHitchModule>().connJoint = second.GetComponent<FixedJoint>();
            BoxCollider secondParking = Obj("--> ParkingTrigCollObj", second.transform, "BoxCollider").GetComponent<BoxCollider>();
            Transform secondFront = Obj("Front_Connection_Point", second.transform).transform, secondBack = Obj("Back_Connection_Point", second.transform).transform;
            Transform secondCargo = Obj("CargoHolder", second.transform).transform;
            foreach (Transform cargo in set.Find("CargoHolder")) Obj(cargo.name, secondCargo).SetActive(false);
            AddAttachmentSlots(second, false);
            set.gameObject.AddComponent<MyXtraTrailers>();
            wiring.Set("MyXtraTrailers.firstTrailerRB", (c, f) => c.GetComponent<Rigidbody>());
            wiring.Set("MyXtraTrailers.firstTrailerBackConnPoint", (c, f) => c.transform.Find("Back_Connection_Point"));
            wiring.Set("MyXtraTrailers.firstTrailerVProfScript", (c, f) => c.GetComponent<VehicleProfiles>());
            wiring.Set("MyXtraTrailers.xtraTrailersRB", (c, f) => new[] { second.GetComponent<Rigidbody>() });
            wiring.Set("MyXtraTrailers.xtraTrailersT", (c, f) => new[] { second.transform });
            wiring.Set("MyXtraTrailers.xtraTrailersVCScript", (c, f) => new[] { secondVC });
            wiring.Set("MyXtraTrailers.xtraTrailersFrontConnPoint", (c, f) => new[] { secondFront });
            wiring.Set("MyXtraTrailers.xtraTrailersBackConnPoint", (c, f) => new[] { secondBack });
            wiring.Set("MyXtraTrailers.xtraTrailersParkingColl", (c, f) => new Collider[] { secondParking });

            // A flatbed standing behind the truck, a trailer of its own with its own save name.
            GameObject standing = UnityEngine.Object.Instantiate(prefabs.Find("FlatbedTrailer").gameObject);
            standing.name = "SemiTrailer";
            standing.transform.position = new Vector3(20f, 0f, 0f);
            ((VehicleProfiles)standing.GetComponent(typeof(VehicleProfiles))).SaveLoadName = standing.name;

            // The fifth wheel's camera on the screen, and the trailer's buttons in the places the controller gives them.
            var fifthWheelView = SceneWiring.Child<RawImage>(canvas.transform.Find("DrivingHUD"), "FifthWheelCamDisplay");
            fifthWheelView.texture = new RenderTexture(256, 256, 0) { name = "FifthWheelCam" };
            fifthWheelView.gameObject.SetActive(false);
            wiring.Set("MyVehicleInputController.fifthWheelCamDisplayObj", (c, f) => fifthWheelView.gameObject);
            wiring.Set("MyVehicleInputController.rendTexForFifthWheelCam", (c, f) => fifthWheelView.texture);
            Transform buttons = canvas.transform.Find("DrivingHUD/DrivingButtons");
            foreach (var (index, label) in new[] { (12, "Couple Trailer"), (13, "Uncouple Trailer"), (16, "Trailer Stand"), (17, "Trailer Cables") })
            {
                Button button = buttons.Find("MechFunc" + index).GetComponent<Button>();
                button.gameObject.hideFlags = HideFlags.None;
                button.name = label.Replace(" ", "") + "Button";
                Label(button.transform, "Text", label);
                button.image = button.gameObject.AddComponent<Image>();
                button.image.color = new Color(0.35f, 0.85f, 0.35f);
                button.gameObject.SetActive(false);
            }
        }

        /// <summary>The world along the road: the weather, a railway crossing and its train, an animal by the road, a weight
        /// station, a toll station and a tunnel.</summary>
        static void BuildWorldObjects(SceneWiring wiring, GameObject canvas)
        {
            // The sky as the scene's lighting settings hold it: clear, the sun at noon of the game clock.
            RenderSettings.sun = Obj("Sun", null, "Light").GetComponent<Light>();
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.reflectionIntensity = 1f;
            Obj("_DynamicDayNightSystem", null, "DynamicDayAndNightSystem", "NormalDayAndNightSystem").GetComponent<NormalDayAndNightSystem>().GameSecs = 43200f;
            wiring.Set("DynamicDayAndNightSystem.lightIntensity", (c, f) => new AnimationCurve(new Keyframe(0f, 0.1f), new Keyframe(12f, 1f), new Keyframe(24f, 0.1f)));
            wiring.Set("DynamicDayAndNightSystem.reflectionIntensityMultiplier", (c, f) => new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(12f, 1f), new Keyframe(24f, 0.5f)));
            // The weather: its countdown's start value (it runs some 160 s, so a rain lasts long enough for its thunder), the
            // rain with its light, the fog scatter of the thunder.
            GameObject weather = Obj("Weather", null, "RainManager", "BetterScatters");
            var rain = SceneWiring.Child<ParticleSystem>(weather.transform, "Rain");
            var rainLights = rain.lights;
            rainLights.light = SceneWiring.Child<Light>(rain.transform, "RainLight");
            rain.Stop();
            wiring.Set("RainManager.RainingEffectSystem", (c, f) => rain);
            wiring.Set("RainManager.RainOrFogCountDownTimer", (c, f) => 2.5f);

            // The railway crossing: a pair of barriers that turn on Z in a second, the first from 0 (open) to 90 (closed), the
            // second mirroring it from 89; and a train sent along its route, a control collider and a stop collider aimed at it.
            GameObject train = Obj("Train", null, "Rigidbody", "BoxCollider", "MyTrainScript");
            train.tag = "Train";
            train.SetActive(false);
            wiring.Set("MyTrainScript.thisTrainT", (c, f) => train.transform);
            wiring.Set("MyTrainScript.thisTrainRB", (c, f) => train.GetComponent<Rigidbody>());
            wiring.Set("MyTrainScript.selectedSpeed", (c, f) => 20f);
            wiring.Set("MyTrainScript.PickUpSpeedTime", (c, f) => 4f);
            wiring.Set("MyTrainScript.emergencyStopTime", (c, f) => 2f);
            GameObject crossing = Obj("RailwayCrossing", null, "BoxCollider", "MyTrainCrossing");
            crossing.transform.position = new Vector3(0f, 0f, 60f);
            crossing.GetComponent<MyTrainCrossing>().operationAxis = MyTrainCrossing.OperationAxiss.Z;
            Transform[] crossingBarriers = { SceneWiring.Child<Transform>(crossing.transform, "CrossingBarrier0"), SceneWiring.Child<Transform>(crossing.transform, "CrossingBarrier1") };
            crossingBarriers[1].localEulerAngles = new Vector3(0f, 0f, 89f);
            Transform warningLights = SceneWiring.Child<Transform>(crossing.transform, "WarningLights");
            Transform routeStart = Obj("TrainRouteStart", null).transform, routeEnd = Obj("TrainRouteEnd", null).transform;
            routeStart.position = new Vector3(-100f, 0f, 60f);
            routeEnd.position = new Vector3(100f, 0f, 60f);
            wiring.Set("MyTrainCrossing.connBarriers", (c, f) => crossingBarriers);
            wiring.Set("MyTrainCrossing.fullyCloseAxisValue", (c, f) => 90f);
            wiring.Set("MyTrainCrossing.BarrierOperateDuration", (c, f) => 1f);
            wiring.Set("MyTrainCrossing.WarningLightsObj", (c, f) => warningLights.gameObject);
            wiring.Set("MyTrainCrossing.AllTrains", (c, f) => new[] { train.transform });
            wiring.Set("MyTrainCrossing.RoutesStartWayPoints", (c, f) => new[] { routeStart });
            wiring.Set("MyTrainCrossing.RoutesEndWayPoints", (c, f) => new[] { routeEnd });
            Obj("TrainControl", null, "BoxCollider").tag = "Control";
            GameObject trainStop = Obj("TrainStopCollider", null, "BoxCollider", "StopVehicleTwo");
            trainStop.tag = "StopCollider";
            wiring.Set("StopVehicleTwo.vehicleToStop", (c, f) => train);

            // The player's vehicle that these check for is the level's truck, set with the driving objects; a truck is driven.
            var references = GameObject.Find("SceneReferences").GetComponent<MyReferencesManager>();
            references.AssigningReferences.LocalcamerasAt3ndPerson = references.AssigningReferences.drivingTruck = true;
            Obj("TouchControls", null, "TouchController", "TountchController_InGameInUseForHighwayMap", "MyHandBrakeAssistant");
            Obj("NewCitySound", null, "NewCitySoundTriggers");

            // A cow by the road: it flees to its last side point, walks the side points, crosses on the road points.
            GameObject cow = Obj("Cow", null, "Rigidbody", "BoxCollider", "MyRoadAnimals");
            cow.transform.position = new Vector3(0f, 0f, -2f);
            var cowModel = SceneWiring.Child<Animator>(cow.transform, "CowModel");
            Transform cowPoints = Obj("CowWayPoints", null).transform;
            Transform[] sidePoints = { SceneWiring.Child<Transform>(cowPoints, "Side0"), SceneWiring.Child<Transform>(cowPoints, "Side1") };
            Transform[] roadPoints = { SceneWiring.Child<Transform>(cowPoints, "Road0"), SceneWiring.Child<Transform>(cowPoints, "Road1") };
            sidePoints[0].position = new Vector3(2f, 0f, -6f);
            sidePoints[1].position = new Vector3(4f, 0f, -8f);
            roadPoints[0].position = new Vector3(4f, 0f, 0f);
            roadPoints[1].position = new Vector3(4f, 0f, 10f);
            wiring.Set("MyRoadAnimals.cattlesRB", (c, f) => cow.GetComponent<Rigidbody>());
            wiring.Set("MyRoadAnimals.cattlesT", (c, f) => cow.transform);
            wiring.Set("MyRoadAnimals.cattlesAnimators", (c, f) => cowModel);
            wiring.Set("MyRoadAnimals.onSideWayPoints", (c, f) => sidePoints);
            wiring.Set("MyRoadAnimals.onRoadWayPoints", (c, f) => roadPoints);
            wiring.Set("MyRoadAnimals.runningSpeed", (c, f) => 6f);
            wiring.Set("MyRoadAnimals.walkingSpeed", (c, f) => 2f);

            // The stations at the city's entry load the next city, which here is the level scene again. The weight
            // station's barrier swings on Y to 180, the toll station's on Z to 90; at the toll station the booth's
            // barrier opens for the vehicle and charges the toll. A weigh point, a weight station with no barrier.
            GameObject loading = Obj("LoadingScreen", canvas.transform);
            Label(loading.transform, "Text", "Loading...");
            loading.SetActive(false);
            GameObject tollMessage = Obj("TollChargesMsg", canvas.transform);
            Label(tollMessage.transform, "Text", "Toll paid");
            tollMessage.SetActive(false);
            GameObject weightStation = Obj("WeightStation", null, "BoxCollider", "MyNewCityStartBarriers");
            weightStation.GetComponent<MyNewCityStartBarriers>().operationAxis = MyNewCityStartBarriers.OperationAxiss.Y;
            Obj("WeighPoint", null, "BoxCollider", "MyNewCityStartBarriers");
            GameObject tollStation = Obj("TollStation", null, "BoxCollider", "MyNewCityStartBarriers", "MyOperateDoorsBarriers");
            tollStation.GetComponent<MyNewCityStartBarriers>().thisPointType = MyNewCityStartBarriers.ThisPointType.TollStation_GotBarriers;
            tollStation.GetComponent<MyNewCityStartBarriers>().operationAxis = MyNewCityStartBarriers.OperationAxiss.Z;
            Transform tollStationBarrier = SceneWiring.Child<Transform>(tollStation.transform, "TollStationBarrier");
            tollStationBarrier.localEulerAngles = new Vector3(0f, 0f, 90f);
            Transform tollBoothBarrier = SceneWiring.Child<Transform>(tollStation.transform, "TollBoothBarrier");
            Transform weightStationBarrier = SceneWiring.Child<Transform>(weightStation.transform, "WeightStationBarrier");
            wiring.Set("MyNewCityStartBarriers.loadingMsg", (c, f) => loading);
            wiring.Set("MyNewCityStartBarriers.ThisDoorOrBarrier", (c, f) => c.gameObject == tollStation ? tollStationBarrier : c.gameObject == weightStation ? weightStationBarrier : null);
            wiring.Set("MyNewCityStartBarriers.fullyOpenAxisValue", (c, f) => c.gameObject == tollStation ? 90f : 180f);
            wiring.Set("MyNewCityStartBarriers.DoorOperateDuration", (c, f) => 2f);
            tollStation.GetComponent<MyOperateDoorsBarriers>().operationType = MyOperateDoorsBarriers.OperationTypes.Rotation;
            tollStation.GetComponent<MyOperateDoorsBarriers>().operationAxis = MyOperateDoorsBarriers.OperationAxiss.Z;
            wiring.Set("MyOperateDoorsBarriers.ThisDoorOrBarrier", (c, f) => tollBoothBarrier);
            wiring.Set("MyOperateDoorsBarriers.fullyOpenAxisValue", (c, f) => 90f);
            wiring.Set("MyOperateDoorsBarriers.DoorOperateDuration", (c, f) => 1f);
            wiring.Set("MyOperateDoorsBarriers.itsATollBarrier", (c, f) => true);
            wiring.Set("MyOperateDoorsBarriers.TollChargesMsgObj", (c, f) => tollMessage);

            // A tunnel on the road, which draws the shadows near only.
            Obj("Tunnel", null, "BoxCollider", "MyTunnelTrigger");
        }

        /// <summary>The player truck's cameras (the HUD's Camera button switches them), a touch test camera and an orbit camera; the minimap: its
        /// camera, the player's icon following the truck, the roads as waypoints, two fuel pumps and a yard, the job points'
        /// places, the big map with its buttons (opened from the pause menu) and the distance to the destination; a convoy
        /// escort on a loop beside the truck and a car in the traffic; a ferry and a gull on their loop; the city's traffic
        /// grid; the truck's air cable. Rays hit the colliders they meet.</summary>
        static void BuildNavigationObjects(SceneWiring wiring, GameObject canvas)
        {
            Physics.Hits = RayHit;
            Obj("EventSystem", null, "EventSystems.EventSystem");
            Transform At(string name, Vector3 position)
            {
                Transform t = Obj(name, null).transform;
                t.position = position;
                return t;
            }

            // The truck's cameras sit two levels under its vehicle controller, in its changer's list; index 9 is the cab's.
            GameObject truck = GameObject.Find("SemiTruck_PeterBilt579");
            var truckController = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            Camera[] cameras = truck.transform.Find("MyMainCamerasList").GetComponentsInChildren<Camera>(true);
            foreach (Camera camera in cameras) camera.gameObject.AddComponent<MyVehicleCamera>();
            Obj("TestCamera", null, "Camera", "CameraTest");
            wiring.Set("CameraTest.target", (c, f) => truckController);
            wiring.Set("CameraTest.targetTransform", (c, f) => truck.transform);
            wiring.Set("CameraTest.rotationSmoothing", (c, f) => 0.5f);
            var orbit = (TrailerAwareCamera)Obj("OrbitCamera", null, "Camera", "TrailerAwareCamera").GetComponent(typeof(TrailerAwareCamera));
            orbit.targetVehicle = truck.transform;
            orbit.baseOffset = new Vector3(0f, 3f, -10f);
            orbit.followSpeed = orbit.rotationSpeed = 5f;
            orbit.perTrailerLength = 8f;
            orbit.trailerDistanceMultiplier = 1f;
            orbit.minDistance = 5f;
            orbit.maxDistance = 40f;
            orbit.distanceLerpSpeed = 2f;
            orbit.minPitch = -10f;
            orbit.maxPitch = 60f;

            // The minimap: the player's icon and its label follow the truck, the map camera looks down on them; the route
            // line goes under the map's items.
            Transform mapItems = Obj("MinimapItems", null).transform;
            GameObject playerIcon = Obj("PlayerMapIcon", mapItems, "UI.Image", "FollowPosition");
            Text playerLabel = Label(playerIcon.transform, "PlayerMapLabel", "You");
            wiring.Set("FollowPosition.ThisObject", (c, f) => c.transform);
            wiring.Set("FollowPosition.ObjectToFollow", (c, f) => truck.transform);
            GameObject mapCamera = GameObject.Find("MinimapCamera");
            mapCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            mapCamera.GetComponent<Camera>().orthographicSize = 15f;
            wiring.Set("MyMinimapCamera.myDriverT", (c, f) => playerIcon.transform);
            wiring.Set("MyMinimapCamera.myCamOffset", (c, f) => new Vector3(0f, 50f, 0f));
            wiring.Set("MyMinimapCamera.camYPosInBigScreenMap", (c, f) => 150f);
            wiring.Set("MyMinimapCamera.camMoveSpeed", (c, f) => 100f);
            Obj("MapKeyboard", null, "OnScreenMapOnKeyboard");
            Obj("GameController", null, "MyGameController");
            wiring.Set("MyGameController.activePlayerVehicleBtn", (c, f) => playerIcon.transform);
            wiring.Set("MyGameController.mainCamera", (c, f) => cameras[0]);

            // The roads: waypoints joined both ways, each id its place in the route finder's table, a south road from 0 to 6
            // closing a loop; the job points, two fuel pumps and a yard beside them.
            Vector3[] roadPoints = { new Vector3(0f, 0f, -50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 100f), new Vector3(0f, 0f, 200f),
                new Vector3(100f, 0f, 100f), new Vector3(200f, 0f, 100f), new Vector3(200f, 0f, -100f), new Vector3(-100f, 0f, 200f) };
            int[][] roads = { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 2, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 3, 7 }, new[] { 0, 6 } };
            Transform roadsRoot = Obj("MapWaypoints", null).transform;
            MyWayPoint[] waypoints = new MyWayPoint[roadPoints.Length];
            for (int i = 0; i < waypoints.Length; i++)
            {
                int id = i;
                waypoints[i] = (MyWayPoint)Obj("Waypoint" + i, roadsRoot, "MyWayPoint").GetComponent(typeof(MyWayPoint));
                waypoints[i].transform.position = roadPoints[i];
                waypoints[i].thisWaypointId = i;
                waypoints[i].connectedWaypointsIds = roads.Where(r => r.Contains(id)).Select(r => r[0] == id ? r[1] : r[0]).ToList();
            }
            Transform jobPoints = GameObject.Find("JobPoints").transform;
            jobPoints.Find("MedfordDepot").position = new Vector3(10f, 0f, 100f);
            jobPoints.Find("PortlandPort").position = new Vector3(200f, 0f, 110f);
            jobPoints.Find("PortlandMarket").position = new Vector3(210f, 0f, -100f);
            jobPoints.Find("SalemYard").position = new Vector3(-100f, 0f, 210f);
            Transform[] pumps = { At("FuelPump0", new Vector3(100f, 0f, 110f)), At("FuelPump1", new Vector3(-100f, 0f, 190f)) };
            Transform yard = At("Yard", new Vector3(200f, 0f, -110f));

            // The big map's window with its buttons, closed until opened from the pause menu; the flag on the destination;
            // the distance to it on the HUD.
            GameObject bigMap = Obj("BigMapWindow", canvas.transform);
            Label(bigMap.transform, "Title", "Map");
            string[] mapButtonFields = { "closeFullScreenMapButton", "clearCurrRouteButton", "goToNearestFuelPumpButton", "goToNearestYardButton", "reCalculateCurrRouteButton" };
            string[] mapButtonLabels = { "Close Map", "Clear Route", "Nearest Fuel Pump", "Nearest Yard", "Recalculate Route" };
            for (int i = 0; i < mapButtonFields.Length; i++)
            {
                Button mapButton = ButtonWithLabel(bigMap.transform, char.ToUpper(mapButtonFields[i][0]) + mapButtonFields[i].Substring(1), mapButtonLabels[i]);
                wiring.Set("MyNavigationManager." + mapButtonFields[i], (c, f) => mapButton);
            }
            bigMap.SetActive(false);
            Text distance = Label(canvas.transform, "DestDistanceText", "");
            Transform flag = Obj("DestinationFlag", null, "LookAtCam").transform;
            wiring.Set("MyNavigationManager.myLargeNavigationWindow", (c, f) => bigMap);
            wiring.Set("MyNavigationManager.currDestDistText", (c, f) => distance);
            wiring.Set("MyNavigationManager.taskDestFlag", (c, f) => flag);
            wiring.Set("MyNavigationManager.allMinimapObjsToEnabDisab", (c, f) => new[] { playerIcon, playerLabel.gameObject });
            wiring.Set("MyNavigationManager.AllFuelLocations", (c, f) => pumps);
            wiring.Set("MyNavigationManager.allYardsLocations", (c, f) => new[] { yard });
            wiring.Set("MyMinimapRoutes.myDriverT", (c, f) => playerIcon.transform);
            wiring.Set("MyMinimapRoutes.miniMapItemsObj", (c, f) => mapItems);
            wiring.Set("MyMinimapRoutes.showRouteLineWith", (c, f) => 3f);
            wiring.Set("MyMinimapRoutes.startingHeightTolerance", (c, f) => 2f);
            wiring.Set("MyMinimapRoutes.wayPointsArray", (c, f) => waypoints);
            Button openMap = ButtonWithLabel(canvas.transform.Find("PauseMenu"), "OpenBigMiniMapButton", "Map");
            wiring.Set("PauseMenu.openBigMiniMapButton", (c, f) => openMap);

            // A convoy escort ahead of the truck on its route: its wheels, visual wheels, three front sensors, brake lights
            // and indicators; a car in the traffic, parked away.
            GameObject escort = Obj("Escort", null, "Rigidbody", "BoxCollider", "MyCovoyVehicle");
            escort.transform.position = new Vector3(40f, 0f, 20f);
            escort.GetComponent<BoxCollider>().isTrigger = true;
            var escortBody = escort.GetComponent<Rigidbody>();
            escortBody.mass = 3000f;
            escortBody.drag = 0.5f;
            Vector3[] wheelPlaces = { new Vector3(-1f, 0f, 1.5f), new Vector3(1f, 0f, 1.5f), new Vector3(-1f, 0f, -1.5f), new Vector3(1f, 0f, -1.5f) };
            WheelCollider[] wheels = wheelPlaces.Select((p, i) => SceneWiring.Child<WheelCollider>(escort.transform, "Wheel" + i)).ToArray();
            for (int i = 0; i < wheels.Length; i++) wheels[i].transform.localPosition = wheelPlaces[i];
            Transform[] sensors = new[] { -1f, 0f, 1f }.Select((x, i) => SceneWiring.Child<Transform>(escort.transform, "Sensor" + i)).ToArray();
            for (int i = 0; i < sensors.Length; i++) sensors[i].localPosition = new Vector3(i - 1f, 0.5f, 2.6f);
            Transform[] escortRoute = { At("EscortRoute0", new Vector3(40f, 0f, 60f)), At("EscortRoute1", new Vector3(40f, 0f, 110f)), At("EscortRoute2", new Vector3(0f, 0f, 110f)) };
            wiring.Set("MyCovoyVehicle.vehicleRB", (c, f) => escortBody);
            wiring.Set("MyCovoyVehicle.vehicleT", (c, f) => escort.transform);
            wiring.Set("MyCovoyVehicle.allWheelColls", (c, f) => wheels);
            wiring.Set("MyCovoyVehicle.allVisualwheels", (c, f) => wheels.Select((w, i) => SceneWiring.Child<Transform>(escort.transform, "WheelMesh" + i)).ToArray());
            wiring.Set("MyCovoyVehicle.frontSensorsPoints", (c, f) => sensors);
            wiring.Set("MyCovoyVehicle.frontSensorsLength", (c, f) => new[] { 10f, 10f, 10f });
            wiring.Set("MyCovoyVehicle.distanceToStartMove", (c, f) => 40f);
            wiring.Set("MyCovoyVehicle.steeringSpeed", (c, f) => 50f);
            wiring.Set("MyCovoyVehicle.nextWayPointDistThreshold", (c, f) => 6f);
            wiring.Set("MyCovoyVehicle.brakeLightsObj", (c, f) => Obj("EscortBrakeLights", escort.transform));
            wiring.Set("MyCovoyVehicle.IndicatorsObj", (c, f) => Obj("EscortIndicators", escort.transform));
            wiring.Set("MyCovoyVehicle.convoyTruckOnStart", (c, f) => truckController);
            wiring.Set("MyCovoyVehicle.convoyRouteOnStart", (c, f) => escortRoute);
            GameObject car = Obj("TrafficCar", null, "BoxCollider");
            car.layer = LayerMask.NameToLayer("Traffic");
            car.transform.position = new Vector3(100f, 0f, -200f);
            car.transform.localScale = new Vector3(4f, 2f, 2f);

            // A ferry (a rigidbody) and a gull (a transform) looping over the ferry's route.
            Transform[] ferryRoute = { At("FerryRoute0", new Vector3(-150f, 0f, 0f)), At("FerryRoute1", new Vector3(-150f, 0f, 30f)), At("FerryRoute2", new Vector3(-180f, 0f, 15f)) };
            GameObject ferry = Obj("Ferry", null, "Rigidbody");
            ferry.GetComponent<Rigidbody>().isKinematic = true;
            ferry.transform.position = ferryRoute[2].position;
            Transform gull = At("Gull", ferryRoute[0].position);
            Obj("FerryRoute", null, "MySimpleNavigationRoute");
            wiring.Set("MySimpleNavigationRoute.AllWayPoints", (c, f) => ferryRoute);
            wiring.Set("MySimpleNavigationRoute.ObjsToMoveRB", (c, f) => new[] { ferry.GetComponent<Rigidbody>() });
            wiring.Set("MySimpleNavigationRoute.RBObjsToMoveNextPosIndex", (c, f) => new[] { 0 });
            wiring.Set("MySimpleNavigationRoute.ObjsToMoveT", (c, f) => new[] { gull });
            wiring.Set("MySimpleNavigationRoute.TransformObjsToMoveNextPosIndex", (c, f) => new[] { 1 });
            wiring.Set("MySimpleNavigationRoute.RotationSpeed", (c, f) => 90f);
            wiring.Set("MySimpleNavigationRoute.MovementSpeed", (c, f) => 5f);

            // The city's traffic grid as the map tool saves it: 100 m cells from (-150, -150), each with the road waypoints on
            // it, where traffic may spawn; every waypoint open to agent type 0.
            GameObject traffic = Obj("TrafficSystem", null, "Gley.UrbanSystem.Internal.GridData", "Gley.UrbanSystem.Internal.PathFindingData");
            Func<int, int, int[]> onCell = (row, column) => Enumerable.Range(0, roadPoints.Length).Where(w => (int)((roadPoints[w].x + 150f) / 100f) == row && (int)((roadPoints[w].z + 150f) / 100f) == column).ToArray();
            var grid = Enumerable.Range(0, 4).Select(row => new Gley.UrbanSystem.Internal.RowData { Row = Enumerable.Range(0, 4).Select(column => new Gley.UrbanSystem.Internal.CellData
                { TrafficWaypoints = onCell(row, column), TrafficSpawnWaypoints = onCell(row, column).Select(w => new Gley.UrbanSystem.Internal.SpawnWaypoint(w, new[] { 0 }, 1)).ToArray() }).ToArray() }).ToArray();
            traffic.GetComponent<Gley.UrbanSystem.Internal.GridData>().SetGridData(grid, new Vector3(-150f, 0f, -150f), 100);
            traffic.GetComponent<Gley.UrbanSystem.Internal.PathFindingData>().SetPathFindingWaypoints(roadPoints.Select(p => new Gley.UrbanSystem.Internal.PathFindingWaypoint { AllowedAgentTypes = new[] { 0 } }).ToArray());

            // The truck's air cable from the cab to the hitch: a rope that the rope manager steps and draws, its length
            // eased toward its target's.
            Transform cableStart = SceneWiring.Child<Transform>(truck.transform, "CableStart"), cableEnd = SceneWiring.Child<Transform>(truck.transform, "CableEnd");
            cableStart.localPosition = new Vector3(0f, 2f, -2f);
            cableEnd.localPosition = new Vector3(0f, 1f, -5f);
            var rope = (SyvoVan.Rope)Obj("AirCable", truck.transform, "SyvoVan.Rope", "LineRenderer", "RopeTarget").GetComponent(typeof(SyvoVan.Rope));
            rope.restLength = 4f;
            rope.start.obj = cableStart;
            rope.end.obj = cableEnd;
            wiring.Set("RopeTarget.maxLength", (c, f) => 5f);
            Obj("RopeManager", null, "SyvoVan.RopeManager");
        }

        /// <summary>What a ray meets first, as the physics engine casts it: the nearest enabled collider whose box it crosses
        /// within its length, not one it starts inside, and not a wheel.</summary>
        static RaycastHit? RayHit(Ray ray, float maxDistance)
        {
            RaycastHit? nearest = null;
            foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
            {
                Bounds box = c.bounds;
                if (!c.enabled || c is WheelCollider || box.Contains(ray.origin)) continue;
                float near = 0f, far = maxDistance;
                for (int a = 0; a < 3; a++)
                {
                    if (ray.direction[a] == 0f)
                    {
                        if (ray.origin[a] < box.min[a] || ray.origin[a] > box.max[a]) far = -1f;
                        continue;
                    }
                    float t1 = (box.min[a] - ray.origin[a]) / ray.direction[a], t2 = (box.max[a] - ray.origin[a]) / ray.direction[a];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near <= far && (nearest == null || near < nearest.Value.distance))
                    nearest = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
            }
            return nearest;
        }

        /// <summary>The garage: the customization scene manager, its camera and the menus it links, closed until opened.</summary>
        static void BuildGarageScene(SceneWiring wiring)
        {
            GameObject canvas = BuildCommon(wiring);

            Obj("CustomizationSceneManager", null, "CustomizationSceneManager");
            Obj("GarageCamera", null, "Camera", "MyGarageSceneCamera");
            Obj("CameraTurntable", null, "GRCamRotate");

            GameObject mainMenu = Obj("MainMenu", canvas.transform);
            Text[] cashTexts = { Label(mainMenu.transform, "PlayerCashText", "$0") };
            Button[] menuButtons = garageMenuNames.Select(n => ButtonWithLabel(mainMenu.transform, n + "Button", n)).ToArray();
            GameObject[] menus = garageMenuNames.Select(n => Obj(n, canvas.transform, garageMenuScripts.TryGetValue(n, out string[] scripts) ? scripts : new string[0])).ToArray();
            foreach (GameObject menu in menus) menu.SetActive(false);
            foreach (string menu in new[] { "MyPartsMenuManager", "MyRimsAttachsMenuManager", "MyTrucksExtAttachsMenu",
                "MyTrucksIntAttachsMenu", "MyTrailersExtAttachsMenu", "BuySkinMakerMsgMenu", "RejectCustomizationMenu", "RejectPurchaseMenu", "VehicleDamageReport" })
                Obj(menu, canvas.transform, menu).SetActive(false);
            BuildGarageCloudMenuAndRejectPurchase(wiring, canvas);

            wiring.Set("CustomizationSceneManager.mainMenuObj", (c, f) => mainMenu);
            wiring.Set("CustomizationSceneManager.allMenusButtons", (c, f) => menuButtons);
            wiring.Set("CustomizationSceneManager.allMenus", (c, f) => menus);
            wiring.Set("CustomizationSceneManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            wiring.Set("MyGameManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            BuildGarageShowroom(wiring, canvas, mainMenu, menus);
            BuildGarageJobTruckAndShops(wiring, canvas, mainMenu, menus);
            BuildPartsAndAttachments(wiring, canvas, menus);
            BuildPaintShop(wiring, canvas, menus);
            BuildBuyAssettsMenu(wiring, canvas.transform.Find("BuyAssettsMenu"));

            // The job organizer, which makes a bought vehicle's jobs from the level's job points, here out of the world.
            Obj("Jobs", null, "MyJobsOrganizer", "TestCalculateDistances");
            BuildJobPoints(wiring).SetActive(false);
        }

        /// <summary>
        /// The level scene's menus of the driver and his truck, and the assets shop in the pause menu: the teleport
        /// to a garage (the garages stand apart, each with its driver point), the truck's recovery to the nearest city
        /// point or to a garage, the stamina with the sleep menus and the sleeper bed in the sleep cab, where the driver
        /// walks with the joysticks; and the driver's tuning.
        /// </summary>
        static void BuildDriverMenusAndAssetsShop(SceneWiring wiring, GameObject canvas)
        {
            Obj("EventSystem", null, "UnityEngine.EventSystems.EventSystem");
            Transform pauseMenu = canvas.transform.Find("PauseMenu"), buyAssetts = canvas.transform.Find("BuyAssettsMenu");
            // The pause menu opens the shop as its child 4.
            buyAssetts.SetParent(pauseMenu, false);
            buyAssetts.SetSiblingIndex(4);
            Label(buyAssetts, "Title", "Buy Assets");
            BuildBuyAssettsMenu(wiring, buyAssetts);
            Button openShop = ButtonWithLabel(pauseMenu, "BuyAssettsButton", "Buy Assets");
            wiring.Set("PauseMenu.openBuyAssettMenuButt", (c, f) => openShop);

            // The garages away from the road, their bays side by side, each with the point where a teleported driver lands.
            Transform[] garages = { GameObject.Find("Garage0DelBays").transform, GameObject.Find("Garage1DelBays").transform };
            garages[0].position = new Vector3(150f, 0f, 40f);
            garages[1].position = new Vector3(-120f, 0f, 300f);
            Transform[] driverPoints = garages.Select((g, i) => SceneWiring.Child<Transform>(g, "Garage" + i + "DriverPoint")).ToArray();
            foreach (Transform garage in garages)
                for (int b = 0; b < garage.childCount; b++) garage.GetChild(b).localPosition = new Vector3(6f * b, 0f, 0f);
            foreach (Transform point in driverPoints) point.localPosition = new Vector3(0f, 0f, -8f);
            wiring.Set("MyGameManager.allGaragesDriverDefPosRotPoints", (c, f) => driverPoints);

            GameObject teleportMenu = Obj("TeleportDriverMenu", canvas.transform, "TeleportDriverMenu");
            Label(teleportMenu.transform, "Title", "Teleport to a Garage");
            Button[] teleportButtons = garages.Select((g, i) => ButtonWithLabel(teleportMenu.transform, "TeleportToGarage" + i + "Button", "Garage " + (i + 1))).ToArray();
            Button closeTeleport = ButtonWithLabel(teleportMenu.transform, "CloseTeleportButton", "Close Teleport");
            teleportMenu.SetActive(false);
            Button openTeleport = ButtonWithLabel(canvas.transform, "TeleportButton", "Teleport");
            wiring.Set("TeleportDriverMenu.allTeleportToGarageButts", (c, f) => teleportButtons);
            wiring.Set("TeleportDriverMenu.closeThisMenuButton", (c, f) => closeTeleport);
            wiring.Set("MyTruckDriver.openTeleportMenuButton", (c, f) => openTeleport);
            wiring.Set("MyTruckDriver.teleportMenuObj", (c, f) => teleportMenu);
            wiring.Set("MyVehicleInputController.openTeleportDriverMenuButtonObj", (c, f) => openTeleport.gameObject);

            // The recovery menu, opened from the driving buttons: the nearest city point or a garage with room, paid or after an ad.
            GameObject recovery = Obj("VehicleRecoveryMenu", canvas.transform, "VehicleRecoveryMenu");
            Label(recovery.transform, "Title", "Vehicle Recovery");
            Button buyNearest = ButtonWithLabel(recovery.transform, "BuyRecoveryButton", "Recover ($250)");
            Button freeNearest = ButtonWithLabel(recovery.transform, "FreeRecoveryButton", "Recover Free (Ad)");
            GameObject garageButtons = Obj("GarageRecovery", recovery.transform);
            Label(garageButtons.transform, "Text", "Or to a garage of yours with room:");
            Transform[] garageRows = garages.Select((g, i) => SceneWiring.Child<Transform>(garageButtons.transform, "Garage" + i)).ToArray();
            for (int i = 0; i < garageRows.Length; i++) Label(garageRows[i], "Text", "Garage " + (i + 1) + ", free bays:");
            Text[] spaces = garageRows.Select(r => Label(r, "FreeBays", "")).ToArray();
            Button[] buyGarage = garageRows.Select((r, i) => ButtonWithLabel(r, "BuyGarage" + i + "RecoveryButton", "Garage " + (i + 1) + " ($250)")).ToArray();
            Button[] freeGarage = garageRows.Select((r, i) => ButtonWithLabel(r, "FreeGarage" + i + "RecoveryButton", "Garage " + (i + 1) + " Free (Ad)")).ToArray();
            Button closeRecovery = ButtonWithLabel(recovery.transform, "CloseRecoveryButton", "Close Recovery");
            GameObject recoveryReject = RejectMenu(recovery.transform, "RecoveryRejectMenu", "Not enough cash!", true);
            recovery.SetActive(false);
            ButtonWithLabel(canvas.transform.Find("DrivingHUD/DrivingButtons"), "RecoveryButton", "Recovery").onClick.AddListener(() => recovery.SetActive(true));
            wiring.Set("VehicleRecoveryMenu.buyRecoveryToNearestPointButt", (c, f) => buyNearest);
            wiring.Set("VehicleRecoveryMenu.freeRecoveryToNearestPointButt", (c, f) => freeNearest);
            wiring.Set("VehicleRecoveryMenu.allGaragesButtsParentObj", (c, f) => garageButtons);
            wiring.Set("VehicleRecoveryMenu.allGaragesCapacityTexts", (c, f) => spaces);
            wiring.Set("VehicleRecoveryMenu.buyRecoveryToSelectedGarageButts", (c, f) => buyGarage);
            wiring.Set("VehicleRecoveryMenu.freeRecoveryToSelectedGarageButts", (c, f) => freeGarage);
            wiring.Set("VehicleRecoveryMenu.closeThisMenuButton", (c, f) => closeRecovery);
            wiring.Set("VehicleRecoveryMenu.rejectPurchaseMenu", (c, f) => recoveryReject);
            wiring.Set("VehicleRecoveryMenu.recoveryPrice", (c, f) => 250);
            Transform[] cityPoints = { Obj("MedfordTeleportPoint", null).transform, Obj("SalemTeleportPoint", null).transform };
            cityPoints[0].position = new Vector3(40f, 0f, 120f);
            cityPoints[1].position = new Vector3(-300f, 0f, -600f);
            wiring.Set("MyGameManager.allCitiesTeleportPoints", (c, f) => cityPoints);

            // The stamina bar with the driver's mood and the sleep button (offered at the sleeper bed); the sleep menu, the
            // sleeping screen and the blackout.
            GameObject stamina = Obj("DriverStaminaAndSleepMenu", canvas.transform, "DriverStaminaAndSleepMenu", "BodyMovementScript", "SoundScript");
            Image staminaBar = Gauge(stamina.transform, "DriverStaminaBar");
            Text mood = Label(stamina.transform, "DriverMood", "");
            Button sleep = ButtonWithLabel(stamina.transform, "SleepButton", "Sleep");
            sleep.interactable = false;
            GameObject sleepMenu = Obj("ConfirmSleepMenu", stamina.transform);
            Label(sleepMenu.transform, "Text", "Sleep in the cab for six hours?");
            Button sleepOK = ButtonWithLabel(sleepMenu.transform, "SleepOKButton", "Sleep Now");
            Button skipSleep = ButtonWithLabel(sleepMenu.transform, "SkipSleepButton", "Watch Ad to Skip Sleep");
            Button sleepClose = ButtonWithLabel(sleepMenu.transform, "SleepCloseButton", "Not Now");
            sleepMenu.SetActive(false);
            GameObject sleeping = Obj("SleepingScreen", stamina.transform);
            Label(sleeping.transform, "Text", "Sleeping...");
            Image recoveryBar = Gauge(sleeping.transform, "StaminaRecoveryBar");
            sleeping.SetActive(false);
            Image blackout = SceneWiring.Child<Image>(stamina.transform, "SleepBlackout");
            blackout.color = Color.black;
            Label(blackout.transform, "Text", "Too tired: your eyes close...");
            blackout.gameObject.SetActive(false);
            wiring.Set("DriverStaminaAndSleepMenu.openConfirmSleepMenuButton", (c, f) => sleep);
            wiring.Set("DriverStaminaAndSleepMenu.confirmSleepMenu", (c, f) => sleepMenu);
            wiring.Set("DriverStaminaAndSleepMenu.confirmSleepMenuOKButton", (c, f) => sleepOK);
            wiring.Set("DriverStaminaAndSleepMenu.confirmSleepMenuCloseButton", (c, f) => sleepClose);
            wiring.Set("DriverStaminaAndSleepMenu.watchAdAndSkipSleepButton", (c, f) => skipSleep);
            wiring.Set("DriverStaminaAndSleepMenu.driverCurrStaminaLeftBar", (c, f) => staminaBar);
            wiring.Set("DriverStaminaAndSleepMenu.sleepIngScreenMenuObj", (c, f) => sleeping);
            wiring.Set("DriverStaminaAndSleepMenu.staminaRecoveryBar", (c, f) => recoveryBar);
            wiring.Set("DriverStaminaAndSleepMenu.sleepBlackoutEffectObj", (c, f) => blackout.gameObject);
            wiring.Set("DriverStaminaAndSleepMenu.sleepBlackoutEffectImage", (c, f) => blackout);
            wiring.Set("BodyMovementScript.currMoodText", (c, f) => mood);
            wiring.Set("BodyMovementScript.driverModerateMoodString", (c, f) => "Feeling fine");

            // The sleep cab: its floor under the cab driver's feet (the ray he casts down finds it; any other ray meets the
            // colliders as RayHit casts it), the sleeper bed's zone, and the cab driver with his feet and body colliders.
            Transform truck = GameObject.Find("SemiTruck_PeterBilt579").transform, cabin = truck.Find("Cabin");
            BoxCollider cabFloor = SceneWiring.Child<BoxCollider>(cabin, "SleepCabFloor");
            Physics.Hits = (ray, max) => ray.direction.y < 0f && ray.origin.y >= cabFloor.transform.position.y
                ? new RaycastHit { collider = cabFloor, distance = ray.origin.y - cabFloor.transform.position.y, point = new Vector3(ray.origin.x, cabFloor.transform.position.y, ray.origin.z) }
                : RayHit(ray, max);
            BoxCollider bed = SceneWiring.Child<BoxCollider>(cabin, "SleeperBed");
            bed.isTrigger = true;
            bed.gameObject.tag = "SleeperBed";
            GameObject cabDriver = truck.Find("--> SleepCabDriver").gameObject;
            cabDriver.AddComponent<Rigidbody>();
            SceneWiring.Child<CapsuleCollider>(cabDriver.transform, "FeetCollider").transform.localPosition = new Vector3(0f, 0.1f, 0f);
            SceneWiring.Child<CapsuleCollider>(cabDriver.transform, "BodyCollider").transform.localPosition = new Vector3(0f, 1f, 0f);
            cabDriver.AddComponent<MyCabinDriver>();

            // The driver's footsteps, heard on foot and in the cab, his joysticks' labels, and his tuning.
            AudioSource footSteps = SceneWiring.Child<AudioSource>(GameObject.Find("Driver").transform, "FootSteps");
            wiring.Set("MyTruckDriver.FootStepNoise", (c, f) => footSteps);
            wiring.Set("MyTruckDriver.DriverRB", (c, f) => c.GetComponent<Rigidbody>());
            wiring.Set("MyTruckDriver.DriverT", (c, f) => c.transform);
            wiring.Set("SettingsMenu.FootStepNoiseObj", (c, f) => footSteps.gameObject);
            Label(canvas.transform.Find("DriverJoysticks/MoveDriverJoystick"), "Text", "Move Stick");
            Label(canvas.transform.Find("DriverJoysticks/RotateDriverJoystick"), "Text", "Turn Stick");
            foreach (var (field, value) in new[] { ("driverMoveSpeed", 3f), ("driverGravity", 10f), ("driverRotateSpeed", 15f), ("maximumY", 60f), ("maxVelocityChange", 10f),
                ("minimumY", -60f), ("sensitivityX", 15f), ("sensitivityY", 15f) })
                wiring.Set("MyGameManager." + field, (c, f) => value);
        }

        /// <summary>A popup that refuses a purchase, with its close button and, for cash, a button to the cash shop.</summary>
        static GameObject RejectMenu(Transform parent, string name, string text, bool getCash)
        {
            GameObject reject = Obj(name, parent, "RejectPurchaseMenu");
            Label(reject.transform, "Text", text);
            if (getCash) ButtonWithLabel(reject.transform, "GetCashButton", "Get Cash");
            ButtonWithLabel(reject.transform, "Close" + name, "OK");
            reject.SetActive(false);
            return reject;
        }

        /// <summary>
        /// The assets shop, in both scenes: a tab and its list for the garages (the list type 3), each garage with its
        /// price, the XP level it needs, its info and the booster it gives once owned; the confirm window and the two
        /// popups that refuse a purchase for cash or XP. Every reject popup finds its own buttons.
        /// </summary>
        static void BuildBuyAssettsMenu(SceneWiring wiring, Transform menu)
        {
            var tab = SceneWiring.Child<Button>(menu, "GaragesTab");
            Label(tab.transform, "Text", "Garages");
            tab.targetGraphic = tab.gameObject.AddComponent<Image>();
            var list = (AssettsListMenu)menu.Find("AssettsListMenu").GetComponent(typeof(AssettsListMenu));
            list.thisListTypeIndex = 3;
            list.gameObject.SetActive(false);
            int[] prices = { 500, 2000 }, xpLevels = { 0, 0, 3 };
            var rows = Enumerable.Range(0, prices.Length).Select(i =>
            {
                Transform row = SceneWiring.Child<Transform>(list.transform, "Garage" + i);
                Label(row, "Name", "Garage " + (i + 1) + " (XP level " + xpLevels[i + 1] + ")");
                Button buy = ButtonWithLabel(row, "BuyGarage" + i + "Button", "Buy Garage " + (i + 1));
                Button info = ButtonWithLabel(row, "Garage" + i + "InfoButton", "Garage " + (i + 1) + " Info");
                GameObject infoObj = Obj("Garage" + i + "Info", row);
                Label(infoObj.transform, "Text", "Four bays: two for trucks, two for trailers");
                Button closeInfo = ButtonWithLabel(infoObj.transform, "CloseGarage" + i + "InfoButton", "Close Info");
                infoObj.SetActive(false);
                return (buy, info, infoObj, closeInfo, price: Label(row, "Price", "$" + prices[i]), booster: Label(row, "Booster", ""));
            }).ToArray();
            wiring.Set("AssettsListMenu.allBuyButtons", (c, f) => rows.Select(r => r.buy).ToArray());
            wiring.Set("AssettsListMenu.allAssettInfoButtons", (c, f) => rows.Select(r => r.info).ToArray());
            wiring.Set("AssettsListMenu.allAssettInfoObjs", (c, f) => rows.Select(r => r.infoObj).ToArray());
            wiring.Set("AssettsListMenu.allAssettInfoObjsCloseButtons", (c, f) => rows.Select(r => r.closeInfo).ToArray());
            wiring.Set("AssettsListMenu.allAssettPriceTexts", (c, f) => rows.Select(r => r.price).ToArray());
            wiring.Set("AssettsListMenu.allAssettRewardedIncomeTexts", (c, f) => rows.Select(r => r.booster).Prepend(Label(list.transform, "Booster", "")).ToArray());
            wiring.Set("AssettsListMenu.allAssettPrices", (c, f) => prices);
            wiring.Set("AssettsListMenu.allAssettsXPLevel", (c, f) => xpLevels);
            wiring.Set("MyGameManager.rewardedIncomePricesLitsWithSameIndexAsParent", (c, f) => new[] { 10, 20 });

            GameObject confirm = Obj("ConfirmAssettPurchaseMenu", menu);
            Label(confirm.transform, "Text", "Buy this asset?");
            Button[] confirmButtons = { ButtonWithLabel(confirm.transform, "ConfirmAssettPurchaseButton", "Confirm Purchase"), ButtonWithLabel(confirm.transform, "CancelAssettPurchaseButton", "Cancel") };
            confirm.SetActive(false);
            GameObject rejectCash = RejectMenu(menu, "RejectAssettForCashMenu", "Not enough cash!", true), rejectXP = RejectMenu(menu, "RejectAssettForXPMenu", "Your XP level is too low.", false);
            Button close = ButtonWithLabel(menu, "CloseBuyAssettsButton", "Close Assets");
            wiring.Set("BuyAssettsMenu.allAssettsListMenuButts", (c, f) => new[] { tab });
            wiring.Set("BuyAssettsMenu.allAssettsListMenuObjs", (c, f) => new[] { list.gameObject });
            wiring.Set("BuyAssettsMenu.confirmPurchaseMenuObj", (c, f) => confirm);
            wiring.Set("BuyAssettsMenu.confirmPurchaseMenuButts", (c, f) => confirmButtons);
            wiring.Set("BuyAssettsMenu.rejectPurchaseForMoneyObj", (c, f) => rejectCash);
            wiring.Set("BuyAssettsMenu.rejectPurchaseForXPObj", (c, f) => rejectXP);
            wiring.Set("BuyAssettsMenu.closeThisMenuButt", (c, f) => close);
            wiring.Set("RejectPurchaseMenu.CloseThisMenuButton", (c, f) => c.transform.Cast<Transform>().First(t => t.name.StartsWith("Close")).GetComponent<Button>());
            wiring.Set("RejectPurchaseMenu.GetCashButton", (c, f) => c.transform.Find("GetCashButton")?.GetComponent<Button>());
        }

        static readonly (string name, Color32 colour)[] paintColours =
        {
            ("Red", new Color32(200, 30, 30, 255)), ("Yellow", new Color32(240, 200, 20, 255)), ("Green", new Color32(30, 160, 60, 255)),
            ("Blue", new Color32(30, 80, 200, 255)), ("Black", new Color32(20, 20, 20, 255)), ("White", new Color32(250, 250, 250, 255)),
        };

        /// <summary>A texture of this size whose pixels the function gives.</summary>
        static Texture2D Picture(string name, int width, int height, Func<int, int, Color> pixel)
        {
            var picture = new Texture2D(width, height) { name = name };
            for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) picture.SetPixel(x, y, pixel(x, y));
            return picture;
        }

        /// <summary>Buttons of these labels, each with its image and outline, under a new object.</summary>
        static Button[] Buttons(Transform parent, string name, params string[] labels)
        {
            Transform row = Obj(name, parent).transform;
            return labels.Select(l =>
            {
                Button button = ButtonWithLabel(row, l.Replace(" ", "") + "Button", l);
                button.targetGraphic = button.gameObject.AddComponent<Image>();
                button.gameObject.AddComponent<Outline>().enabled = false;
                return button;
            }).ToArray();
        }

        static Slider Slider(Transform parent, string name, float min, float max, float value)
        {
            var slider = SceneWiring.Child<Slider>(parent, name);
            slider.maxValue = max;
            slider.minValue = min;
            slider.value = value;
            return slider;
        }

        /// <summary>A brush of the paint shop: an object, off until a brush is chosen, with its hit on the screen and its paint.</summary>
        static T Brush<T>(Transform panel, string name, Action<T> settings) where T : Component
        {
            GameObject brush = Obj(name, panel, "PaintIn3D.CwHitScreen", typeof(T).FullName);
            settings(brush.GetComponent<T>());
            brush.SetActive(false);
            return brush.GetComponent<T>();
        }

        /// <summary>The paint shop (the paint menu, SkinMakerMenu) with its five brush panels, the paintable body and
        /// skin store of each vehicle, and the colour picker of the attachment menus, closed until one opens it.</summary>
        static void BuildPaintShop(SceneWiring wiring, GameObject canvas, GameObject[] menus)
        {
            // Each vehicle's body paint wears its shipped skin, which its paintable copies and paints; the skin store sits on the vehicle.
            foreach (VehicleProfiles vehicle in Host.AllObjects().Where(g => gameVehicles.Any(v => v.saveName == g.name)).Select(g => g.GetComponent<VehicleProfiles>()).ToArray())
            {
                GameObject body = vehicle.transform.Find("Body").gameObject;
                body.GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture = Picture(vehicle.name + "Skin", 256, 256, (x, y) => new Color(0.8f, 0.8f, 0.8f));
                body.AddComponent<PaintCore.CwPaintableTexture>().Texture = body.GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture;
                vehicle.gameObject.AddComponent<SkinMakerManager>().TankName = vehicle.name;
            }
            wiring.Set("SkinMakerManager.VehiclePaintableScript", (c, f) => c.GetComponentInChildren<PaintCore.CwPaintableTexture>(true));
            wiring.Set("SkinMakerManager.VehiclePaintsScript", (c, f) => c.GetComponent<MyVehicleActiveAttachments>());
            wiring.Set("MyGameManager.NormalColours", (c, f) => paintColours.Select(p => p.colour).ToArray());
            wiring.Set("CustomizationSceneManager.myGalleryImages", (c, f) => new Texture2D[0]);
            string[] colourNames = paintColours.Select(p => p.name).ToArray();

            // The paint menu: its tabs and their panels, the mirror and camera buttons, save, clear, import and export.
            Transform paintMenu = menus[2].transform;
            paintMenu.gameObject.AddComponent<SkinMakerMenu>();
            string[] tabs = { "Colours", "Patterns", "Decals", "Texts", "Gallery" };
            Button[] tabButtons = Buttons(paintMenu, "Tabs", tabs);
            GameObject[] panels = tabs.Select(t => { GameObject panel = Obj(t + "Panel", paintMenu); panel.SetActive(false); return panel; }).ToArray();
            Button[] mixButtons = Buttons(paintMenu, "PaintButtons", "Mirror", "Rotate Camera", "Save Skin", "Clear Skin", "Import Export");
            GameObject impExpMenu = Obj("ImportExportMenu", paintMenu);
            Button[] impExpButtons = Buttons(impExpMenu.transform, "Buttons", "Import Skin", "Export Skin", "Close Import Export");
            impExpMenu.SetActive(false);
            Text progressMessage = Label(paintMenu, "ProgressMessage", "");
            progressMessage.gameObject.SetActive(false);
            wiring.Set("SkinMakerMenu.PaintWorksMenuButtons", (c, f) => tabButtons);
            wiring.Set("SkinMakerMenu.PaintWorksMenus", (c, f) => panels);
            wiring.Set("SkinMakerMenu.MirrorButton", (c, f) => mixButtons[0]);
            wiring.Set("SkinMakerMenu.MyCamRotationButt", (c, f) => mixButtons[1]);
            wiring.Set("SkinMakerMenu.SaveTextureButton", (c, f) => mixButtons[2]);
            wiring.Set("SkinMakerMenu.ClearTextureButton", (c, f) => mixButtons[3]);
            wiring.Set("SkinMakerMenu.openImpExpSkinMenuButton", (c, f) => mixButtons[4]);
            wiring.Set("SkinMakerMenu.openImpExpSkinMenuObj", (c, f) => impExpMenu);
            wiring.Set("SkinMakerMenu.importTextureButton", (c, f) => impExpButtons[0]);
            wiring.Set("SkinMakerMenu.exportTextureButton", (c, f) => impExpButtons[1]);
            wiring.Set("SkinMakerMenu.closeImpExpSkinMenuButton", (c, f) => impExpButtons[2]);
            wiring.Set("SkinMakerMenu.showProgressMsgTxt", (c, f) => progressMessage);

            // Colours: a button a colour, the brush's size (screen pixels) and opacity.
            Transform colours = panels[0].transform;
            colours.gameObject.AddComponent<NormColPaintWorks>();
            Button[] colourButtons = Buttons(colours, "ColourButtons", colourNames);
            Slider colourSize = Slider(colours, "BrushSize", 10f, 300f, 60f), colourOpacity = Slider(colours, "BrushOpacity", 0f, 1f, 1f);
            var colourBrush = Brush<PaintIn3D.CwPaintSphere>(colours, "ColourBrush", b => b.Radius = 60f);
            wiring.Set("NormColPaintWorks.ColourButtons", (c, f) => colourButtons);
            wiring.Set("NormColPaintWorks.ButtonsOutlines", (c, f) => colourButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("NormColPaintWorks.RadiusSlider", (c, f) => colourSize);
            wiring.Set("NormColPaintWorks.OpacitySlider", (c, f) => colourOpacity);
            wiring.Set("NormColPaintWorks.ThisBrush", (c, f) => colourBrush.gameObject);
            wiring.Set("NormColPaintWorks.ThisBrushScript", (c, f) => colourBrush);

            // Patterns: stripes and checks, painted by a round brush.
            Transform patterns = panels[1].transform;
            patterns.gameObject.AddComponent<PatternPaintworks>();
            Texture2D[] patternPictures = { Picture("Stripes", 16, 16, (x, y) => y % 8 < 4 ? Color.black : Color.clear), Picture("Checks", 16, 16, (x, y) => (x / 8 + y / 8) % 2 == 0 ? Color.black : Color.white) };
            Button[] patternButtons = Buttons(patterns, "PatternButtons", "Stripes", "Checks");
            Slider patternSize = Slider(patterns, "PatternSize", 0f, 100f, 50f), patternOpacity = Slider(patterns, "PatternOpacity", 0f, 100f, 50f);
            var patternBrush = Brush<PaintIn3D.CwPaintSphere>(patterns, "PatternBrush", b => { });
            wiring.Set("PatternPaintworks.AllPatterns", (c, f) => patternPictures);
            wiring.Set("PatternPaintworks.PatternsButtons", (c, f) => patternButtons);
            wiring.Set("PatternPaintworks.ButtonsOutlines", (c, f) => patternButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("PatternPaintworks.RadiusSlider", (c, f) => patternSize);
            wiring.Set("PatternPaintworks.OpacitySlider", (c, f) => patternOpacity);
            wiring.Set("PatternPaintworks.ThisBrush", (c, f) => patternBrush.gameObject);
            wiring.Set("PatternPaintworks.ThisBrushScript", (c, f) => patternBrush);

            // Decals, texts and gallery images: a graphic shown at the middle of the screen, sized and turned, then applied.
            Transform decals = panels[2].transform;
            decals.gameObject.AddComponent<DecalPaintWorks>();
            Texture2D[] decalPictures = { Picture("Circle", 64, 64, (x, y) => (x - 31.5f) * (x - 31.5f) + (y - 31.5f) * (y - 31.5f) < 32 * 32 ? Color.white : Color.clear),
                Picture("Triangle", 64, 64, (x, y) => Math.Abs(x - 31.5f) < (64 - y) / 2f ? Color.white : Color.clear) };
            Button[] decalButtons = Buttons(decals, "DecalButtons", "Circle", "Triangle"), decalColourButtons = Buttons(decals, "DecalColourButtons", colourNames);
            Slider decalSize = Slider(decals, "DecalSize", 20f, 800f, 200f), decalAngle = Slider(decals, "DecalAngle", 0f, 360f, 0f);
            Button applyDecal = ButtonWithLabel(decals, "ApplyDecalButton", "Apply Decal");
            var decalBrush = Brush<PaintIn3D.CwPaintDecal>(decals, "DecalBrush", b => b.Scale = 200f);
            wiring.Set("DecalPaintWorks.AllDecals", (c, f) => decalPictures);
            wiring.Set("DecalPaintWorks.DecalsButtons", (c, f) => decalButtons);
            wiring.Set("DecalPaintWorks.DecalsButtonsOutlines", (c, f) => decalButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("DecalPaintWorks.DecalColoursButtons", (c, f) => decalColourButtons);
            wiring.Set("DecalPaintWorks.DecalColButtsOutlines", (c, f) => decalColourButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("DecalPaintWorks.RadiusSlider", (c, f) => decalSize);
            wiring.Set("DecalPaintWorks.AngleSlider", (c, f) => decalAngle);
            wiring.Set("DecalPaintWorks.DecalsApplyButton", (c, f) => applyDecal);
            wiring.Set("DecalPaintWorks.ThisBrush", (c, f) => decalBrush.gameObject);
            wiring.Set("DecalPaintWorks.ThisBrushDecalScript", (c, f) => decalBrush);
            wiring.Set("DecalPaintWorks.ThisBrushHitScript", (c, f) => decalBrush.GetComponent<PaintIn3D.CwHitScreen>());

            Transform texts = panels[3].transform;
            texts.gameObject.AddComponent<TextPaintWorks>();
            Font[] fonts = { new Font { name = "Arial" }, new Font { name = "Impact" } };
            Button[] fontButtons = Buttons(texts, "FontButtons", "Arial", "Impact"), styleButtons = Buttons(texts, "StyleButtons", "Normal", "Bold", "Italic", "Bold Italic");
            Button[] textColourButtons = Buttons(texts, "TextColourButtons", colourNames);
            var textInput = SceneWiring.Child<InputField>(texts, "TextInput");
            textInput.textComponent = Label(textInput.transform, "Text", "");
            Text shownText = Label(texts, "DisplayText", "");
            shownText.font = fonts[0];
            shownText.fontSize = 28;
            Slider textSize = Slider(texts, "TextSize", 20f, 800f, 300f), textAngle = Slider(texts, "TextAngle", 0f, 360f, 0f);
            Button applyText = ButtonWithLabel(texts, "ApplyTextButton", "Apply Text");
            var textBrush = Brush<PaintIn3D.CwPaintDecal>(texts, "TextBrush", b => b.Scale = 300f);
            fontButtons[0].GetComponent<Outline>().enabled = styleButtons[0].GetComponent<Outline>().enabled = textColourButtons[0].GetComponent<Outline>().enabled = true;
            wiring.Set("TextPaintWorks.FontTypes", (c, f) => fonts);
            wiring.Set("TextPaintWorks.FontTypeButtons", (c, f) => fontButtons);
            wiring.Set("TextPaintWorks.FontTypeButtonsOutlines", (c, f) => fontButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("TextPaintWorks.FontStyleButtons", (c, f) => styleButtons);
            wiring.Set("TextPaintWorks.FontStyleButtonsOutlines", (c, f) => styleButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("TextPaintWorks.TextColoursButtons", (c, f) => textColourButtons);
            wiring.Set("TextPaintWorks.TextColButtsOutlines", (c, f) => textColourButtons.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("TextPaintWorks.DisplayTextInpField", (c, f) => textInput);
            wiring.Set("TextPaintWorks.DisplayText", (c, f) => shownText);
            wiring.Set("TextPaintWorks.DisplayTextGO", (c, f) => shownText.gameObject);
            wiring.Set("TextPaintWorks.RadiusSlider", (c, f) => textSize);
            wiring.Set("TextPaintWorks.AngleSlider", (c, f) => textAngle);
            wiring.Set("TextPaintWorks.TextApplyButton", (c, f) => applyText);
            wiring.Set("TextPaintWorks.ThisBrush", (c, f) => textBrush.gameObject);
            wiring.Set("TextPaintWorks.ThisBrushDecalScript", (c, f) => textBrush);
            wiring.Set("TextPaintWorks.ThisBrushHitScript", (c, f) => textBrush.GetComponent<PaintIn3D.CwHitScreen>());

            Transform gallery = panels[4].transform;
            gallery.gameObject.AddComponent<GalImgPaintWorks>();
            Button[] slots = Buttons(gallery, "Slots", Enumerable.Range(1, 16).Select(i => "Slot " + i).ToArray());
            // Each slot's image wears the scene's plain sprite, as a button's image does.
            Texture2D slotPicture = Picture("UISprite", 4, 4, (x, y) => Color.white);
            foreach (Button slot in slots) slot.image.sprite = Sprite.Create(slotPicture, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            Slider imageSize = Slider(gallery, "ImageSize", 20f, 800f, 200f), imageAngle = Slider(gallery, "ImageAngle", 0f, 360f, 0f);
            Button applyImage = ButtonWithLabel(gallery, "ApplyImageButton", "Apply Image");
            var imageBrush = Brush<PaintIn3D.CwPaintDecal>(gallery, "GalleryBrush", b => b.Scale = 200f);
            wiring.Set("GalImgPaintWorks.GalImgsButtons", (c, f) => slots);
            wiring.Set("GalImgPaintWorks.GalImgsButtsOutlines", (c, f) => slots.Select(b => b.GetComponent<Outline>()).ToArray());
            wiring.Set("GalImgPaintWorks.GalImgButtsImages", (c, f) => slots.Select(b => b.image).ToArray());
            wiring.Set("GalImgPaintWorks.RadiusSlider", (c, f) => imageSize);
            wiring.Set("GalImgPaintWorks.AngleSlider", (c, f) => imageAngle);
            wiring.Set("GalImgPaintWorks.GalImgApplyButton", (c, f) => applyImage);
            wiring.Set("GalImgPaintWorks.ThisBrush", (c, f) => imageBrush.gameObject);
            wiring.Set("GalImgPaintWorks.ThisBrushDecalScript", (c, f) => imageBrush);
            wiring.Set("GalImgPaintWorks.ThisBrushHitScript", (c, f) => imageBrush.GetComponent<PaintIn3D.CwHitScreen>());

            // The colour picker: the saturation and value square (400 pixels from 760, 340 on the screen; a finger on it
            // picks), the hue, a row of quick colours a colour type, gloss and smoothness, apply and cancel, and the
            // paid colour's confirm; the attachment menus open it.
            GameObject picker = Obj("ColourPicker", canvas.transform, "MyColourPicker");
            GameObject square = Obj("ColourSquare", picker.transform);
            var squareArea = square.AddComponent<RectTransform>();
            squareArea.position = new Vector3(760f, 340f, 0f);
            squareArea.sizeDelta = new Vector2(400f, 400f);
            squareArea.pivot = Vector2.zero;
            Label(square.transform, "Title", "Saturation across, value up");
            var squareTouch = square.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            foreach (var touch in new[] { UnityEngine.EventSystems.EventTriggerType.PointerDown, UnityEngine.EventSystems.EventTriggerType.Drag })
            {
                var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = touch };
                entry.callback.AddListener(d => picker.GetComponent<MyColourPicker>().SetChooser());
                squareTouch.triggers.Add(entry);
            }
            RectTransform indicator = Obj("Indicator", square.transform).AddComponent<RectTransform>();
            Slider hue = Slider(picker.transform, "Hue", 0f, 1f, 0f);
            GameObject[] quickRows = new[] { "Body", "Chasis", "Attachments", "Lights" }.Select(n =>
            {
                Button[] quick = Buttons(picker.transform, n + "QuickColours", "Quick 1", "Quick 2", "Quick 3", "Quick 4", "Quick 5");
                for (int i = 0; i < quick.Length; i++) quick[i].image.color = paintColours[i].colour;
                return quick[0].transform.parent.gameObject;
            }).ToArray();
            GameObject glossAndSmoothness = Obj("GlossAndSmoothness", picker.transform);
            Slider gloss = Slider(glossAndSmoothness.transform, "Gloss", 0f, 1f, 0f), smoothness = Slider(glossAndSmoothness.transform, "Smoothness", 0f, 1f, 0f);
            Button[] showcase = Buttons(picker.transform, "ColoursShowcase", "Material 1", "Material 2", "Material 3");
            Button[] doneCancel = Buttons(picker.transform, "PickerButtons", "Apply Colour", "Cancel Colour");
            GameObject confirm = Obj("ColourPurchaseConfirm", picker.transform);
            Label(confirm.transform, "Title", "Pay for this colour?");
            Button[] confirmButtons = Buttons(confirm.transform, "Buttons", "Pay", "Don't Pay");
            confirm.SetActive(false);
            picker.SetActive(false);
            wiring.Set("MyColourPicker.dragableColourSquareRect", (c, f) => square);
            wiring.Set("MyColourPicker.positionIndicator", (c, f) => indicator);
            wiring.Set("MyColourPicker.mainComponent", (c, f) => hue);
            wiring.Set("MyColourPicker.quickColButtsObjs", (c, f) => quickRows);
            wiring.Set("MyColourPicker.slidersParentObj", (c, f) => glossAndSmoothness);
            wiring.Set("MyColourPicker.glossEffectSlider", (c, f) => gloss);
            wiring.Set("MyColourPicker.smoothnessEffectSlider", (c, f) => smoothness);
            wiring.Set("MyColourPicker.coloursShowcaseButts", (c, f) => showcase);
            wiring.Set("MyColourPicker.doneButton", (c, f) => doneCancel[0]);
            wiring.Set("MyColourPicker.cancelButton", (c, f) => doneCancel[1]);
            wiring.Set("MyColourPicker.confirmColChangePurchaseObj", (c, f) => confirm);
            wiring.Set("MyColourPicker.confirmColChangePurchaseButt", (c, f) => confirmButtons[0]);
            wiring.Set("MyColourPicker.cancelColChangePurchaseButt", (c, f) => confirmButtons[1]);
            wiring.Set("MyColourPicker.rejectPurchaseMenu", (c, f) => canvas.transform.Find("RejectPurchaseMenu").gameObject);
            foreach (string menu in new[] { "MyRimsAttachsMenuManager", "MyTrucksExtAttachsMenu", "MyTrucksIntAttachsMenu", "MyTrailersExtAttachsMenu" })
            {
                wiring.Set(menu + ".attachmentsColourMenu", (c, f) => picker);
                wiring.Set(menu + ".attachmentsColourMenuScript", (c, f) => picker.GetComponent(f.FieldType));
            }
        }

        /// <summary>A vehicle's attachment slots, as its prefab holds them: the body with its paint and shipped skin, the
        /// wheels' rims, bolts and tyre arts (the first of each shown) and tyres; on a truck the head lights, the
        /// exterior attachments in categories (roof, front) and the interior's dashboard and steering wheel, the
        /// first of each shown; on a trailer its exterior attachments. Each attachment shows its name.</summary>
        static void AddAttachmentSlots(GameObject vehicle, bool truck)
        {
            Transform root = vehicle.transform;
            var allPaints = new System.Collections.Generic.Dictionary<string, Material>();
            Renderer Painted(GameObject g, params string[] paints)
            {
                var rend = g.AddComponent<MeshRenderer>();
                rend.sharedMaterials = paints.Select(p => allPaints.TryGetValue(p, out Material m) ? m : allPaints[p] = new Material((Shader)null) { name = p }).ToArray();
                return rend;
            }
            GameObject Part(Transform parent, string text, bool shown, string paint)
            {
                GameObject part = Label(parent, text.Replace(" ", ""), text).gameObject;
                Painted(part, paint);
                part.SetActive(shown);
                return part;
            }
            MyExtTrailerAttachments.AttachmentSection Section(params GameObject[] parts) { return new MyExtTrailerAttachments.AttachmentSection { attachment = parts.Select(p => p.transform).ToArray() }; }

            if (vehicle.GetComponent<MyVehicleActiveAttachments>() == null) vehicle.AddComponent<MyVehicleActiveAttachments>();
            Transform body = root.Find("Body") ?? Obj("Body", root).transform;
            Painted(body.gameObject, "BodyPaint", "ChassisPaint").sharedMaterials[0].mainTexture = new Texture2D(2, 2) { name = "ShippedSkin" };
            Transform wheels = Obj("Wheels", root).transform;
            var rims = vehicle.AddComponent<AttachmentOn_BoltsRims>();
            rims.RimsAttachments = rimKinds.Select((n, i) => Section(Part(wheels, n + " rims", i == 0, "RimPaint"))).ToArray();
            rims.rimBoltsAttachments = boltKinds.Select((n, i) => Section(Part(wheels, n + " bolts", i == 0, "BoltPaint"))).ToArray();
            rims.tyreArtsAttachments = tyreArtKinds.Select((n, i) => Section(Part(wheels, n + " tyre art", i == 0, "TyreArtPaint"))).ToArray();
            GameObject tyres = Obj("Tyres", wheels);
            Painted(tyres, "TyreRubber");
            vehicle.AddComponent<TyreSizeChanger>().playerAttachmentSections = new[] { Section(tyres) };
            // Its parts, a section a kind as the parts shop sells them, which MyVehicleActiveParts shows as its file installs them.
            if (vehicle.GetComponent<MyVehicleActiveParts>() == null) vehicle.AddComponent<MyVehicleActiveParts>();
            Transform parts = Obj("Parts", root).transform;
            foreach (var kind in partKinds)
            {
                Transform section = Obj(kind.section, parts).transform;
                foreach (string part in kind.parts)
                {
                    MyTyres tyre = Obj(part.Replace(" ", ""), section, kind.script).GetComponent<MyTyres>();
                    if (tyre != null) tyre.thisTyreTexture = new Texture2D(2, 2) { name = part.Replace(" ", "") };
                }
            }

            // A truck's exterior sections hold categories, one attachment of a category on at a time; a trailer's hold the attachments.
            var ext = vehicle.AddComponent<MyExtTrailerAttachments>();
            Transform extAttachments = Obj("ExtAttachments", root).transform;
            if (!truck)
            {
                ext.allAttachmentSections = trailerExtAttachments.Select(s => Section(s.Value.Select(n => Part(extAttachments, n, false, s.Key + "Paint")).ToArray())).ToArray();
                return;
            }
            ext.allAttachmentSections = truckExtAttachments.Select(s => Section(s.Value.Select(c =>
            {
                GameObject category = Obj(c.Key, extAttachments);
                foreach (string n in c.Value) Part(category.transform, n, false, s.Key + "Paint");
                return category;
            }).ToArray())).ToArray();
            SceneWiring.Child<Light>(extAttachments.Find("RoofLights/Beaconlights"), "BeaconLight");
            Painted((root.Find("--> HeadLights") ?? Obj("--> HeadLights", root).transform).gameObject, "HeadLightGlass");
            Transform interior = Obj("Interior", root).transform;
            foreach (var section in truckIntAttachments)
            {
                GameObject holder = Obj(section.Key, interior);
                Painted(holder, section.Key + "Paint", section.Key + "WoodPaint").sharedMaterials[1].color = new Color(0.5f, 0.3f, 0.1f);
                for (int i = 0; i < section.Value.Length; i++)
                    Part(holder.transform, section.Value[i], i == 0, section.Key + "Paint").AddComponent<MyInstalledAttachment>().IndexOflDBAttachment = i;
            }
        }

        // Rims and rim bolts come in as many kinds, as a rim kind's bolts are its pair (MyVehicleActiveAttachments, MyXtraTrailers).
        static readonly string[] rimKinds = { "Steel", "Chrome", "Gold" }, boltKinds = { "Plain", "Spiked", "Chrome" }, tyreArtKinds = { "Plain", "Flame" };
        static readonly (string Key, (string Key, string[] Value)[] Value)[] truckExtAttachments =
        {
            ("Roof", new[] { ("RoofLights", new[] { "Light bar", "Beacon lights" }), ("SunVisors", new[] { "Sun visor" }) }),
            ("Front", new[] { ("Bullbars", new[] { "Steel bullbar", "Chrome bullbar" }) }),
        };
        static readonly (string Key, string[] Value)[] trailerExtAttachments = { ("Skirts", new[] { "Side skirts", "Aero skirts" }), ("Lights", new[] { "Marker lights", "LED strips" }) };
        static readonly (string Key, string[] Value)[] truckIntAttachments =
        {
            ("Dashboard", new[] { "Plain dashboard", "Wood dashboard", "Carbon dashboard" }), ("SteeringWheel", new[] { "Standard wheel", "Leather wheel", "Sport wheel" }),
        };

        /// <summary>The garage's parts shop and attachment menus for the vehicle on display: the parts menu opens the
        /// parts shop (sections, parts, buy, install, condition, repair) and its damage report; the attachments menu
        /// opens the rims, truck exterior, truck interior and trailer exterior menus, each with its buttons for the
        /// vehicles' attachments and their prices. Too little cash opens the reject popup.</summary>
        static void BuildPartsAndAttachments(SceneWiring wiring, GameObject canvas, GameObject[] menus)
        {
            foreach (GameObject vehicle in Host.AllObjects().Where(g => g.transform.parent == null && g.GetComponent<VehicleProfiles>() != null).ToList())
                AddAttachmentSlots(vehicle, vehicle.GetComponent<VehicleProfiles>().thisVehicleType == 1);
            GameObject reject = canvas.transform.Find("RejectPurchaseMenu").gameObject;
            Label(reject.transform, "Title", "Not enough cash");
            Button Entry(Transform parent, string label, GameObject opens)
            {
                Button button = ButtonWithLabel(parent, label.Replace(" ", "") + "Button", label);
                button.onClick.AddListener(() => opens.SetActive(true));
                return button;
            }
            // A menu's own object, moved into the garage menu whose entry button opens it; its exit button closes it.
            Transform Menu(string name, GameObject garageMenu, string entry, string exitParent = null)
            {
                Transform menu = canvas.transform.Find(name);
                menu.SetParent(garageMenu.transform, false);
                ButtonWithLabel(exitParent == null ? menu : SceneWiring.Child<Transform>(menu, exitParent), "Exit" + name, "Exit").onClick.AddListener(() => menu.gameObject.SetActive(false));
                wiring.Set(name + ".RejectPurchaseMenu", (c, f) => reject);
                Entry(garageMenu.transform, entry, menu.gameObject);
                return menu;
            }
            Button[] Buttons(Transform parent, params string[] labels) { return labels.Select(l => ButtonWithLabel(parent, l.Replace(" ", "") + "Button", l)).ToArray(); }
            // Attachment buttons carry the library mark and their price.
            Button Attachment(Transform parent, string label, int price)
            {
                Button button = ButtonWithLabel(parent, label.Replace(" ", "") + "Button", label);
                button.gameObject.AddComponent<MyAttachmentsLibraryButton>();
                button.gameObject.AddComponent<MyVehicleAttachment>().thisAttachmentPrice = price;
                return button;
            }
            GameObject Panel(Transform parent, string name, bool shown) { GameObject g = Obj(name, parent); g.SetActive(shown); return g; }
            int Price(int i) { return i * 1500; }

            // The parts shop: a section a kind of part, two parts a section, the first one the vehicle's own.
            Transform parts = Menu("MyPartsMenuManager", menus[3], "Parts Shop", "PartsSectionsMainMenu");
            Transform partsMain = parts.Find("PartsSectionsMainMenu");
            Button[] partSections = Buttons(partsMain, partKinds.Select(p => p.section).ToArray());
            GameObject partsMenusParent = Obj("AllPartsMenus", parts);
            GameObject[] partMenus = partKinds.Select(kind =>
            {
                GameObject menu = Panel(partsMenusParent.transform, kind.section + "Parts", false);
                for (int i = 0; i < kind.parts.Length; i++)
                {
                    Component part = ButtonWithLabel(menu.transform, kind.parts[i].Replace(" ", "") + "Button", kind.parts[i]).gameObject.AddComponent(SceneWiring.GameAssembly.GetType(kind.script));
                    part.GetType().GetField("Price").SetValue(part, 2000 + 4000 * i);
                    // km: a part shows its wear after a short drive here
                    part.GetType().GetField("TotalLifeSpan").SetValue(part, 20f);
                    if (part is MyTyres tyre) tyre.thisTyreTexture = new Texture2D(2, 2) { name = kind.parts[i].Replace(" ", "") };
                    if (part is MyHorn horn) horn.hornClip = (AudioClip)SceneWiring.Placeholder(typeof(AudioClip), null, kind.parts[i].Replace(" ", ""));
                }
                return menu;
            }).ToArray();
            Button[] partButtons = Buttons(partsMenusParent.transform, "Back to Parts", "Buy Part", "Install Part", "Test Horn");
            Text partPrice = Label(partsMenusParent.transform, "PartPriceText", "");
            GameObject condition = Panel(partsMenusParent.transform, "PartCondition", false);
            Image conditionBar = SceneWiring.Child<Image>(condition.transform, "PartConditionBar");
            Text conditionText = Label(condition.transform, "PartConditionText", "");
            Button repair = ButtonWithLabel(condition.transform, "RepairPartButton", "Repair");
            partsMenusParent.SetActive(false);
            GameObject repairMenu = Panel(canvas.transform, "RepairPartMenu", false);
            Label(repairMenu.transform, "Title", "Repair this part for");
            Text repairCost = Label(repairMenu.transform, "RepairCostText", ""), repairCash = Label(repairMenu.transform, "PlayerCashText", "");
            Button[] repairButtons = Buttons(repairMenu.transform, "Confirm Repair", "Cancel Repair").Prepend(repair).ToArray();
            wiring.Set("MyPartsMenuManager.allPartSectionMenuButts", (c, f) => partSections);
            wiring.Set("MyPartsMenuManager.allPartsMenusParentObj", (c, f) => partsMenusParent);
            wiring.Set("MyPartsMenuManager.allPartsMenus", (c, f) => partMenus);
            wiring.Set("MyPartsMenuManager.partsSectionsMainMenu", (c, f) => partsMain.gameObject);
            wiring.Set("MyPartsMenuManager.closeCurrSectionMenuButt", (c, f) => partButtons[0]);
            wiring.Set("MyPartsMenuManager.BuyInstallButton", (c, f) => new[] { partButtons[1], partButtons[2] });
            wiring.Set("MyPartsMenuManager.testHorButton", (c, f) => partButtons[3]);
            wiring.Set("MyPartsMenuManager.partPriceText", (c, f) => partPrice);
            wiring.Set("MyPartsMenuManager.PartConditionItemsObj", (c, f) => condition);
            wiring.Set("MyPartsMenuManager.PartConditionBar", (c, f) => conditionBar);
            wiring.Set("MyPartsMenuManager.PartConditionText", (c, f) => conditionText);
            wiring.Set("MyPartsMenuManager.repairPartMsgObj", (c, f) => repairMenu);
            wiring.Set("MyPartsMenuManager.repairPartMenuButts", (c, f) => repairButtons);
            wiring.Set("MyPartsMenuManager.RepairCostText", (c, f) => repairCost);
            wiring.Set("MyPartsMenuManager.PlayerCashText", (c, f) => repairCash);
            // The damage report, opened from the parts shop: a bar and a text a section.
            Transform report = canvas.transform.Find("VehicleDamageReport");
            Label(report, "Title", "Damage Report");
            Image[] reportBars = partKinds.Select(p => SceneWiring.Child<Image>(report, p.section + "ConditionBar")).ToArray();
            Text[] reportTexts = partKinds.Select(p => Label(SceneWiring.Child<Transform>(report, p.section + "Condition"), "Text", "")).ToArray();
            Button closeReport = ButtonWithLabel(report, "CloseDamageReportButton", "Close Report");
            Entry(partsMain, "Damage Report", report.gameObject);
            wiring.Set("VehicleDamageReport.PartConditionBar", (c, f) => reportBars);
            wiring.Set("VehicleDamageReport.PartConditionText", (c, f) => reportTexts);
            wiring.Set("VehicleDamageReport.CloseMenuButton", (c, f) => closeReport);

            // The attachment libraries' container: the asset requests (the fourth a steering wheel's with its materials), and
            // three libraries with their currency, the third holding the interior attachments and their prices.
            menus[5].AddComponent<MyVehiclesAttachsMenusManager>();
            GameObject libraries = Obj("AttachmentsLibraries", null, "MRAssetRequest");
            GameObject[] assets = Enumerable.Range(0, 4).Select(i => Obj("AttachsAsset" + i, libraries.transform)).ToArray();
            assets[3].AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "FireExWheelPaint" } };
            GameObject[] allLibraries = Enumerable.Range(0, 3).Select(l => Obj("Library" + l, libraries.transform, "MyTruckAttachmentsLibrary", "MyCurrencyData")).ToArray();
            allLibraries[2].GetComponent<MyTruckAttachmentsLibrary>().allIntAtatchsInLibrary = truckIntAttachments.Select(s => new MyTruckAttachmentsLibrary.IntAttachmentSection
            {
                intAttachmentSelection = s.Value.Select((n, i) => { var a = Obj(n.Replace(" ", ""), allLibraries[2].transform).AddComponent<MyVehicleAttachment>(); a.thisAttachmentPrice = Price(i); return a; }).ToArray(),
            }).ToArray();
            wiring.Set("MyVehiclesAttachsMenusManager.Activenv_container", (c, f) => libraries);
            wiring.Set("MRAssetRequest.Attachs_var", (c, f) => assets);
            wiring.Set("CustomizationSceneManager.truckInsuranceSchemes", (c, f) => Enumerable.Range(0, 4).Select(i => new CustomizationSceneManager.TruckInsuranceScheme
            {
                sectionInnOutMat = new[] { Color.black, new Color(0.5f, 0.3f, 0.1f), Color.red }.Select(col => new Material((Shader)null) { color = col }).ToArray(),
            }).ToArray());

            // The rims menu: rims, rim bolts and tyre arts, the first of each free; their colour buttons.
            Transform rimsMenu = Menu("MyRimsAttachsMenuManager", menus[5], "Wheels");
            Button[] rimTabs = Buttons(rimsMenu, "Rims", "Rim Bolts", "Tyre Arts");
            GameObject[] rimLists = new[] { rimKinds.Select(n => n + " Rims"), boltKinds.Select(n => n + " Bolts"), tyreArtKinds.Select(n => n + " Tyre Art") }.Select((kinds, i) =>
            {
                GameObject list = Panel(rimsMenu, rimTabs[i].name.Replace("Button", "List"), false);
                kinds.Select((n, k) => Attachment(list.transform, n, Price(k))).ToArray();
                return list;
            }).ToArray();
            GameObject rimColours = Panel(rimsMenu, "RimColourButtons", false);
            Button[] rimColourButtons = Buttons(rimColours.transform, "Rim Colour", "Bolt Colour", "Tyre Art Colour");
            wiring.Set("MyRimsAttachsMenuManager.allRimSubMenusButts", (c, f) => rimTabs);
            wiring.Set("MyRimsAttachsMenuManager.allRimSubMenus", (c, f) => rimLists);
            wiring.Set("MyRimsAttachsMenuManager.rimsMatChangeButtsObj", (c, f) => rimColours);
            wiring.Set("MyRimsAttachsMenuManager.rimsMatChangeButts", (c, f) => rimColourButtons);
            wiring.Set("MyRimsAttachsMenuManager.BuyInstallButton", (c, f) => Buttons(rimsMenu, "Buy Rims", "Install Rims"));
            wiring.Set("MyRimsAttachsMenuManager.AttachmentPriceText", (c, f) => Label(rimsMenu, "RimsPriceText", ""));

            // The truck's exterior: a section menu a section, its buttons grouped by category; body, chassis and flag buttons.
            Transform extMenu = Menu("MyTrucksExtAttachsMenu", menus[5], "Exterior", "ExtUniversalButtons");
            GameObject extMain = Obj("ExtMainMenu", extMenu);
            Button[] extSections = Buttons(extMain.transform, truckExtAttachments.Select(s => s.Key + " Attachments").ToArray());
            GameObject[] extSectionMenus = truckExtAttachments.Select(s =>
            {
                GameObject menu = Panel(extMenu, s.Key + "AttachmentsMenu", false);
                foreach (var category in s.Value)
                {
                    Transform buttons = Obj(category.Key, menu.transform).transform;
                    category.Value.Select((n, i) => Attachment(buttons, UpperFirst(n), Price(i + 1))).ToArray();
                }
                return menu;
            }).ToArray();
            GameObject extColours = Panel(extMenu, "ExtAttachmentColourButtons", false);
            wiring.Set("MyTrucksExtAttachsMenu.allExtAttachsMainMenu", (c, f) => extMain);
            wiring.Set("MyTrucksExtAttachsMenu.universalButtsObj", (c, f) => extMenu.Find("ExtUniversalButtons").gameObject);
            wiring.Set("MyTrucksExtAttachsMenu.allExtAttachSectionsMenusButts", (c, f) => extSections);
            wiring.Set("MyTrucksExtAttachsMenu.allExtAttachSectionsMenus", (c, f) => extSectionMenus);
            wiring.Set("MyTrucksExtAttachsMenu.closeCurrSectionMenuButt", (c, f) => ButtonWithLabel(extMenu, "CloseExtSectionButton", "Back to Sections"));
            wiring.Set("MyTrucksExtAttachsMenu.bodyChasisMatsColAndSkinMenuButts", (c, f) => Buttons(extMain.transform, "Body Colour", "Chassis Colour"));
            wiring.Set("MyTrucksExtAttachsMenu.loadFlagsTexButton", (c, f) => ButtonWithLabel(extMain.transform, "LoadFlagsButton", "Load Flags"));
            wiring.Set("MyTrucksExtAttachsMenu.additionalAttachsMatsChangeSelectionButtsObj", (c, f) => extColours);
            wiring.Set("MyTrucksExtAttachsMenu.additionalAttachMatsChangeSelectionButts", (c, f) => Buttons(extColours.transform, "Attachment Colour"));
            wiring.Set("MyTrucksExtAttachsMenu.BuyInstallButton", (c, f) => Buttons(extMenu, "Buy Attachments", "Install Attachments"));
            wiring.Set("MyTrucksExtAttachsMenu.allExtAttachsTotalPriceText", (c, f) => Label(extMenu, "ExtTotalPriceText", "0"));

            // The truck's interior: the dashboard and steering wheel sections, open in the scene until their buttons are
            // counted; the steering wheel's material buttons in its section.
            Transform intMenu = Menu("MyTrucksIntAttachsMenu", menus[5], "Interior", "IntUniversalButtons");
            GameObject intMain = Obj("IntMainMenu", intMenu);
            Button[] intSections = Buttons(intMain.transform, "Dashboard", "Steering Wheel");
            GameObject[] intSectionMenus = truckIntAttachments.Select(s =>
            {
                GameObject menu = Obj(s.Key + "AttachmentsMenu", intMenu);
                s.Value.Select(n => Attachment(menu.transform, UpperFirst(n), 0)).ToArray();
                return menu;
            }).ToArray();
            GameObject wheelMats = Obj("SteerWheelMaterials", intSectionMenus[1].transform);
            Button[] wheelMatButtons = Buttons(wheelMats.transform, "Black Wheel", "Wood Wheel", "Red Wheel");
            for (int i = 0; i < wheelMatButtons.Length; i++) wheelMatButtons[i].gameObject.AddComponent<MyMatChangeButton>().matIndex = i;
            wiring.Set("MyTrucksIntAttachsMenu.allIntAttachsMainMenu", (c, f) => intMain);
            wiring.Set("MyTrucksIntAttachsMenu.universalButtsObj", (c, f) => intMenu.Find("IntUniversalButtons").gameObject);
            wiring.Set("MyTrucksIntAttachsMenu.allIntAttachSectionsMenusButts", (c, f) => intSections);
            wiring.Set("MyTrucksIntAttachsMenu.allIntAttachSectionsMenus", (c, f) => intSectionMenus);
            wiring.Set("MyTrucksIntAttachsMenu.closeCurrSectionMenuButt", (c, f) => ButtonWithLabel(intMenu, "CloseIntSectionButton", "Back to Interior"));
            wiring.Set("MyTrucksIntAttachsMenu.steerWheelMatChangeButtsObj", (c, f) => wheelMats);
            wiring.Set("MyTrucksIntAttachsMenu.steerWheelMatChangeButts", (c, f) => wheelMatButtons);
            wiring.Set("MyTrucksIntAttachsMenu.BuyInstallButton", (c, f) => Buttons(intMenu, "Buy Interior", "Install Interior"));
            wiring.Set("MyTrucksIntAttachsMenu.AttachmentPriceText", (c, f) => Label(intMenu, "IntPriceText", ""));

            // The trailer's exterior: a section menu a section; the body and chassis colour buttons.
            Transform trailerMenu = Menu("MyTrailersExtAttachsMenu", menus[5], "Trailer Exterior", "TrailerUniversalButtons");
            GameObject trailerMain = Obj("TrailerExtMainMenu", trailerMenu);
            Button[] trailerSections = Buttons(trailerMain.transform, trailerExtAttachments.Select(s => s.Key + " Section").ToArray());
            GameObject[] trailerSectionMenus = trailerExtAttachments.Select(s =>
            {
                GameObject menu = Panel(trailerMenu, s.Key + "AttachmentsMenu", false);
                s.Value.Select((n, i) => Attachment(menu.transform, UpperFirst(n), Price(i + 1))).ToArray();
                return menu;
            }).ToArray();
            wiring.Set("MyTrailersExtAttachsMenu.allExtAttachsMainMenu", (c, f) => trailerMain);
            wiring.Set("MyTrailersExtAttachsMenu.universalButtsObj", (c, f) => trailerMenu.Find("TrailerUniversalButtons").gameObject);
            wiring.Set("MyTrailersExtAttachsMenu.allExtAttachSectionsMenusButts", (c, f) => trailerSections);
            wiring.Set("MyTrailersExtAttachsMenu.allExtAttachSectionsMenus", (c, f) => trailerSectionMenus);
            wiring.Set("MyTrailersExtAttachsMenu.closeCurrSectionMenuButt", (c, f) => ButtonWithLabel(trailerMenu, "CloseTrailerSectionButton", "Back to Trailer"));
            wiring.Set("MyTrailersExtAttachsMenu.bodyChasisColAndSkinMenuButts", (c, f) => Buttons(trailerMain.transform, "Trailer Body Colour", "Trailer Chassis Colour"));
            wiring.Set("MyTrailersExtAttachsMenu.BuyInstallButton", (c, f) => Buttons(trailerMenu, "Buy Trailer Attachment", "Install Trailer Attachment"));
            wiring.Set("MyTrailersExtAttachsMenu.allExtAttachsTotalPriceText", (c, f) => Label(trailerMenu, "TrailerTotalPriceText", "0"));
            // No vehicle is on display until the garage shows one.
            wiring.Set("CustomizationSceneManager.currOnDisplayVehicle", (c, f) => null);
            wiring.Set("MyVehiclesAttachsMenusManager.allAttachsMenusButts", (c, f) => menus[5].transform.Cast<Transform>().Select(t => t.GetComponent<Button>()).Where(b => b != null).ToArray());
        }

        static string UpperFirst(string s) { return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s); }

        static readonly (string section, string script, string[] parts)[] partKinds =
        {
            ("Engine", "MyEngine", new[] { "Stock Engine", "V8 Engine" }), ("Gearbox", "MyGearBox", new[] { "Stock Gearbox", "Race Gearbox" }),
            ("Turbo", "MyTurboSystem", new[] { "Stock Turbo", "Twin Turbo" }), ("Battery", "MyBattery", new[] { "Stock Battery", "Heavy Battery" }),
            ("Brakes", "MyBrakes", new[] { "Stock Brakes", "Disc Brakes" }), ("Tyres", "MyTyres", new[] { "Road Tyres", "Offroad Tyres" }),
            ("Horn", "MyHorn", new[] { "Stock Horn", "Air Horn" }),
        };

        /// <summary>The two garages' delivery bays, two for trucks and two for trailers each, which a new player's
        /// record lists; each bay records what stands in it. Both garages are in the garage scene.</summary>
        static void BuildGarageBays(SceneWiring wiring)
        {
            var bayTypes = new[] { MyGameManager.VehicleType.Truck, MyGameManager.VehicleType.Truck, MyGameManager.VehicleType.Trailer, MyGameManager.VehicleType.Trailer };
            Transform[] holders = new Transform[2];
            for (int g = 0; g < holders.Length; g++)
            {
                holders[g] = Obj("Garage" + g + "DelBays", null).transform;
                for (int b = 0; b < bayTypes.Length; b++)
                {
                    GameObject bay = Obj("Garage" + g + "Bay" + b, holders[g], "BoxCollider", "DelBayType", "DeliveryBayCheck");
                    bay.GetComponent<DelBayType>().bayUsedFor = bayTypes[b];
                    bay.GetComponent<DeliveryBayCheck>().thisBayGarageindex = g;
                }
            }
            wiring.Set("MyGameManager.allGaragesDelBayPointsHolders", (c, f) => holders);
            wiring.Set("MyGameManager.allGaragesDriverDefPosRotPoints", (c, f) => holders);
            wiring.Set("MyGameManager.allGaragesSceneIndexes", (c, f) => new[] { GarageScene, GarageScene });
        }

        // The game's vehicles, as few as the jobs need, the same in both scenes: global index, save name (its file's, as
        // CustomizationSceneManager.SortOutTagsArrays names them), name, price (0: not sold in the garage), type (1 truck,
        // 2 semi trailer) and truck or trailer type (MyGameManager.TruckType or TrailerType).
        static readonly (int index, string saveName, string name, int price, int type, int kind)[] gameVehicles =
        {
            (0, "tT380", "Volvo VNL 300", 40000, 1, 0), (1, "tT401", "Volvo VNL 640", 60000, 1, 0), (2, "tT422", "Volvo VNL 860", 90000, 1, 0),
            (3, "tT459", "Box Truck", 35000, 1, (int)MyGameManager.TruckType.BoxTruck),
            (22, "sT200", "Brenar Dump 28", 15000, 2, (int)MyGameManager.TrailerType.FlatbedTrailerUnique),
            (23, "sT202", "Brenar Dump 34", 20000, 2, (int)MyGameManager.TrailerType.BoxTrailerSingle),
            (24, "sT201", "Brenar Dump Double", 25000, 2, (int)MyGameManager.TrailerType.TipperTrailerDouble),
        };

        /// <summary>A vehicle's profile as the game's table gives it, by global index.</summary>
        static VehicleProfiles GameVehicle(VehicleProfiles profile, int index)
        {
            var v = gameVehicles.First(g => g.index == index);
            profile.SaveLoadName = v.saveName;
            profile.ThisVehicleOrigArrayIndex = v.type == 1 ? v.index : v.index - MyGameManager.trucksTotalLenght;
            profile.VehiclePriceAsNew = v.price;
            profile.thisVehicleType = v.type;
            profile.vehicleType = v.type == 1 ? MyGameManager.VehicleType.Truck : MyGameManager.VehicleType.Trailer;
            if (v.type == 1) profile.truckType = (MyGameManager.TruckType)v.kind; else profile.trailerType = (MyGameManager.TrailerType)v.kind;
            return profile;
        }

        /// <summary>The game's vehicles' names by global index.</summary>
        static string[] GameVehicleNames()
        {
            string[] names = new string[MyGameManager.vehiclesTotalLenght];
            foreach (var v in gameVehicles) names[v.index] = v.name;
            return names;
        }

        /// <summary>The garage's showroom: the vehicle prefabs that Addressables hand out, the orbit camera and its
        /// target, the profile panel, the owned vehicles list, the buy vehicles menu with its confirm, the sell menu.</summary>
        static void BuildGarageShowroom(SceneWiring wiring, GameObject canvas, GameObject mainMenu, GameObject[] menus)
        {
            // A prefab is out of the scene: inactive and unseen. Its children 2 and 3 are the job-select and for-sale signs.
            var prefabs = gameVehicles.Where(v => v.price > 0).Select(v =>
            {
                GameObject prefab = Obj(v.saveName, null, "VehicleProfiles", "JobVehiclesExtraSettings");
                prefab.hideFlags = HideFlags.HideInHierarchy;
                var profile = GameVehicle(prefab.GetComponent<VehicleProfiles>(), v.index);
                Obj("Body", prefab.transform);
                Label(prefab.transform, "NamePlate", v.name);
                Label(prefab.transform, "SelectSign", "Select for the job").gameObject.SetActive(false);
                Label(prefab.transform, "ForSaleSign", "For sale: $" + v.price).gameObject.SetActive(false);
                // A rigid truck's cab holds the coupling module its profile looks for, as the level's box truck does.
                if (v.type == 1 && v.kind != (int)MyGameManager.TruckType.SemiTruck) Obj("Semi_Truck_Cabin_Only", prefab.transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule");
                prefab.SetActive(false);
                return profile;
            }).ToArray();
            VehicleProfiles[] trucks = prefabs.Where(p => p.thisVehicleType == 1).ToArray(), trailers = prefabs.Where(p => p.thisVehicleType != 1).ToArray();
            string[] saleNames = GameVehicleNames();
            wiring.Set("MyGameManager.allTrucksPrefabsRefs", (c, f) => trucks.Select(p => new UnityEngine.AddressableAssets.AssetReference(p.gameObject)).ToArray());
            wiring.Set("MyGameManager.allTrucksVProfScripts", (c, f) => trucks);
            wiring.Set("MyGameManager.allTrailersPrefabsRefs", (c, f) => trailers.Select(p => new UnityEngine.AddressableAssets.AssetReference(p.gameObject)).ToArray());
            wiring.Set("MyGameManager.allTrailersVProfScripts", (c, f) => trailers);
            wiring.Set("MyGameManager.allVehicleNamesSaleInfo", (c, f) => saleNames);
            wiring.Set("MyGameManager.allVehiclesCamDistances", (c, f) => new[] { 8f, 10f, 12f, 14f, 9f });

            // The camera orbits the marker where the vehicles stand; the pointer is over no button unless the host says so.
            Obj("EventSystem", null, "UnityEngine.EventSystems.EventSystem");
            Transform marker = Obj("VehicleMarker", null).transform;
            UnityEngine.Object.FindObjectOfType<MyGarageSceneCamera>().transform.position = new Vector3(0f, 4f, -10f);
            wiring.Set("MyGarageSceneCamera.targetTransform", (c, f) => marker);
            wiring.Set("MyGarageSceneCamera.targetPositionOffset", (c, f) => new Vector3(0f, 1.5f, 0f));
            wiring.Set("MyGarageSceneCamera.rotationSmoothing", (c, f) => 0.05f);
            wiring.Set("MyGarageSceneCamera.verticalMinAngle", (c, f) => 0f);
            wiring.Set("MyGarageSceneCamera.verticalMaxAngle", (c, f) => 60f);
            wiring.Set("MyGarageSceneCamera.initXRotation", (c, f) => 15f);
            // The view buttons, as the scene's OnClick lists hold them: the cabin, and the outside orbit at its distance.
            var sceneCam = UnityEngine.Object.FindObjectOfType<MyGarageSceneCamera>();
            ButtonWithLabel(mainMenu.transform, "CabinViewButton", "Cabin View").onClick.AddListener(sceneCam.MakeThisCabinCamera);
            ButtonWithLabel(mainMenu.transform, "OutsideViewButton", "Outside View").onClick.AddListener(() => sceneCam.MakeThisOutSideCamera(10f));

            // The profile panel on the main menu: photo, name, XP level and its progress, the profile, cloud and rate buttons.
            Transform profile = Obj("ProfilePanel", mainMenu.transform).transform;
            RawImage photo = SceneWiring.Child<RawImage>(profile, "ProfilePhoto");
            wiring.Set("CustomizationSceneManager.profilePhotoImageObj", (c, f) => photo);
            foreach (string text in new[] { "PlayerNameText", "CurrXPLevelText", "TargetXPLevelEndPointText", "CurrProgressInTargetXPLevelText" })
            {
                Text shown = Label(profile, text, "");
                wiring.Set("CustomizationSceneManager." + text, (c, f) => shown);
            }
            Image xpBar = SceneWiring.Child<Image>(profile, "PlayerXPBar");
            wiring.Set("CustomizationSceneManager.PlayerXPBar", (c, f) => xpBar);
            Button profileButton = ButtonWithLabel(profile, "OpenPlayerProfileButton", "Profile"), cloudButton = ButtonWithLabel(profile, "OpenCloudSaveButton", "Cloud Save"),
                rateButton = ButtonWithLabel(profile, "RateTheAppButton", "Rate the App");
            wiring.Set("CustomizationSceneManager.openPlayerProfMenuButton", (c, f) => profileButton);
            wiring.Set("CustomizationSceneManager.openCloudSaveLoadMenuButton", (c, f) => cloudButton);
            wiring.Set("CustomizationSceneManager.rateTheAppButton", (c, f) => rateButton);

            // Menu 0 lists the owned vehicles, one button each (its content: icon, name, deal, saved-job and link icons), and sells the one shown.
            Transform ownedList = Obj("OwnedVehiclesList", menus[0].transform).transform;
            Button[] ownedButtons = Enumerable.Range(0, 4).Select(i =>
            {
                Button button = SceneWiring.Child<Button>(ownedList, "OwnedVehicle" + i);
                button.gameObject.AddComponent<MyOwnedVehicleButton>();
                Transform content = Obj("Content", button.transform).transform;
                foreach (string child in new[] { "Icon", "Name", "DealIcon", "SavedJobIcon", "LinkIcon" })
                    if (child == "Name") Label(content, child, ""); else Obj(child, content).SetActive(false);
                button.gameObject.SetActive(false);
                return button;
            }).ToArray();
            wiring.Set("CustomizationSceneManager.ownedVehiclesListButtons", (c, f) => ownedButtons);
            wiring.Set("MyOwnedVehicleButton.buttonContent", (c, f) => c.transform.Find("Content").gameObject);

            // Menu 1, the buy vehicles menu (the menu is its own main menu): sections, truck types, brand carousels,
            // exit; the showroom's previous and next, and the buy button.
            Transform buyMenu = menus[1].transform;
            Transform tabs = Obj("Sections", buyMenu).transform;
            Button[] tabButtons = new[] { "Truck Types", "Used Trucks", "Semi Brands", "Trailers" }.Select(n => ButtonWithLabel(tabs, n.Replace(" ", "") + "Tab", n)).ToArray();
            GameObject universal = Obj("UniversalButtons", buyMenu);
            Button exitBuyMenu = ButtonWithLabel(universal.transform, "ExitBuyVehiclesButton", "Exit");
            GameObject truckTypes = Obj("TruckTypes", buyMenu);
            Button[] truckTypeButtons = { ButtonWithLabel(truckTypes.transform, "SemiTrucksButton", "Semi Trucks"), ButtonWithLabel(truckTypes.transform, "RigidTrucksButton", "Rigid Trucks") };
            GameObject semiBrands = Obj("SemiBrands", buyMenu), trailerBrands = Obj("TrailerBrands", buyMenu);
            Button[] semiBrandButtons = new[] { "Volvo", "Peterbilt", "Mack" }.Select(n => ButtonWithLabel(semiBrands.transform, n + "Button", n)).ToArray();
            Button[] trailerBrandButtons = new[] { "Brenar", "Fruehauf" }.Select(n => ButtonWithLabel(trailerBrands.transform, n + "Button", n)).ToArray();
            var buyMenuScript = buyMenu.GetComponent<MyBuyVehiclesMenu>();
            ButtonWithLabel(semiBrands.transform, "PreviousBrandButton", "Previous Brand").onClick.AddListener(() => buyMenuScript.SupplyNewSemiTruckModelVariantsList(-1));
            ButtonWithLabel(semiBrands.transform, "NextBrandButton", "Next Brand").onClick.AddListener(() => buyMenuScript.SupplyNewSemiTruckModelVariantsList(1));
            ButtonWithLabel(trailerBrands.transform, "PreviousTrailersButton", "Previous Trailers").onClick.AddListener(() => buyMenuScript.SupplyNewTrailerModelVariantsList(-1));
            ButtonWithLabel(trailerBrands.transform, "NextTrailersButton", "Next Trailers").onClick.AddListener(() => buyMenuScript.SupplyNewTrailerModelVariantsList(1));
            foreach (GameObject panel in new[] { truckTypes, semiBrands, trailerBrands }) panel.SetActive(false);
            wiring.Set("MyBuyVehiclesMenu.buyVehiclesMainMenu", (c, f) => buyMenu.gameObject);
            wiring.Set("MyBuyVehiclesMenu.allBuyVehiclesMenuButts", (c, f) => tabButtons);
            wiring.Set("MyBuyVehiclesMenu.closeCurrSectionMenuButt", (c, f) => exitBuyMenu);
            wiring.Set("MyBuyVehiclesMenu.universalButtsObj", (c, f) => universal);
            wiring.Set("MyBuyVehiclesMenu.trucksTypeButtsObj", (c, f) => truckTypes);
            wiring.Set("MyBuyVehiclesMenu.trucksTypeButts", (c, f) => truckTypeButtons);
            wiring.Set("MyBuyVehiclesMenu.semiTrucksModelVariantButtsObj", (c, f) => semiBrands);
            wiring.Set("MyBuyVehiclesMenu.semiTrucksModelVariantButts", (c, f) => semiBrandButtons);
            wiring.Set("MyBuyVehiclesMenu.trailersModelVariantButtsObj", (c, f) => trailerBrands);
            wiring.Set("MyBuyVehiclesMenu.trailersModelVariantButts", (c, f) => trailerBrandButtons);
            GameObject showroomButtons = Obj("ShowroomButtons", buyMenu);
            Button[] previousNext = { ButtonWithLabel(showroomButtons.transform, "PreviousVehicleButton", "Previous"), ButtonWithLabel(showroomButtons.transform, "NextVehicleButton", "Next") };
            Button buyButton = ButtonWithLabel(buyMenu, "BuyVehicleButton", "Buy");
            wiring.Set("CustomizationSceneManager.nextPrvVehicleButtonsObj", (c, f) => showroomButtons);
            wiring.Set("CustomizationSceneManager.nextPrvVehicleListButts", (c, f) => previousNext);

            // The purchase's confirm: the garage choice, each with its outline, and the confirm button.
            GameObject buyConfirm = Obj("BuyVehicleConfirmMenu", canvas.transform);
            Label(buyConfirm.transform, "Title", "Buy this vehicle? Choose its garage.");
            Button[] garageButtons = { ButtonWithLabel(buyConfirm.transform, "Garage1Button", "Garage 1"), ButtonWithLabel(buyConfirm.transform, "Garage2Button", "Garage 2") };
            GameObject[] garageOutlines = garageButtons.Select(b => { GameObject o = Obj("Outline", b.transform); o.SetActive(false); return o; }).ToArray();
            Button confirmPurchase = ButtonWithLabel(buyConfirm.transform, "ConfirmPurchaseButton", "Confirm");
            buyConfirm.SetActive(false);
            wiring.Set("CustomizationSceneManager.buyVehicleConfirmMenuObj", (c, f) => buyConfirm);
            wiring.Set("CustomizationSceneManager.buyVehicleConfirmMenuSelectGarageButts", (c, f) => garageButtons);
            wiring.Set("CustomizationSceneManager.buyVehicleConfirmMenuSelectGarageButtsOutlines", (c, f) => garageOutlines);
            wiring.Set("CustomizationSceneManager.buyVehicleConfirmMenuSelectGarageButtsTexts", (c, f) => garageButtons.Select(b => b.GetComponentInChildren<Text>(true)).ToArray());
            wiring.Set("CustomizationSceneManager.buyVehicleMenuButts", (c, f) => new[] { buyButton, confirmPurchase });
            // Each garage's place on the canvas, shown while it has room for the vehicle; the confirm menu is placed by
            // them on the canvas.
            GameObject[] garageRooms = Enumerable.Range(1, garageButtons.Length).Select(n => Label(buyConfirm.transform, "Garage" + n + "RoomText", "Garage " + n + " has room").gameObject).ToArray();
            for (int i = 0; i < garageRooms.Length; i++) garageRooms[i].AddComponent<RectTransform>().localPosition = new Vector3(400f * i - 200f, 0f, 0f);
            canvas.AddComponent<RectTransform>();   // the canvas's own, which the confirm menu's placing moves
            wiring.Set("MyGameManager.allCarGaragesOnCanvasHolder", (c, f) => garageRooms);
            // No garage with an empty bay of the vehicle's type: the purchase is refused with this popup (0 closes it).
            GameObject notEnoughGarage = Obj("NotEnoughGarageSpaceMenu", canvas.transform);
            Label(notEnoughGarage.transform, "Text", "Not enough garage space: no empty bay for this vehicle there.");
            Button[] notEnoughGarageButtons = { ButtonWithLabel(notEnoughGarage.transform, "CloseNotEnoughGarageButton", "OK") };
            notEnoughGarage.SetActive(false);
            wiring.Set("CustomizationSceneManager.notEnoughGarageSpaceMenuButts", (c, f) => notEnoughGarageButtons);

            // The sale: the sell button on menu 0, the price menu (0YesSell, 1ConfirmSell, 2YesCustomSell, 3ConfirmCustomSell,
            // 4NoSell, 5NevermindCustomSell); the price texts of vehicleInfoAndPriceTexts (1, 5 and 9) are on it, the others hidden.
            Button sellButton = ButtonWithLabel(menus[0].transform, "SellVehicleButton", "Sell");
            GameObject sellMenu = Obj("SellVehicleMenu", canvas.transform);
            Text[] sellPriceTexts = Enumerable.Range(0, 4).Select(i => Label(sellMenu.transform, "BonusText" + i, "")).ToArray();
            Button[] sellButtons = new[] { ("ConfirmSellButton", "Confirm Sale"), ("AdSellButton", "Watch an Ad for More"), ("ConfirmAdSellButton", "Confirm Ad Sale"), ("NoSellButton", "No"), ("NevermindAdSellButton", "Nevermind") }
                .Select(b => ButtonWithLabel(sellMenu.transform, b.Item1, b.Item2)).Prepend(sellButton).ToArray();
            GameObject infoTexts = Obj("VehicleInfoTexts", canvas.transform);
            infoTexts.SetActive(false);
            var sellTexts = new System.Collections.Generic.Dictionary<int, string> { { 1, "SellPriceText" }, { 5, "PriceBeforeDirtText" }, { 9, "SaleInfoText" } };
            Text[] infoAndPrice = Enumerable.Range(0, 14).Select(i => Label(sellTexts.ContainsKey(i) ? sellMenu.transform : infoTexts.transform, sellTexts.TryGetValue(i, out string n) ? n : "InfoText" + i, "")).ToArray();
            sellMenu.SetActive(false);
            wiring.Set("CustomizationSceneManager.sellVehicleMenuButts", (c, f) => sellButtons);
            wiring.Set("CustomizationSceneManager.sellVehicleMenusObjs", (c, f) => new[] { sellMenu });
            wiring.Set("CustomizationSceneManager.sellVehicleMenuPriceTexts", (c, f) => sellPriceTexts);
            wiring.Set("CustomizationSceneManager.vehicleInfoAndPriceTexts", (c, f) => infoAndPrice);

            // Every menu shows its title; the assets shop holds its list, as the level scene's does.
            foreach (GameObject menu in menus) Label(menu.transform, "Title", System.Text.RegularExpressions.Regex.Replace(menu.name, "(?<=[a-z])(?=[A-Z])", " "));
            Obj("AssettsListMenu", menus[7].transform, "AssettsListMenu");

            // The back key closes the popups first (the purchase's, the sale's, the profile and cloud menus), then the open menu.
            GameObject[] popups = { notEnoughGarage, buyConfirm, sellMenu, canvas.transform.Find("EditPlayerProfileMenu").gameObject, canvas.transform.Find("CloudSaveLoadMenu").gameObject };
            wiring.Set("CustomizationSceneManager.allMiniMenusToClose", (c, f) => popups.Concat(menus).ToArray());
        }

        // The garage's vehicles' top speeds, which the report shows.
        static readonly System.Collections.Generic.Dictionary<string, float> garageTopSpeeds = new System.Collections.Generic.Dictionary<string, float>
        {
            { "tT380", 110f }, { "tT401", 120.4f }, { "tT422", 129.6f }, { "sT200", 90f }, { "sT202", 90f }, { "sT201", 85f },
        };

        /// <summary>The garage's choice of the truck for the owned-vehicle jobs with its job-in-progress message, the
        /// vehicle report, the cleaning, the paint shop's purchase, free mode's garage choice, and the popup that
        /// rejects a customization (opened from the paint menu). Each popup is closed until opened.</summary>
        static void BuildGarageJobTruckAndShops(SceneWiring wiring, GameObject canvas, GameObject mainMenu, GameObject[] menus)
        {
            GameObject Popup(string name, Transform parent, string text)
            {
                GameObject popup = parent.Find(name) != null ? parent.Find(name).gameObject : Obj(name, parent);
                Label(popup.transform, "Text", text);
                popup.SetActive(false);
                return popup;
            }
            // A button whose OnClick, as the scene holds it, shows or hides an object.
            Button Shows(Transform parent, string name, string label, GameObject shown, bool status)
            {
                Button button = ButtonWithLabel(parent, name, label);
                button.onClick.AddListener(() => shown.SetActive(status));
                return button;
            }

            // A vehicle knows the truck its jobs are taken with (a truck itself), its dirt and its top speed.
            foreach (VehicleProfiles profile in UnityEngine.Object.FindObjectsOfType<VehicleProfiles>(true).Where(p => garageTopSpeeds.ContainsKey(p.name)))
            {
                profile.gameObject.AddComponent<OneVehicleSelectionOptions>().reqTruckTypeForLinkedTrailersIndex = profile.thisVehicleType == 1 ? gameVehicles.First(v => v.saveName == profile.name).index : -1;
                profile.gameObject.AddComponent<MyVehicleDirtManager>();
                profile.vehicleTopSpeed = garageTopSpeeds[profile.name];
            }

            // The owned vehicles menu chooses the truck for the owned-vehicle jobs; a job in progress with another truck
            // asks first (0 close, 1 keep the job, 2 cancel it).
            Button selectTruck = ButtonWithLabel(menus[0].transform, "SelectTruckForJobButton", "Select Truck for Job");
            GameObject activeJobMsg = Popup("ActiveJobVehicleMsg", canvas.transform, "A job is in progress with another truck. Cancel it to choose this one?");
            Button[] activeJobButtons = { ButtonWithLabel(activeJobMsg.transform, "CloseActiveJobMsgButton", "Close"), ButtonWithLabel(activeJobMsg.transform, "KeepTheJobButton", "Keep the Job"),
                ButtonWithLabel(activeJobMsg.transform, "CancelTheJobButton", "Cancel the Job") };
            Obj("JobBlocks", null, "MyAllBlocksObjsSetUp");
            wiring.Set("CustomizationSceneManager.selectReqdTruckForOwnedVehiclesJobButton", (c, f) => selectTruck);
            wiring.Set("CustomizationSceneManager.activeJobVehicleMsg", (c, f) => activeJobMsg);
            wiring.Set("CustomizationSceneManager.activeJobVehicleMsgButts", (c, f) => activeJobButtons);

            // The report menu (menu 8): buy for 3000, or an ad; too little cash shows its message. The camera shows the top speed.
            Transform reportMenu = menus[8].transform;
            Label(reportMenu, "ReportPriceText", "A report on the vehicle shown: $3000");
            Button[] reportButtons = { ButtonWithLabel(reportMenu, "BuyReportButton", "Buy Report"), ButtonWithLabel(reportMenu, "ReportAdButton", "Watch an Ad for the Report"),
                ButtonWithLabel(reportMenu, "CloseReportButton", "Close") };
            GameObject reportCashMsg = Popup("NotEnoughCashForReportMsg", canvas.transform, "Not enough cash for the report.");
            Shows(reportCashMsg.transform, "CloseReportMsgButton", "OK", reportCashMsg, false);
            Text topSpeed = Label(canvas.transform, "ReportTopSpeedText", "");
            topSpeed.gameObject.SetActive(false);
            wiring.Set("CustomizationSceneManager.reportMenuButts", (c, f) => reportButtons);
            wiring.Set("CustomizationSceneManager.reportMenus", (c, f) => new[] { reportCashMsg, reportMenu.gameObject });
            wiring.Set("MyGarageSceneCamera.reportTopSpeedText", (c, f) => topSpeed);

            // Cleaning, opened from the owned vehicles menu, for its price; too little cash offers the ad instead.
            GameObject cleanMenu = Popup("CleanVehicleMenu", canvas.transform, "Clean the vehicle shown for $500?");
            GameObject cleanCashMsg = Popup("NotEnoughCashForCleaningMsg", canvas.transform, "Not enough cash to clean it. Watch an ad to clean it free?");
            Button[] cleanButtons = { ButtonWithLabel(cleanCashMsg.transform, "CleanAdButton", "Watch an Ad to Clean"), ButtonWithLabel(menus[0].transform, "CleanVehicleButton", "Clean Vehicle"),
                ButtonWithLabel(cleanMenu.transform, "CleanForCashButton", "Clean for $500"), ButtonWithLabel(cleanMenu.transform, "CloseCleanButton", "Close") };
            Shows(cleanCashMsg.transform, "CloseCleanMsgButton", "OK", cleanCashMsg, false);
            wiring.Set("CustomizationSceneManager.cleanVehicleMsgMenuObj", (c, f) => cleanMenu);
            wiring.Set("CustomizationSceneManager.cleanVehicleMsgButtons", (c, f) => cleanButtons);
            wiring.Set("CustomizationSceneManager.cleanVehiclePrice", (c, f) => 500);

            // The paint shop, bought once with the game's cash from its popup; too little cash shows the reject menu.
            GameObject paintShopMsg = Popup("BuySkinMakerMsgMenu", canvas.transform, "Buy the paint shop for $25000?");
            Button buyPaintShop = ButtonWithLabel(paintShopMsg.transform, "BuyPaintShopButton", "Buy Paint Shop");
            Button closePaintShop = ButtonWithLabel(paintShopMsg.transform, "ClosePaintShopButton", "Close");
            Shows(mainMenu.transform, "PaintShopButton", "Paint Shop", paintShopMsg, true);
            GameObject rejectPurchase = canvas.transform.Find("RejectPurchaseMenu").gameObject;
            wiring.Set("BuySkinMakerMsgMenu.BuyPaintShopButton", (c, f) => buyPaintShop);
            wiring.Set("BuySkinMakerMsgMenu.CloseThisMenuButton", (c, f) => closePaintShop);
            wiring.Set("MyGameManager.buySkinMakerShopButt", (c, f) => buyPaintShop);
            wiring.Set("MyGameManager.skinMakerShopPrice", (c, f) => 25000);
            wiring.Set("CustomizationSceneManager.iAPMangMenuToClose", (c, f) => rejectPurchase);

            // Free mode: with one owned garage it loads that garage's scene, else the player picks the garage.
            Button freeMode = ButtonWithLabel(mainMenu.transform, "FreeModeButton", "Free Mode");
            GameObject garagePicker = Popup("SelectGarageFreeModeMenu", canvas.transform, "Choose the garage for free mode");
            Button[] freeModeGarages = { ButtonWithLabel(garagePicker.transform, "FreeModeGarage1Button", "Free Mode in Garage 1"), ButtonWithLabel(garagePicker.transform, "FreeModeGarage2Button", "Free Mode in Garage 2") };
            Shows(garagePicker.transform, "CloseGaragePickerButton", "Close", garagePicker, false);
            wiring.Set("CustomizationSceneManager.someMixButts", (c, f) => new[] { freeMode });
            wiring.Set("CustomizationSceneManager.selectGarageFreeModeMenu", (c, f) => garagePicker);
            wiring.Set("CustomizationSceneManager.selectGarageFreeModeButts", (c, f) => freeModeGarages);

            // A customization of a damaged body is rejected: the popup repairs the body in the parts shop, or closes.
            GameObject rejectCustomization = Popup("RejectCustomizationMenu", canvas.transform, "The body is damaged: repair it before painting it.");
            Shows(menus[2].transform, "PaintBodyButton", "Paint the Body", rejectCustomization, true);
            Button repairBody = ButtonWithLabel(rejectCustomization.transform, "RepairBodyButton", "Repair Body"), closeReject = ButtonWithLabel(rejectCustomization.transform, "CloseRejectButton", "Close");
            // As the scene's OnClick list holds it, the repair first opens the parts menu that holds the parts shop.
            repairBody.onClick.AddListener(() => mainMenu.transform.Find("PartsMenuButton").GetComponent<Button>().onClick.Invoke());
            wiring.Set("RejectCustomizationMenu.RepairBodyButton", (c, f) => repairBody);
            wiring.Set("RejectCustomizationMenu.CloseThisMenuButton", (c, f) => closeReject);
        }

        static readonly string[] cargoNames = { "Logs", "Containers", "Fruit" };

        /// <summary>The job points of three cities with their route distances and the cargo they load, which the job
        /// organizer makes the jobs from: in the level, and in the garage, which makes a bought vehicle's jobs.</summary>
        static GameObject BuildJobPoints(SceneWiring wiring)
        {
            // Job points: city, cargo it loads (none: a drop-off only), and the route distances between them in m.
            GameObject points = Obj("JobPoints", null);
            foreach (var (name, city, cargo) in new[] { ("MedfordDepot", MyGameManager.CityNames.Medford, new[] { 0, 1 }), ("PortlandPort", MyGameManager.CityNames.Portland, new[] { 1, 2 }),
                ("PortlandMarket", MyGameManager.CityNames.Portland, new int[0]), ("SalemYard", MyGameManager.CityNames.Salem, new[] { 0, 2 }) })
            {
                var point = (JobTask)Obj(name, points.transform, "BoxCollider", "JobTask").GetComponent(typeof(JobTask));
                point.thisPointCityName = city;
                point.cargoTypeIndexesToUse = cargo;
                Obj("TaskFlag", point.transform);
                SceneWiring.Child<Transform>(point.transform, "QuickJobPosPoint").localPosition = new Vector3(0f, 0f, -20f);
                Obj("ParkingMarker", point.transform, "BoxCollider", "AccurateParkingTrigger").transform.localScale = new Vector3(4f, 4f, 14f);
            }
            // A task's point, its trigger and its parking marker with its own trigger.
            wiring.Set("JobTask.ThisTaskCollider", (c, f) => c.GetComponent<BoxCollider>());
            wiring.Set("JobTask.quickJobPosPoint", (c, f) => c.transform.Find("QuickJobPosPoint"));
            wiring.Set("JobTask.childAccuParkingObj", (c, f) => c.transform.Find("ParkingMarker").gameObject);
            wiring.Set("JobTask.childAccuParkingScript", (c, f) => c.transform.Find("ParkingMarker").GetComponent(typeof(AccurateParkingTrigger)));
            wiring.Set("AccurateParkingTrigger.parentTaskScript", (c, f) => c.transform.parent.GetComponent(typeof(JobTask)));
            wiring.Set("AccurateParkingTrigger.ThisAccuParkingColl", (c, f) => c.GetComponent<BoxCollider>());
            wiring.Set("MyJobsOrganizer.allJobPointsHolder", (c, f) => points.transform);
            wiring.Set("TestCalculateDistances.routeDistPoints1UniqueNames", (c, f) => new[] { "MedfordDepot", "MedfordDepot", "MedfordDepot", "PortlandPort", "PortlandMarket", "PortlandPort" });
            wiring.Set("TestCalculateDistances.routeDistPoints2UniqueNames", (c, f) => new[] { "PortlandPort", "PortlandMarket", "SalemYard", "SalemYard", "SalemYard", "PortlandMarket" });
            wiring.Set("TestCalculateDistances.allRouteDistances", (c, f) => new[] { 12000, 13500, 21000, 9000, 9800, 1500 });

            wiring.Set("MyJobsOrganizer.allCargosMassInKgs", (c, f) => new[] { 18000f, 24000f, 9000f });
            return points;
        }

        /// <summary>The job points of three cities with their distances, the cargo, the city route lines, the game's
        /// vehicles for the jobs, and the jobs menu with its ticket, opened by the Jobs button.</summary>
        static void BuildJobsObjects(SceneWiring wiring, GameObject canvas)
        {
            // The prefabs sit under an inactive root, as assets do: not in the scene, made only by a copy.
            GameObject prefabs = Obj("Prefabs", null);
            prefabs.SetActive(false);

            GameObject[] mapHubs = Enum.GetNames(typeof(MyGameManager.CityNames)).Select((city, i) => Obj(city + "Hub", prefabs.transform, "MapHub")).ToArray();
            for (int i = 0; i < mapHubs.Length; i++)
            {
                var hub = (MapHub)mapHubs[i].GetComponent(typeof(MapHub));
                hub.SelfIndex = i;
                hub.CityModelRef.CityData.CityName = mapHubs[i].name.Replace("Hub", "");
            }
            wiring.Set("MyAppControllerScript.mapHubScriptArray", (c, f) => mapHubs.Select(h => h.GetComponent(typeof(MapHub))).Cast<MapHub>().ToArray());

            GameObject points = BuildJobPoints(wiring);
            wiring.Set("JobManager.allJobPointsHolder", (c, f) => points.transform);
            wiring.Set("MyJobsOrganizer.allCargoImageTextures", (c, f) => cargoNames.Select(n => new Texture2D(2, 2) { name = n }).ToArray());
            int cities = mapHubs.Length;
            GameObject[] routeLines = Enumerable.Range(0, cities * cities).Select(i => Obj("RouteLine" + i / cities + "to" + i % cities, prefabs.transform, "MyCityToCityRouteLine")).ToArray();
            wiring.Set("MyJobsOrganizer.allCitiesRouteLinesObj", (c, f) => routeLines);

            // The game's vehicles (gameVehicles, as the garage's) for the jobs, under the names the level knows them by:
            // the level's semi truck (tT380, built with the driving objects), two more semi trucks, a box truck, two
            // trailers and a double set of trailers. The semi trucks' prefab is the level's truck, fifth wheel and all,
            // so a job's copy drives and couples as it does: the other two are copies of it, made once it is wired,
            // under their own profiles. Each has its parking collider, which the job points and bays detect, and a
            // cargo holder with one object a cargo, shown once loaded.
            VehicleProfiles Vehicle(string name, int index)
            {
                GameObject vehicle = Obj(name, prefabs.transform, "Rigidbody", "VehicleProfiles");
                Obj("--> ParkingTrigCollObj", vehicle.transform, "BoxCollider");
                GameObject cargoHolder = Obj("CargoHolder", vehicle.transform);
                foreach (string cargoName in cargoNames) Obj(cargoName, cargoHolder.transform).SetActive(false);
                return GameVehicle((VehicleProfiles)vehicle.GetComponent(typeof(VehicleProfiles)), index);
            }
            VehicleProfiles[] trucks = { null, null, null, Vehicle("BoxTruck", 3) };
            Obj("Semi_Truck_Cabin_Only", trucks[3].transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule");
            var truckRefs = new UnityEngine.AddressableAssets.AssetReference[trucks.Length];
            wiring.AfterWiring(() =>
            {
                GameObject levelTruck = GameObject.Find("SemiTruck_PeterBilt579");
                trucks[0] = levelTruck.GetComponent<VehicleProfiles>();
                for (int i = 1; i < 3; i++)
                {
                    trucks[i] = GameVehicle(UnityEngine.Object.Instantiate(levelTruck, prefabs.transform).GetComponent<VehicleProfiles>(), i);
                    trucks[i].gameObject.name = trucks[i].SaveLoadName;
                }
                for (int i = 0; i < trucks.Length; i++) truckRefs[i] = new UnityEngine.AddressableAssets.AssetReference(trucks[i].gameObject);
            });
            VehicleProfiles[] trailers = { Vehicle("FlatbedTrailer", 22), Vehicle("BoxTrailer", 23), Vehicle("DoubleTrailer", 24) };
            wiring.Set("VehicleProfiles.ConnectedTrailer", (c, f) => null);
            wiring.Set("MyGameManager.allTrucksVProfScripts", (c, f) => trucks);
            wiring.Set("MyGameManager.allTrailersVProfScripts", (c, f) => trailers);
            wiring.Set("MyGameManager.allVehicleNamesSaleInfo", (c, f) => GameVehicleNames());
            wiring.Set("MyGameManager.allTrucksPrefabsRefs", (c, f) => truckRefs);
            wiring.Set("MyGameManager.allTrailersPrefabsRefs", (c, f) => trailers.Select(v => new UnityEngine.AddressableAssets.AssetReference(v.gameObject)).ToArray());

            // The ticket: a button with the route line at child 0 (added when made), the cargo image and the job's texts.
            GameObject ticket = Obj("JobTicket", prefabs.transform, "UnityEngine.UI.Button", "MyCaseToCityJobTicket", "MyJoblistMenuTicketUIScript", "JobTicket");
            RawImage cargoImage = SceneWiring.Child<RawImage>(ticket.transform, "CargoImage");
            Transform info = SceneWiring.Child<Transform>(ticket.transform, "Info");
            Text[] infoTexts = new[] { "Cities", "Distance", "Mass", "Reward" }.Select(n => Label(info, n, "")).ToArray();
            wiring.Set("JobTicket.thisTicketRawImageObj", (c, f) => cargoImage);
            wiring.Set("JobTicket.allInfoTexts", (c, f) => infoTexts);
            wiring.Set("SelectJobsMenu.jobTicketPrefabObj", (c, f) => ticket.transform);

            // The menu: a tab and a list of tickets for each job list (trailer jobs, truck jobs, quick jobs), each list
            // holding a place for normal and for quick jobs; take, cancel, refresh and close; the job-in-progress message
            // and the message that the player owns no truck for the job, which its OK button hides.
            Transform menu = canvas.transform.Find("SelectJobsMenu");
            Label(menu, "Title", "Jobs");
            string[] categories = { "TrailerJobs", "TruckJobs", "QuickJobs" };
            Button[] tabs = categories.Select(n => ButtonWithLabel(menu, n + "Tab", n)).ToArray();
            GameObject[] lists = categories.Select(n => Obj(n + "List", menu)).ToArray();
            for (int i = 0; i < lists.Length; i++) Label(lists[i].transform, "Text", categoryTexts[i]);
            Transform[] holders = categories.Select((n, i) => SceneWiring.Child<Transform>(lists[i].transform, n + "Tickets")).ToArray();
            foreach (Transform holder in holders)
            {
                SceneWiring.Child<Transform>(holder, "NormalJobs");
                SceneWiring.Child<Transform>(holder, "QuickJobs");
            }
            foreach (GameObject list in lists) list.SetActive(false);
            Button take = ButtonWithLabel(menu, "TakeJobButton", "Take Job");
            Button cancel = ButtonWithLabel(menu, "CancelJobButton", "Cancel");
            Button refresh = ButtonWithLabel(menu, "RefreshQuickJobsButton", "Refresh Quick Jobs");
            Button close = ButtonWithLabel(menu, "CloseJobsButton", "Close");
            GameObject inProgress = Obj("JobInProgressMsg", menu);
            Label(inProgress.transform, "Text", "A job is in progress.");
            Button inProgressOK = ButtonWithLabel(inProgress.transform, "JobInProgressOKButton", "OK");
            Button inProgressCancel = ButtonWithLabel(inProgress.transform, "JobInProgressCancelButton", "Back");
            inProgress.SetActive(false);
            GameObject noVehicles = Obj("NoOwnedVehiclesMsg", menu);
            Label(noVehicles.transform, "Text", "You own no truck for this job. Buy one in the garage.");
            ButtonWithLabel(noVehicles.transform, "NoOwnedVehiclesOKButton", "OK").onClick.AddListener(() => noVehicles.SetActive(false));
            noVehicles.SetActive(false);
            wiring.Set("SelectJobsMenu.noOwnedVehiclesMsg", (c, f) => noVehicles);
            wiring.Set("SelectJobsMenu.JobsCategoryButtons", (c, f) => tabs);
            wiring.Set("SelectJobsMenu.JobsCategoryMenus", (c, f) => lists);
            wiring.Set("SelectJobsMenu.jobsListTicketHolders", (c, f) => holders);
            wiring.Set("SelectJobsMenu.takeSelectedJobButton", (c, f) => take);
            wiring.Set("SelectJobsMenu.cancelCurrJobButton", (c, f) => cancel);
            wiring.Set("SelectJobsMenu.refreshQJobsListButton", (c, f) => refresh);
            wiring.Set("SelectJobsMenu.CloseThisMenuButton", (c, f) => close);
            wiring.Set("SelectJobsMenu.currJobInProgressMsg", (c, f) => inProgress);
            wiring.Set("SelectJobsMenu.currJobInProgressOKButton", (c, f) => inProgressOK);
            wiring.Set("SelectJobsMenu.currJobInProgressCancelButton", (c, f) => inProgressCancel);
            ButtonWithLabel(canvas.transform, "JobsButton", "Jobs").onClick.AddListener(() => menu.gameObject.SetActive(true));

            // Running a job: the parking question, the quick finish (out while a perfect parking goes on), the cargo message,
            // a quick job's trailer behind its truck; the job-completed screen.
            GameObject parkingQuery = Obj("ParkingQueryMsg", canvas.transform);
            Label(parkingQuery.transform, "Text", "Park here?");
            wiring.Set("JobManager.parkNormalButton", (c, f) => ButtonWithLabel(parkingQuery.transform, "NormalParkingButton", "Normal Parking"));
            wiring.Set("JobManager.parkPerfectButton", (c, f) => ButtonWithLabel(parkingQuery.transform, "PerfectParkingButton", "Perfect Parking"));
            wiring.Set("JobManager.parkingQueryMsg", (c, f) => parkingQuery);
            Button finishParking = ButtonWithLabel(canvas.transform, "FinishParkingButton", "Finish Parking");
            finishParking.gameObject.SetActive(false);
            wiring.Set("JobManager.quicklyFinishTaskButton", (c, f) => finishParking);
            wiring.Set("JobManager.quickJobTrailerDistFromTruck", (c, f) => 8f);
            GameObject cargoMsg = Obj("CargoMsg", canvas.transform);
            Label(cargoMsg.transform, "Text", "Cargo handled");
            cargoMsg.SetActive(false);
            wiring.Set("JobTask.cargoAnimMsgObj", (c, f) => cargoMsg);
            Transform completed = canvas.transform.Find("JobCompletedMenu");
            Label(completed, "Title", "Job Completed");
            foreach (string text in new[] { "CurrJobCashText", "CurrJobXPText", "CurrJobParkingRewardXPText", "TotalCashText", "CurrXPLevelText", "TargetXPLevelEndPointText", "CurrProgressInTargetXPLevelText" })
            {
                Text shown = Label(completed, text, "");
                wiring.Set("JobCompletedMenu." + text, (c, f) => shown);
            }
            GameObject bonusMenu = Obj("BonusCashXPMenu", completed);
            Label(bonusMenu.transform, "Text", "Double your cash and XP with an ad");
            Button bonus = ButtonWithLabel(bonusMenu.transform, "GetBonusButton", "Get Bonus");
            Button continueButton = ButtonWithLabel(completed, "ContinueButton", "Continue");
            wiring.Set("JobCompletedMenu.BonusCashXPMenu", (c, f) => bonusMenu);
            wiring.Set("JobCompletedMenu.GetBonusCashXPButton", (c, f) => bonus);
            wiring.Set("JobCompletedMenu.continueToCustomizationSceneButton", (c, f) => continueButton);


            // The pause menu's button that ends the job in progress.
            Button cancelActiveJob = ButtonWithLabel(canvas.transform.Find("PauseMenu"), "CancelActiveJobButton", "Cancel Active Job");
            wiring.Set("PauseMenu.cancelactiveJobButton", (c, f) => cancelActiveJob);
        }

        static readonly string[] categoryTexts = { "Jobs for your trailers", "Jobs for your trucks", "Quick jobs with the game's vehicles" };
        static readonly string[] tutorialSlideTexts = { "Welcome, driver! What is your name?", "Drive with the wheel and the pedals.", "Deliver the cargo to earn cash and XP." };

        // The garage's menus by their index in CustomizationSceneManager.allMenus, and the scripts on them; the paint menu is 2,
        // the menu whose closed purchase popup (BuySkinMakerMsgMenu) gives the main menu's buttons back.
        static readonly string[] garageMenuNames = { "OwnedVehiclesMenu", "BuyVehiclesMenu", "PaintMenu", "PartsMenu", "TrailersMenu", "AttachmentsMenu", "JobsMenu", "BuyAssettsMenu", "ReportMenu" };
        static readonly System.Collections.Generic.Dictionary<string, string[]> garageMenuScripts = new System.Collections.Generic.Dictionary<string, string[]>
        {
            { "BuyVehiclesMenu", new[] { "MyBuyVehiclesMenu" } }, { "BuyAssettsMenu", new[] { "BuyAssettsMenu" } },
        };

        static readonly string[] cashBundleIDs = { "cash_bundle_1", "cash_bundle_2", "cash_bundle_3", "cash_bundle_4", "cash_bundle_5", "cash_bundle_6", "cash_bundle_7", "cash_bundle_8" };
        static readonly string[] cashBundleLabels = { "5000 Cash", "12000 Cash", "30000 Cash", "75000 Cash", "200000 Cash", "500000 Cash", "1200000 Cash", "3000000 Cash" };
        static readonly string[] cashBundlePrices = { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99", "$199.99" };

        /// <summary>The cash shop under the kept IAP manager (its fields found from the manager, so that the kept one keeps
        /// its own in a later scene), the bundles' prices at the store, the free cash of an ad, and the ads consent menu.</summary>
        static void BuildShopAndAdsObjects(SceneWiring wiring, GameObject general, GameObject canvas)
        {
            for (int k = 0; k < cashBundleIDs.Length; k++) UnityEngine.Purchasing.UnityPurchasing.Prices[cashBundleIDs[k]] = cashBundlePrices[k];
            GameObject shop = Obj("IAPCashMenu", general.transform.Find("IAPManager"));
            Label(shop.transform, "Title", "Cash Shop");
            for (int k = 0; k < cashBundleIDs.Length; k++)
            {
                Transform bundle = SceneWiring.Child<Transform>(shop.transform, "Bundle" + k);
                ButtonWithLabel(bundle, "BuyCashBundle" + k, cashBundleLabels[k]);
                Label(bundle, "Price", "");
            }
            ButtonWithLabel(shop.transform, "FreeCashButton", "Free Cash (Ad)");
            ButtonWithLabel(shop.transform, "RestorePurchasesButton", "Restore Purchases");
            GameObject restoreTexts = Obj("RestoreProgress", shop.transform);
            foreach (string text in new[] { "Please wait...", "Your purchases are restored.", "", "Failed! Nothing was bought.", "" })
                Label(restoreTexts.transform, "ProgressText" + restoreTexts.transform.childCount, text);
            restoreTexts.SetActive(false);
            ButtonWithLabel(shop.transform, "CloseCashShopButton", "Close Shop");
            shop.SetActive(false);
            Transform Shop(Component c) { return c.transform.Find("IAPCashMenu"); }
            wiring.Set("MyIAPManager.iapCashMenu", (c, f) => Shop(c).gameObject);
            wiring.Set("MyIAPManager.buyCashBundleButtons", (c, f) => cashBundleIDs.Select((id, k) => Shop(c).Find("Bundle" + k + "/BuyCashBundle" + k).GetComponent<Button>()).ToArray());
            wiring.Set("MyIAPManager.buyCashBundleButtonsPriceTexts", (c, f) => cashBundleIDs.Select((id, k) => Shop(c).Find("Bundle" + k + "/Price").GetComponent<Text>()).ToArray());
            wiring.Set("MyIAPManager.freeCashButton", (c, f) => Shop(c).Find("FreeCashButton").GetComponent<Button>());
            wiring.Set("MyIAPManager.restorePurchasesButt", (c, f) => Shop(c).Find("RestorePurchasesButton").GetComponent<Button>());
            wiring.Set("MyIAPManager.restorePurchasesMenuObj", (c, f) => Shop(c).Find("RestoreProgress").gameObject);
            wiring.Set("MyIAPManager.restorePurchasesMenuTextsObjs", (c, f) => Shop(c).Find("RestoreProgress").Cast<Transform>().Select(t => t.gameObject).ToArray());
            wiring.Set("MyIAPManager.closeCashMenuButton", (c, f) => Shop(c).Find("CloseCashShopButton").GetComponent<Button>());
            wiring.Set("MyGameManager.notWatchingIAPCashBundleCashAd", (c, f) => 1000);

            // The ads consent menu, which MyAdsManager opens while no consent is kept.
            GameObject consent = Obj("AdsConsentMenu", canvas.transform, "AdsConsentAndAppTracking");
            Label(consent.transform, "Text", "Ads give you free fuel, cash and more. Allow ads that use your data?");
            Button allow = ButtonWithLabel(consent.transform, "AllowAdsButton", "Allow Ads");
            Button privacy = ButtonWithLabel(consent.transform, "PrivacyPolicyButton", "Privacy Policy");
            consent.SetActive(false);
            wiring.Set("AdsConsentAndAppTracking.permissionGrantedButton", (c, f) => allow);
            wiring.Set("AdsConsentAndAppTracking.privayPolicyButton", (c, f) => privacy);
            wiring.Set("MyAdsManager.adsConsentMenuObj", (c, f) => consent);
        }

        /// <summary>The cloud save menu with the XP leaderboard, closed until opened; its manager with the Google and Apple
        /// managers (CheckAppPlatform turns one on, which signs in) is active from the scene's start.</summary>
        static GameObject BuildCloudMenu(SceneWiring wiring, Transform parent)
        {
            GameObject menu = Obj("CloudSaveLoadMenu", parent);
            Label(menu.transform, "Title", "Cloud Save");
            GameObject manager = Obj("CloudSaveManager", null, "MyCloudSaveManager");
            GameObject google = Obj("GoogleCloudManager", manager.transform, "MyGPGSManager");
            GameObject apple = Obj("AppleCloudManager", manager.transform, "MyIosGCCManager");
            google.SetActive(false);
            apple.SetActive(false);
            GameObject saveLoadButtons = Obj("SaveLoadButtons", menu.transform);
            Button save = ButtonWithLabel(saveLoadButtons.transform, "SaveToCloudButton", "Save to Cloud");
            Button load = ButtonWithLabel(saveLoadButtons.transform, "LoadFromCloudButton", "Load from Cloud");
            Button signIn = ButtonWithLabel(menu.transform, "SignInButton", "Sign In");
            GameObject success = Label(menu.transform, "SuccessText", "Success!").gameObject;
            GameObject failed = Label(menu.transform, "FailedText", "Failed!").gameObject;
            success.SetActive(false);
            failed.SetActive(false);
            Text status = Label(menu.transform, "StatusText", "");
            Button close = ButtonWithLabel(menu.transform, "CloseCloudMenuButton", "Close Cloud");
            wiring.Set("MyGPGSManager.cloudMenuObj", (c, f) => menu);
            wiring.Set("MyGPGSManager.saveLoadGameButtsObj", (c, f) => saveLoadButtons);
            wiring.Set("MyGPGSManager.saveOnCloudButton", (c, f) => save);
            wiring.Set("MyGPGSManager.loadFromCloudButton", (c, f) => load);
            wiring.Set("MyGPGSManager.signInButton", (c, f) => signIn);
            wiring.Set("MyGPGSManager.successTextObj", (c, f) => success);
            wiring.Set("MyGPGSManager.failedTextObj", (c, f) => failed);
            wiring.Set("MyGPGSManager.statusText", (c, f) => status);
            wiring.Set("MyGPGSManager.closeCloudMenuButton", (c, f) => close);

            // The XP leaderboard: the default UI, the player's XP or a test score submitted, the top ten shown (the two
            // public buttons wired as the scene's OnClick lists hold them).
            Transform board = SceneWiring.Child<Transform>(menu.transform, "Leaderboard");
            Button showBoard = ButtonWithLabel(board, "ShowLeaderboardButton", "Leaderboard");
            var cloud = (MyCloudSaveManager)manager.GetComponent(typeof(MyCloudSaveManager));
            ButtonWithLabel(board, "SubmitXPButton", "Submit XP").onClick.AddListener(cloud.SubmitScoreToLeaderBoard);
            ButtonWithLabel(board, "TopTenButton", "Top 10").onClick.AddListener(cloud.GetUpdatedXPScores);
            var testScore = SceneWiring.Child<InputField>(board, "TestScoreInput");
            testScore.textComponent = Label(testScore.transform, "Text", "");
            Button submitTest = ButtonWithLabel(board, "SubmitTestScoreButton", "Submit Test Score");
            Transform[] ranks = Enumerable.Range(1, 10).Select(r => SceneWiring.Child<Transform>(board, "Rank" + r)).ToArray();
            Text[] names = ranks.Select(r => Label(r, "Name", "")).ToArray();
            Text[] scores = ranks.Select(r => Label(r, "XP", "")).ToArray();
            wiring.Set("MyCloudSaveManager.myGoogleCloudMangObj", (c, f) => google);
            wiring.Set("MyCloudSaveManager.myAppleCloudMangObj", (c, f) => apple);
            wiring.Set("MyCloudSaveManager.showDefLeaderBoardUIButton", (c, f) => showBoard);
            wiring.Set("MyCloudSaveManager.customLBUIUserIDsTexts", (c, f) => names);
            wiring.Set("MyCloudSaveManager.customLBUIXPScoreTexts", (c, f) => scores);
            wiring.Set("MyCloudSaveManager.submitTestScoreInputField", (c, f) => testScore);
            wiring.Set("MyCloudSaveManager.submitTestScoreButton", (c, f) => submitTest);
            menu.SetActive(false);
            return menu;
        }

        /// <summary>The pause menu's cash shop and cloud save buttons, and the cloud menu as its child.</summary>
        static void BuildPauseMenuCloudAndShop(SceneWiring wiring, Transform pauseMenu)
        {
            Button shop = ButtonWithLabel(pauseMenu, "BuyCashButton", "Cash Shop");
            wiring.Set("PauseMenu.BuyCashBundleButton", (c, f) => shop);
            Button cloud = ButtonWithLabel(pauseMenu, "CloudSaveButton", "Cloud Save");
            wiring.Set("PauseMenu.openCloudSaveLoadMenuButton", (c, f) => cloud);
            GameObject cloudMenu = BuildCloudMenu(wiring, pauseMenu);
            // The pause menu opens it as its fourth child from the end, the wiring's placeholders counted.
            wiring.AfterWiring(() => cloudMenu.transform.SetSiblingIndex(pauseMenu.childCount - 4));
        }

        /// <summary>The garage's cloud menu (its profile panel's cloud button opens it) and the reject-purchase popup's
        /// two buttons.</summary>
        static void BuildGarageCloudMenuAndRejectPurchase(SceneWiring wiring, GameObject canvas)
        {
            BuildCloudMenu(wiring, canvas.transform);
            Transform reject = canvas.transform.Find("RejectPurchaseMenu");
            Label(reject, "Text", "Not enough cash!");
            Button getCash = ButtonWithLabel(reject, "GetCashButton", "Get Cash");
            Button closeReject = ButtonWithLabel(reject, "CloseRejectButton", "Close");
            wiring.Set("RejectPurchaseMenu.GetCashButton", (c, f) => getCash);
            wiring.Set("RejectPurchaseMenu.CloseThisMenuButton", (c, f) => closeReject);
        }
    }
}
