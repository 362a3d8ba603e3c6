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
        public const int LevelScene = 0;
        public static readonly string[] Names = { "LevelScene" };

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

        static void BuildLevelScene(SceneWiring wiring)
        {
            GameObject general = Obj("General", null, "MySingletonScript");
            Obj("MonetizationManager", general.transform, "MyMonetizationManager");
            Obj("SoundManager", general.transform, "SoundManager", "DynamicSoundController");
            Obj("IAPManager", general.transform, "MyIAPManager");
            GameObject cloudSave = Obj("CloudSaveManager", general.transform, "MyCloudSaveManager");
            Obj("GoogleCloudManager", cloudSave.transform, "MyGPGSManager");
            GameObject settingsMenu = Obj("SettingsMenu", general.transform, "SettingsMenu");
            Obj("SignInMenu", settingsMenu.transform, "UserSignInMenu");
            settingsMenu.SetActive(false);

            GameObject canvas = Obj("Canvas", null);

            // The profile menu is open in the scene; DoFreshSceneSetup closes it and the first-time setup opens it.
            GameObject profileMenu = Obj("EditPlayerProfileMenu", canvas.transform);
            Label(profileMenu.transform, "Title", "Player Profile");
            Label(profileMenu.transform, "NameLabel", "Nickname");
            var nameInput = SceneWiring.Child<InputField>(profileMenu.transform, "PlayerNameInput");
            nameInput.textComponent = Label(nameInput.transform, "Text", "");
            var saveProfile = ButtonWithLabel(profileMenu.transform, "SaveProfileButton", "Save");
            var photoButton = ButtonWithLabel(profileMenu.transform, "ProfilePhotoButton", "Photo");
            var photo = SceneWiring.Child<RawImage>(profileMenu.transform, "ProfilePhoto");

            GameObject languageMenu = Obj("LanguageMenu", canvas.transform);
            Label(languageMenu.transform, "Title", "Select Language");
            Button[] languageButtons = languageNames.Select(n => ButtonWithLabel(languageMenu.transform, n, n)).ToArray();
            languageMenu.SetActive(false);

            // The menus are closed until the game opens them.
            foreach (string menu in new[] { "SelectJobsMenu", "PauseMenu", "JobCompletedMenu", "BuyAssettsMenu" })
                Obj(menu, canvas.transform, menu).SetActive(false);
            Obj("AssettsListMenu", GameObject.Find("Canvas").transform.Find("BuyAssettsMenu"), "AssettsListMenu");

            // The profile menu script sits on the game manager's object, which it takes with GetComponent.
            Obj("GameManager", null, "MyGameManager", "MyAdsManager", "PlayerProfileMenu");
            Obj("AppController", null, "MyAppControllerScript");
            Obj("Jobs", null, "JobManager", "MyJobsOrganizer", "TestCalculateDistances");
            Obj("Navigation", null, "BoxCollider", "MyNavigationManager", "MyMinimapRoutes");
            Obj("MinimapCamera", null, "Camera", "MyMinimapCamera");
            Obj("Cameras", null, "MyCameraChanger");
            // The driver on foot, moved by the two on-screen joysticks.
            Obj("Driver", null, "Rigidbody", "CapsuleCollider", "PELLANOR.Common.Vehicles.Vehicle", "MyVehicleInputController", "MyTruckDriver");
            GameObject joysticks = Obj("DriverJoysticks", canvas.transform);
            GameObject moveJoystick = Obj("MoveDriverJoystick", joysticks.transform, "MyJoystick");
            GameObject rotateJoystick = Obj("RotateDriverJoystick", joysticks.transform, "MyJoystick");
            wiring.Set("MyTruckDriver.DriverJoysticksObj", (c, f) => joysticks);
            wiring.Set("MyTruckDriver.MoveDriverJoystick", (c, f) => moveJoystick.GetComponent(f.FieldType));
            wiring.Set("MyTruckDriver.RotateDriverJoystick", (c, f) => rotateJoystick.GetComponent(f.FieldType));
            wiring.Set("MyGameManager.EditPlayerProfileMenuObj", (c, f) => profileMenu);
            wiring.Set("MyGameManager.playerLanguageSelectionMenu", (c, f) => languageMenu);
            wiring.Set("MyGameManager.playerLanguageSelectionMenuButts", (c, f) => languageButtons);
            wiring.Set("PlayerProfileMenu.EditPlayerNameInpField", (c, f) => nameInput);
            wiring.Set("PlayerProfileMenu.SavePlayerNameAndPhotoButt", (c, f) => saveProfile);
            wiring.Set("PlayerProfileMenu.EditPlayerProfPhotoButt", (c, f) => photoButton);
            wiring.Set("PlayerProfileMenu.profilePhotoRawImageObj", (c, f) => photo);
        }
    }
}
