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
        }

        /// <summary>The two garages' delivery bays, two for trucks and two for trailers each, which a new player's
        /// record lists; both garages are in the garage scene.</summary>
        static void BuildGarageBays(SceneWiring wiring)
        {
            var bayTypes = new[] { MyGameManager.VehicleType.Truck, MyGameManager.VehicleType.Truck, MyGameManager.VehicleType.Trailer, MyGameManager.VehicleType.Trailer };
            Transform[] holders = new Transform[2];
            for (int g = 0; g < holders.Length; g++)
            {
                holders[g] = Obj("Garage" + g + "DelBays", null).transform;
                for (int b = 0; b < bayTypes.Length; b++) Obj("DelBay" + b, holders[g], "DelBayType").GetComponent<DelBayType>().bayUsedFor = bayTypes[b];
            }
            wiring.Set("MyGameManager.allGaragesDelBayPointsHolders", (c, f) => holders);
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

        static readonly string[] tutorialSlideTexts = { "Welcome, driver! What is your name?", "Drive with the wheel and the pedals.", "Deliver the cargo to earn cash and XP." };

        // The garage's menus by their index in CustomizationSceneManager.allMenus, and the scripts on them.
        static readonly string[] garageMenuNames = { "OwnedVehiclesMenu", "BuyVehiclesMenu", "TrailersMenu", "PartsMenu", "PaintMenu", "AttachmentsMenu", "JobsMenu", "BuyAssettsMenu", "ReportMenu" };
        static readonly System.Collections.Generic.Dictionary<string, string[]> garageMenuScripts = new System.Collections.Generic.Dictionary<string, string[]>
        {
            { "BuyVehiclesMenu", new[] { "MyBuyVehiclesMenu" } }, { "BuyAssettsMenu", new[] { "BuyAssettsMenu" } },
        };
    }
}
