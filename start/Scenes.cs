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
            GameObject cloudSave = Obj("CloudSaveManager", general.transform, "MyCloudSaveManager");
            Obj("GoogleCloudManager", cloudSave.transform, "MyGPGSManager");
            Obj("LanguagesManager", general.transform, "LangaugesManager", "AvailLanguagesManager");

            // The scene's own holders that the menus reach through their instance.
            Obj("SceneReferences", null, "ReferencesManager", "MyReferencesManager", "CamerasManager", "PlayerStats", "NewUserHelpManager",
                "MyRewardedAssets", "SettingVehicleCountIntegrated_Instance", "ChangeScrollRectScript");

            GameObject canvas = Obj("Canvas", null);
            // Collects the texts of the canvas for the translation tables.
            canvas.AddComponent(SceneWiring.GameAssembly.GetType("GetAllTranslationTextsBeforeHand"));

            // The settings menu, closed until opened: its language dropdown and its close button.
            GameObject settingsMenu = Obj("SettingsMenu", canvas.transform, "SettingsMenu");
            Text settingsTitle = Label(settingsMenu.transform, "Title", "Settings");
            var languageDropdown = SceneWiring.Child<Dropdown>(settingsMenu.transform, "LanguageDropdown");
            languageDropdown.options = languageNames.Select(n => new Dropdown.OptionData(n)).ToList();
            var closeSettings = ButtonWithLabel(settingsMenu.transform, "CloseSettingsButton", "Close");
            Obj("SignInMenu", settingsMenu.transform, "UserSignInMenu");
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
            return canvas;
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

            Obj("AppController", null, "MyAppControllerScript");
            Obj("Environment", null, "EnviorenmentalSettings", "VehiclesManager");
            Obj("Jobs", null, "JobManager", "MyJobsOrganizer", "TestCalculateDistances");
            Obj("Navigation", null, "BoxCollider", "MyNavigationManager", "MyMinimapRoutes");
            Obj("MinimapCamera", null, "Camera", "MyMinimapCamera");
            Obj("Cameras", null, "MyCameraChanger");
            // The driver on foot, moved by the two on-screen joysticks.
            GameObject driver = Obj("Driver", null, "Rigidbody", "CapsuleCollider", "PELLANOR.Common.Vehicles.Vehicle", "MyVehicleInputController", "MyTruckDriver");
            driver.tag = "player";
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
            BuildDrivingObjects(wiring, canvas);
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
            GameObject truck = Obj("SemiTruck_PeterBilt579", null, "Rigidbody", "PELLANOR.VehiclePhysics2.VehicleController", "VehicleProfiles",
                "MyVehicleActiveAttachments", "MyVehicleActiveParts", "MyVehicleFunctions", "PELLANOR.VehiclePhysics2.Modules.Fuel.FuelModule",
                "PELLANOR.VehiclePhysics2.Modules.CruiseControl.CruiseControlModule");
            truck.transform.position = new Vector3(20f, 0f, 10f);
            var vc = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            vc.powertrain.engine.runOnStart = false;
            vc.soundComponents.Add(new PELLANOR.VehiclePhysics2.Sound.SoundComponents.EngineBrakeComponent());
            var fuel = truck.GetComponent<PELLANOR.VehiclePhysics2.Modules.Fuel.FuelModule>();
            fuel.capacity = fuel.amount = 100f;
            fuel.idleUse = 0.01f;
            fuel.fullThrottleUse = 0.5f;
            truck.GetComponent<VehicleProfiles>().SaveLoadName = truck.name;
            wiring.Set("MyGameManager.allTrucksVProfScripts", (c, f) => new[] { truck.GetComponent<VehicleProfiles>() });
            wiring.Set("MyGameManager.allTrailersVProfScripts", (c, f) => new VehicleProfiles[0]);
            wiring.Set("MyGameManager.allVehicleNamesSaleInfo", (c, f) => new[] { "PeterBilt 579" });
            wiring.Set("MyGameManager.MinSpeedRequiredToEnterExitVehicle", (c, f) => 5f);
            wiring.Set("MyVehicleActiveAttachments.WinchObj", (c, f) => null);

            // Its children in the prefab's order: the engine sound sits at the path 7/5/3 that MyVehicleFunctions reads.
            Obj("Semi_Truck_Cabin_Only", truck.transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerHitchModule");
            Transform headLights = Obj("--> HeadLights", truck.transform).transform, tailLights = Obj("--> TailLights", truck.transform).transform;
            GameObject cameras = Obj("MyMainCamerasList", truck.transform, "MyCameraChanger");
            Camera[] truckCams = Enumerable.Range(0, 10).Select(i => SceneWiring.Child<Camera>(cameras.transform, i == 9 ? "Cabin_Cam" : "Cam" + i)).ToArray();
            foreach (Camera cam in truckCams) cam.gameObject.SetActive(false);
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

        /// <summary>The garage: the customization scene manager, its camera and the menus it links, closed until opened.</summary>
        static void BuildGarageScene(SceneWiring wiring)
        {
            GameObject canvas = BuildCommon(wiring);

            Obj("CustomizationSceneManager", null, "CustomizationSceneManager");
            Obj("GarageCamera", null, "Camera", "MyGarageSceneCamera");

            GameObject mainMenu = Obj("MainMenu", canvas.transform);
            Text[] cashTexts = { Label(mainMenu.transform, "PlayerCashText", "$0") };
            Button[] menuButtons = garageMenuNames.Select(n => ButtonWithLabel(mainMenu.transform, n + "Button", n)).ToArray();
            GameObject[] menus = garageMenuNames.Select(n => Obj(n, canvas.transform, garageMenuScripts.TryGetValue(n, out string[] scripts) ? scripts : new string[0])).ToArray();
            foreach (GameObject menu in menus) menu.SetActive(false);
            foreach (string menu in new[] { "SkinMakerMenu", "MyPartsMenuManager", "MyRimsAttachsMenuManager", "MyTrucksExtAttachsMenu",
                "MyTrucksIntAttachsMenu", "MyTrailersExtAttachsMenu", "BuySkinMakerMsgMenu", "RejectCustomizationMenu", "RejectPurchaseMenu", "VehicleDamageReport" })
                Obj(menu, canvas.transform, menu).SetActive(false);
            Obj("SkinMakerManager", null, "SkinMakerManager");

            wiring.Set("CustomizationSceneManager.mainMenuObj", (c, f) => mainMenu);
            wiring.Set("CustomizationSceneManager.allMenusButtons", (c, f) => menuButtons);
            wiring.Set("CustomizationSceneManager.allMenus", (c, f) => menus);
            wiring.Set("CustomizationSceneManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            wiring.Set("MyGameManager.allShowPlayerCashTexts", (c, f) => cashTexts);
        }

        static readonly string[] tutorialSlideTexts = { "Welcome, driver! What is your name?", "Drive with the wheel and the pedals.", "Deliver the cargo to earn cash and XP." };

        // The garage's menus by their index in CustomizationSceneManager.allMenus, and the scripts on them.
        static readonly string[] garageMenuNames = { "OwnedVehiclesMenu", "BuyVehiclesMenu", "TrailersMenu", "PartsMenu", "PaintMenu", "AttachmentsMenu", "JobsMenu", "BuyAssettsMenu", "ReportMenu" };
        static readonly System.Collections.Generic.Dictionary<string, string[]> garageMenuScripts = new System.Collections.Generic.Dictionary<string, string[]>
        {
            { "BuyVehiclesMenu", new[] { "MyBuyVehiclesMenu" } }, { "BuyAssettsMenu", new[] { "BuyAssettsMenu" } },
        };
    }
}
