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
            BuildGarageCloudMenuAndRejectPurchase(wiring, canvas);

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
