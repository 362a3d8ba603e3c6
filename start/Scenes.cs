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
            GameObject settingsMenu = Obj("SettingsMenu", canvas.transform, "SettingsMenu");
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
            Obj("Navigation", null, "BoxCollider", "MyNavigationManager", "MyMinimapRoutes");
            Obj("MinimapCamera", null, "Camera", "MyMinimapCamera");
            Obj("Cameras", null, "MyCameraChanger");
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

        /// <summary>
        /// Trailers as the game's prefabs hold them: a controller, the coupling module, the lights, the stand and cables
        /// that work on their own on coupling, and the king pin ("FifthAttach") that the truck's fifth wheel backs under;
        /// on the jobs' trailers and on a trailer standing behind the level's truck. The truck gets its fifth wheel, with
        /// the camera that shows it on the screen and the points the cables reach; the HUD its trailer buttons.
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
            foreach (string name in new[] { "FlatbedTrailer", "BoxTrailer" })
            {
                Transform trailer = prefabs.Find(name);
                var vc = trailer.gameObject.AddComponent<PELLANOR.VehiclePhysics2.VehicleController>();
                vc.powertrain.engine.runOnStart = false;
                Obj("Semi_Truck_Cabin_Only", trailer, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule")
                    .GetComponent<PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule>().connector = trailer.GetComponent<Rigidbody>();
                GameObject kingPin = Obj("KingPin", trailer, "BoxCollider");
                kingPin.tag = "FifthAttach";
                kingPin.GetComponent<BoxCollider>().isTrigger = true;
                kingPin.transform.localPosition = new Vector3(0f, 1.2f, 5f);

                // The lamps, dark until the truck lights them; a blinker side has a lit lamp (0, hidden but while it
                // flashes) and an unlit one (1).
                Transform lights = Obj("--> TrailerLights", trailer, "MyTrailerFunctions").transform;
                foreach (string lamp in new[] { "TrailerReverseLight", "TrailerBrakeLight", "TrailerTailLight", "TrailerLeftBlinker0", "TrailerLeftBlinker1", "TrailerRightBlinker0", "TrailerRightBlinker1" })
                    Obj(lamp, lights, "MeshRenderer").GetComponent<MeshRenderer>().enabled = false;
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
        /// station, a toll station, a tunnel, and a truck that stands for the player's vehicle where these check for one.</summary>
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
            // The weather: its countdown's start value, the rain with its light, the fog scatter of the thunder.
            GameObject weather = Obj("Weather", null, "RainManager", "BetterScatters");
            var rain = SceneWiring.Child<ParticleSystem>(weather.transform, "Rain");
            var rainLights = rain.lights;
            rainLights.light = SceneWiring.Child<Light>(rain.transform, "RainLight");
            rain.Stop();
            wiring.Set("RainManager.RainingEffectSystem", (c, f) => rain);
            wiring.Set("RainManager.RainOrFogCountDownTimer", (c, f) => 1f);

            // The railway crossing: a pair of barriers that turn on Z, the second from 0 (open) to 90 (closed), the first
            // mirroring it from 89; and a train sent along its route, a control collider and a stop collider aimed at it.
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
            crossingBarriers[0].localEulerAngles = new Vector3(0f, 0f, 89f);
            Transform warningLights = SceneWiring.Child<Transform>(crossing.transform, "WarningLights");
            Transform routeStart = Obj("TrainRouteStart", null).transform, routeEnd = Obj("TrainRouteEnd", null).transform;
            routeStart.position = new Vector3(-100f, 0f, 60f);
            routeEnd.position = new Vector3(100f, 0f, 60f);
            wiring.Set("MyTrainCrossing.connBarriers", (c, f) => crossingBarriers);
            wiring.Set("MyTrainCrossing.fullyCloseAxisValue", (c, f) => 90f);
            wiring.Set("MyTrainCrossing.BarrierOperateDuration", (c, f) => 0.5f);
            wiring.Set("MyTrainCrossing.WarningLightsObj", (c, f) => warningLights.gameObject);
            wiring.Set("MyTrainCrossing.AllTrains", (c, f) => new[] { train.transform });
            wiring.Set("MyTrainCrossing.RoutesStartWayPoints", (c, f) => new[] { routeStart });
            wiring.Set("MyTrainCrossing.RoutesEndWayPoints", (c, f) => new[] { routeEnd });
            Obj("TrainControl", null, "BoxCollider").tag = "Control";
            GameObject trainStop = Obj("TrainStopCollider", null, "BoxCollider", "StopVehicleTwo");
            trainStop.tag = "StopCollider";
            wiring.Set("StopVehicleTwo.vehicleToStop", (c, f) => train);

            // The player's vehicle where these check for one: a running truck on the player's layer (6).
            GameObject truck = Obj("StandInTruck", null, "Rigidbody", "BoxCollider", "PELLANOR.VehiclePhysics2.VehicleController", "VehiclesManager", "SettingVehicleCountIntegrated");
            truck.tag = "PlayerVehicle";
            truck.layer = 6;
            truck.transform.position = new Vector3(0f, 0f, -50f);
            truck.GetComponent<VehiclesManager>().vehicleOnAndRunning = true;
            truck.GetComponent<SettingVehicleCountIntegrated>().VehiclesCount = 10;
            var truckController = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            var references = GameObject.Find("SceneReferences").GetComponent<MyReferencesManager>();
            references.ThisVehicleController = references.TruckController = truckController;
            references.AssigningReferences.LocalcamerasAt3ndPerson = references.AssigningReferences.drivingTruck = true;
            Obj("TouchControls", null, "TouchController", "TountchController_InGameInUseForHighwayMap", "MyHandBrakeAssistant");
            wiring.Set("TouchController.currentVehicle", (c, f) => truck);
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
            // barrier opens for the vehicle and charges the toll.
            GameObject loading = Obj("LoadingScreen", canvas.transform);
            Label(loading.transform, "Text", "Loading...");
            loading.SetActive(false);
            GameObject tollMessage = Obj("TollChargesMsg", canvas.transform);
            Label(tollMessage.transform, "Text", "Toll paid");
            tollMessage.SetActive(false);
            GameObject weightStation = Obj("WeightStation", null, "BoxCollider", "MyNewCityStartBarriers");
            weightStation.GetComponent<MyNewCityStartBarriers>().operationAxis = MyNewCityStartBarriers.OperationAxiss.Y;
            GameObject tollStation = Obj("TollStation", null, "BoxCollider", "MyNewCityStartBarriers", "MyOperateDoorsBarriers");
            tollStation.GetComponent<MyNewCityStartBarriers>().thisPointType = MyNewCityStartBarriers.ThisPointType.TollStation_GotBarriers;
            tollStation.GetComponent<MyNewCityStartBarriers>().operationAxis = MyNewCityStartBarriers.OperationAxiss.Z;
            Transform tollStationBarrier = SceneWiring.Child<Transform>(tollStation.transform, "TollStationBarrier");
            tollStationBarrier.localEulerAngles = new Vector3(0f, 0f, 90f);
            Transform tollBoothBarrier = SceneWiring.Child<Transform>(tollStation.transform, "TollBoothBarrier");
            Transform weightStationBarrier = SceneWiring.Child<Transform>(weightStation.transform, "WeightStationBarrier");
            wiring.Set("MyNewCityStartBarriers.loadingMsg", (c, f) => loading);
            wiring.Set("MyNewCityStartBarriers.ThisDoorOrBarrier", (c, f) => c.gameObject == tollStation ? tollStationBarrier : weightStationBarrier);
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
            BuildGarageCloudMenuAndRejectPurchase(wiring, canvas);

            wiring.Set("CustomizationSceneManager.mainMenuObj", (c, f) => mainMenu);
            wiring.Set("CustomizationSceneManager.allMenusButtons", (c, f) => menuButtons);
            wiring.Set("CustomizationSceneManager.allMenus", (c, f) => menus);
            wiring.Set("CustomizationSceneManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            wiring.Set("MyGameManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            BuildGarageShowroom(wiring, canvas, mainMenu, menus);
        }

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

        // The garage's vehicles, as few as its jobs need: global index, save name, name, price, type (1 truck, 2 semi trailer).
        static readonly (int index, string saveName, string name, int price, int type)[] garageVehicles =
        {
            (0, "tT380", "Volvo VNL 300", 40000, 1), (1, "tT401", "Volvo VNL 640", 60000, 1), (2, "tT422", "Volvo VNL 860", 90000, 1),
            (22, "sT200", "Brenar Dump 28", 15000, 2), (23, "sT202", "Brenar Dump 34", 20000, 2),
        };

        /// <summary>The garage's showroom: the vehicle prefabs that Addressables hand out, the orbit camera and its
        /// target, the profile panel, the owned vehicles list, the buy vehicles menu with its confirm, the sell menu.</summary>
        static void BuildGarageShowroom(SceneWiring wiring, GameObject canvas, GameObject mainMenu, GameObject[] menus)
        {
            // A prefab is out of the scene: inactive and unseen. Its children 2 and 3 are the job-select and for-sale signs.
            var prefabs = garageVehicles.Select(v =>
            {
                GameObject prefab = Obj(v.saveName, null, "VehicleProfiles", "JobVehiclesExtraSettings");
                prefab.hideFlags = HideFlags.HideInHierarchy;
                var profile = prefab.GetComponent<VehicleProfiles>();
                profile.VehiclePriceAsNew = v.price;
                profile.thisVehicleType = v.type;
                profile.vehicleType = v.type == 1 ? MyGameManager.VehicleType.Truck : MyGameManager.VehicleType.Trailer;
                Obj("Body", prefab.transform);
                Label(prefab.transform, "NamePlate", v.name);
                Label(prefab.transform, "SelectSign", "Select for the job").gameObject.SetActive(false);
                Label(prefab.transform, "ForSaleSign", "For sale: $" + v.price).gameObject.SetActive(false);
                prefab.SetActive(false);
                return profile;
            }).ToArray();
            VehicleProfiles[] trucks = prefabs.Where(p => p.thisVehicleType == 1).ToArray(), trailers = prefabs.Where(p => p.thisVehicleType != 1).ToArray();
            string[] saleNames = new string[MyGameManager.vehiclesTotalLenght];
            foreach (var v in garageVehicles) saleNames[v.index] = v.name;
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

            // The back key closes the popups first, then the open menu.
            wiring.Set("CustomizationSceneManager.allMiniMenusToClose", (c, f) => new[] { buyConfirm, sellMenu }.Concat(menus).ToArray());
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
            wiring.Set("JobManager.allJobPointsHolder", (c, f) => points.transform);
            wiring.Set("TestCalculateDistances.routeDistPoints1UniqueNames", (c, f) => new[] { "MedfordDepot", "MedfordDepot", "MedfordDepot", "PortlandPort", "PortlandMarket", "PortlandPort" });
            wiring.Set("TestCalculateDistances.routeDistPoints2UniqueNames", (c, f) => new[] { "PortlandPort", "PortlandMarket", "SalemYard", "SalemYard", "SalemYard", "PortlandMarket" });
            wiring.Set("TestCalculateDistances.allRouteDistances", (c, f) => new[] { 12000, 13500, 21000, 9000, 9800, 1500 });

            string[] cargoNames = { "Logs", "Containers", "Fruit" };
            wiring.Set("MyJobsOrganizer.allCargosMassInKgs", (c, f) => new[] { 18000f, 24000f, 9000f });
            wiring.Set("MyJobsOrganizer.allCargoImageTextures", (c, f) => cargoNames.Select(n => new Texture2D(2, 2) { name = n }).ToArray());
            int cities = mapHubs.Length;
            GameObject[] routeLines = Enumerable.Range(0, cities * cities).Select(i => Obj("RouteLine" + i / cities + "to" + i % cities, prefabs.transform, "MyCityToCityRouteLine")).ToArray();
            wiring.Set("MyJobsOrganizer.allCitiesRouteLinesObj", (c, f) => routeLines);

            // The game's vehicles for the jobs: the level's semi truck (built with the driving objects), a box truck and two
            // trailers; the semi truck's prefab is the truck itself, so a job's copy drives as it does.
            // Each has its parking collider, which the job points and bays detect, and a cargo holder with one object a cargo.
            VehicleProfiles Vehicle(string name, Action<VehicleProfiles> set)
            {
                GameObject vehicle = Obj(name, prefabs.transform, "Rigidbody", "VehicleProfiles");
                Obj("--> ParkingTrigCollObj", vehicle.transform, "BoxCollider");
                GameObject cargoHolder = Obj("CargoHolder", vehicle.transform);
                foreach (string cargoName in cargoNames) Obj(cargoName, cargoHolder.transform);
                var profile = (VehicleProfiles)vehicle.GetComponent(typeof(VehicleProfiles));
                profile.SaveLoadName = name;
                set(profile);
                return profile;
            }
            VehicleProfiles boxTruck = Vehicle("BoxTruck", v => v.truckType = MyGameManager.TruckType.BoxTruck);
            Obj("Semi_Truck_Cabin_Only", boxTruck.transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule");
            Func<VehicleProfiles[]> trucks = () => new[] { GameObject.Find("SemiTruck_PeterBilt579").GetComponent<VehicleProfiles>(), boxTruck };
            VehicleProfiles[] trailers = { Vehicle("FlatbedTrailer", v => v.trailerType = MyGameManager.TrailerType.FlatbedTrailerUnique), Vehicle("BoxTrailer", v => v.trailerType = MyGameManager.TrailerType.BoxTrailerSingle) };
            foreach (VehicleProfiles trailer in trailers) trailer.vehicleType = MyGameManager.VehicleType.Trailer;
            wiring.Set("VehicleProfiles.ConnectedTrailer", (c, f) => null);
            wiring.Set("MyGameManager.allTrucksVProfScripts", (c, f) => trucks());
            wiring.Set("MyGameManager.allTrailersVProfScripts", (c, f) => trailers);
            wiring.Set("MyGameManager.allVehicleNamesSaleInfo", (c, f) =>
            {
                string[] names = new string[MyGameManager.vehiclesTotalLenght];
                names[0] = "PeterBilt 579"; names[1] = "Box Truck"; names[22] = "Flatbed Trailer"; names[23] = "Box Trailer";
                return names;
            });
            wiring.Set("MyGameManager.allTrucksPrefabsRefs", (c, f) => trucks().Select(v => new UnityEngine.AddressableAssets.AssetReference(v.gameObject)).ToArray());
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
            // holding a place for normal and for quick jobs; take, cancel, refresh and close; the job-in-progress message.
            Transform menu = canvas.transform.Find("SelectJobsMenu");
            Label(menu, "Title", "Jobs");
            string[] categories = { "TrailerJobs", "TruckJobs", "QuickJobs" };
            Button[] tabs = categories.Select(n => ButtonWithLabel(menu, n + "Tab", n)).ToArray();
            GameObject[] lists = categories.Select(n => Obj(n + "List", menu)).ToArray();
            for (int i = 0; i < lists.Length; i++) Label(lists[i].transform, "Text", categoryTexts[i]);
            Transform[] holders = categories.Select(n => SceneWiring.Child<Transform>(menu, n + "Tickets")).ToArray();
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

            // Running a job: the parking question, the quick finish, the cargo message; the job-completed screen.
            GameObject parkingQuery = Obj("ParkingQueryMsg", canvas.transform);
            Label(parkingQuery.transform, "Text", "Park here?");
            wiring.Set("JobManager.parkNormalButton", (c, f) => ButtonWithLabel(parkingQuery.transform, "NormalParkingButton", "Normal Parking"));
            wiring.Set("JobManager.parkPerfectButton", (c, f) => ButtonWithLabel(parkingQuery.transform, "PerfectParkingButton", "Perfect Parking"));
            wiring.Set("JobManager.parkingQueryMsg", (c, f) => parkingQuery);
            wiring.Set("JobManager.quicklyFinishTaskButton", (c, f) => ButtonWithLabel(canvas.transform, "FinishParkingButton", "Finish Parking"));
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

        // The garage's menus by their index in CustomizationSceneManager.allMenus, and the scripts on them.
        static readonly string[] garageMenuNames = { "OwnedVehiclesMenu", "BuyVehiclesMenu", "TrailersMenu", "PartsMenu", "PaintMenu", "AttachmentsMenu", "JobsMenu", "BuyAssettsMenu", "ReportMenu" };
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

        /// <summary>The cloud save menu with the XP leaderboard, its Google and Apple managers (CheckAppPlatform turns one
        /// on), closed until opened.</summary>
        static GameObject BuildCloudMenu(SceneWiring wiring, Transform parent)
        {
            GameObject menu = Obj("CloudSaveLoadMenu", parent, "MyCloudSaveManager");
            Label(menu.transform, "Title", "Cloud Save");
            GameObject google = Obj("GoogleCloudManager", menu.transform, "MyGPGSManager");
            GameObject apple = Obj("AppleCloudManager", menu.transform, "MyIosGCCManager");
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
            var cloud = (MyCloudSaveManager)menu.GetComponent(typeof(MyCloudSaveManager));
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
