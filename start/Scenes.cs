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

            Obj("AppController", null, "MyAppControllerScript", "NetworkInterfaceNew");
            Obj("Environment", null, "EnviorenmentalSettings", "VehiclesManager");
            Obj("Jobs", null, "JobManager", "MyJobsOrganizer", "TestCalculateDistances");
            BuildJobsObjects(wiring, canvas);
            // The job vehicles have the attachment slots that the garage's have.
            foreach (VehicleProfiles jobVehicle in Host.AllObjects().First(g => g.name == "Prefabs").GetComponentsInChildren<VehicleProfiles>(true))
                AddAttachmentSlots(jobVehicle.gameObject, jobVehicle.vehicleType != MyGameManager.VehicleType.Trailer);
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

            wiring.Set("CustomizationSceneManager.mainMenuObj", (c, f) => mainMenu);
            wiring.Set("CustomizationSceneManager.allMenusButtons", (c, f) => menuButtons);
            wiring.Set("CustomizationSceneManager.allMenus", (c, f) => menus);
            wiring.Set("CustomizationSceneManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            wiring.Set("MyGameManager.allShowPlayerCashTexts", (c, f) => cashTexts);
            BuildGarageShowroom(wiring, canvas, mainMenu, menus);
            BuildPartsAndAttachments(wiring, canvas, menus);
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

            vehicle.AddComponent<MyVehicleActiveAttachments>();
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
            Painted(Obj("--> HeadLights", root), "HeadLightGlass");
            Transform interior = Obj("Interior", root).transform;
            foreach (var section in truckIntAttachments)
            {
                GameObject holder = Obj(section.Key, interior);
                Painted(holder, section.Key + "Paint", section.Key + "WoodPaint").sharedMaterials[1].color = new Color(0.5f, 0.3f, 0.1f);
                for (int i = 0; i < section.Value.Length; i++)
                    Part(holder.transform, section.Value[i], i == 0, section.Key + "Paint").AddComponent<MyInstalledAttachment>().IndexOflDBAttachment = i;
            }
        }

        static readonly string[] rimKinds = { "Steel", "Chrome", "Gold" }, boltKinds = { "Plain", "Spiked" }, tyreArtKinds = { "Plain", "Flame" };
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
            GameObject colourMenu = Obj("AttachmentsColourMenu", canvas.transform, "MyColourPicker");
            colourMenu.SetActive(false);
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
                wiring.Set(name + ".attachmentsColourMenu", (c, f) => colourMenu);
                wiring.Set(name + ".attachmentsColourMenuScript", (c, f) => colourMenu.GetComponent(f.FieldType));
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
                    var part = (MyVehiclePart)ButtonWithLabel(menu.transform, kind.parts[i].Replace(" ", "") + "Button", kind.parts[i]).gameObject.AddComponent(SceneWiring.GameAssembly.GetType(kind.script));
                    part.Price = 2000 + 4000 * i;
                    part.TotalLifeSpan = 100000f;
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

            // The game's vehicles for the jobs: a semi truck, a box truck and two trailers.
            // Each has its parking collider, which the job points and bays detect; all but the semi truck have a cargo
            // holder with one object a cargo.
            VehicleProfiles Vehicle(string name, Action<VehicleProfiles> set)
            {
                GameObject vehicle = Obj(name, prefabs.transform, "Rigidbody", "VehicleProfiles");
                Obj("--> ParkingTrigCollObj", vehicle.transform, "BoxCollider");
                if (name != "SemiTruck")
                {
                    GameObject cargoHolder = Obj("CargoHolder", vehicle.transform);
                    foreach (string cargoName in cargoNames) Obj(cargoName, cargoHolder.transform);
                }
                var profile = (VehicleProfiles)vehicle.GetComponent(typeof(VehicleProfiles));
                profile.SaveLoadName = name;
                set(profile);
                return profile;
            }
            VehicleProfiles[] trucks = { Vehicle("SemiTruck", v => v.truckType = MyGameManager.TruckType.SemiTruck), Vehicle("BoxTruck", v => v.truckType = MyGameManager.TruckType.BoxTruck) };
            Obj("Semi_Truck_Cabin_Only", trucks[1].transform, "PELLANOR.VehiclePhysics2.Modules.Trailer.TrailerModule");
            VehicleProfiles[] trailers = { Vehicle("FlatbedTrailer", v => v.trailerType = MyGameManager.TrailerType.FlatbedTrailerUnique), Vehicle("BoxTrailer", v => v.trailerType = MyGameManager.TrailerType.BoxTrailerSingle) };
            foreach (VehicleProfiles trailer in trailers) trailer.vehicleType = MyGameManager.VehicleType.Trailer;
            wiring.Set("VehicleProfiles.ConnectedTrailer", (c, f) => null);
            wiring.Set("MyGameManager.allTrucksVProfScripts", (c, f) => trucks);
            wiring.Set("MyGameManager.allTrailersVProfScripts", (c, f) => trailers);
            wiring.Set("MyGameManager.allTrucksPrefabsRefs", (c, f) => trucks.Select(v => new UnityEngine.AddressableAssets.AssetReference(v.gameObject)).ToArray());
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
    }
}
