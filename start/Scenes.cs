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
            BuildNavigationObjects(wiring, canvas);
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

        /// <summary>The player truck's cameras with the camera button, a touch test camera and an orbit camera; the minimap: its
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

            // The cameras sit two levels under the truck's vehicle controller, in the changer's list; index 9 is the cab's.
            GameObject truck = GameObject.Find("StandInTruck");
            var truckController = truck.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
            ((VehicleProfiles)truck.AddComponent(typeof(VehicleProfiles))).truckType = MyGameManager.TruckType.SemiTruck;
            Transform cameraList = GameObject.Find("Cameras").transform;
            cameraList.name = "MyMainCamerasList";
            cameraList.SetParent(truck.transform, false);
            Camera[] cameras = Enumerable.Range(0, 10).Select(i => Obj(i == 9 ? "Cabin_Cam" : "Cam" + i, cameraList, "Camera", "MyVehicleCamera").GetComponent<Camera>()).ToArray();
            for (int i = 1; i < cameras.Length; i++) cameras[i].gameObject.SetActive(false);
            wiring.Set("MyCameraChanger.parentVCScript", (c, f) => truckController);
            wiring.Set("MyCameraChanger.MyCameras", (c, f) => cameras);
            wiring.Set("MyCameraChanger.InteriorItemsObj", (c, f) => Obj("InteriorItems", truck.transform));
            var changer = (MyCameraChanger)cameraList.GetComponent(typeof(MyCameraChanger));
            Button cameraButton = ButtonWithLabel(canvas.transform, "ChangeCameraButton", "Camera");
            cameraButton.onClick.AddListener(() => changer.DisableAllCameras(0));
            cameraButton.onClick.AddListener(() => changer.EnableNextOrSelectedCamera(99));
            Obj("TestCamera", null, "Camera", "CameraTest");
            wiring.Set("CameraTest.target", (c, f) => truckController);
            wiring.Set("CameraTest.targetTransform", (c, f) => truck.transform);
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

            // The roads: waypoints joined both ways, each id its place in the route finder's table; the job points, two fuel
            // pumps and a yard beside them.
            Vector3[] roadPoints = { new Vector3(0f, 0f, -50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 100f), new Vector3(0f, 0f, 200f),
                new Vector3(100f, 0f, 100f), new Vector3(200f, 0f, 100f), new Vector3(200f, 0f, -100f), new Vector3(-100f, 0f, 200f) };
            int[][] roads = { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 2, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 3, 7 } };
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
            escort.transform.position = new Vector3(20f, 0f, -40f);
            escort.GetComponent<BoxCollider>().isTrigger = true;
            var escortBody = escort.GetComponent<Rigidbody>();
            escortBody.mass = 3000f;
            escortBody.drag = 0.5f;
            Vector3[] wheelPlaces = { new Vector3(-1f, 0f, 1.5f), new Vector3(1f, 0f, 1.5f), new Vector3(-1f, 0f, -1.5f), new Vector3(1f, 0f, -1.5f) };
            WheelCollider[] wheels = wheelPlaces.Select((p, i) => SceneWiring.Child<WheelCollider>(escort.transform, "Wheel" + i)).ToArray();
            for (int i = 0; i < wheels.Length; i++) wheels[i].transform.localPosition = wheelPlaces[i];
            Transform[] sensors = new[] { -1f, 0f, 1f }.Select((x, i) => SceneWiring.Child<Transform>(escort.transform, "Sensor" + i)).ToArray();
            for (int i = 0; i < sensors.Length; i++) sensors[i].localPosition = new Vector3(i - 1f, 0.5f, 2.6f);
            Transform[] escortRoute = { At("EscortRoute0", new Vector3(20f, 0f, 0f)), At("EscortRoute1", new Vector3(20f, 0f, 50f)), At("EscortRoute2", new Vector3(-20f, 0f, 50f)) };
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

            // A garage with a truck bay and a trailer bay, each recording what stands in it.
            GameObject garage = Obj("Garage0", null);
            GameObject bays = Obj("DelBays", garage.transform);
            foreach (var (name, type) in new[] { ("TruckBay", MyGameManager.VehicleType.Truck), ("TrailerBay", MyGameManager.VehicleType.Trailer) })
                ((DelBayType)Obj(name, bays.transform, "BoxCollider", "DelBayType", "DeliveryBayCheck").GetComponent(typeof(DelBayType))).bayUsedFor = type;
            wiring.Set("MyGameManager.allGaragesDelBayPointsHolders", (c, f) => new[] { bays.transform });
            wiring.Set("MyGameManager.allGaragesDriverDefPosRotPoints", (c, f) => new[] { garage.transform });
            wiring.Set("MyGameManager.allGaragesSceneIndexes", (c, f) => new[] { LevelScene });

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
