/*
 * Builds the game's three scenes in code and registers each builder with Engine under its scene
 * name, so that Engine.LoadScene can run it. A builder only creates objects, components, tags and
 * inspector values. Engine holds back Awake while a builder runs, so every field set here is in
 * place before any script wakes, and the scripts then wake in the order their components were
 * added. The static ui field links the parts: BuildUi sets it to the new canvas's UiManager, and
 * every Btn made afterwards wires its click to it, so BuildUi must run before any Btn. Names and
 * tags matter because the player host looks objects up by them.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built in code because scene files are not part of the project: only the objects,
/// names, tags and inspector values that the scripts look up.
/// </summary>
public static class SceneSetup
{
    /// <summary>
    /// Set by BuildUi. Btn and the level buttons copy it into a local before making their listener,
    /// so each listener keeps the UiManager of the canvas it was built in even after a later scene
    /// replaces this field.
    /// </summary>
    static UiManager ui;

    public static void Register()
    {
        Engine.Register(Scenes.MainMenu, BuildMainMenu);
        // The level-select scene is only the UI, with its level grid, plus the music.
        Engine.Register(Scenes.SelectLevel, () => { BuildUi(true); BuildMusic(); });
        Engine.Register(Scenes.Scene1, BuildGamePlay);
    }

    /// <summary>
    /// Tags default to "Untagged". SetParent with false keeps local values, so the position set
    /// afterwards is relative to the parent, or in world space when there is no parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position = default(Vector3), string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static Transform Panel(string name, Transform parent) { return Make(name, parent).transform; }

    static Button Btn(string name, Transform parent)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        UiManager manager = ui;
        // The listener hands over the button itself, so one UiManager method serves every button
        // made here.
        button.onClick.AddListener(() => manager.FncBtnPress(button));
        return button;
    }

    static Text Txt(string name, Transform parent) { return Make(name, parent).AddComponent<Text>(); }

    static Image Img(string name, Transform parent) { return Make(name, parent).AddComponent<Image>(); }

    /// <summary>
    /// Every call here uses Collider itself as T; isTrigger true makes the shape a trigger, which
    /// reports overlaps instead of blocking.
    /// </summary>
    static T Collider<T>(GameObject go, Vector3 size, bool isTrigger = false) where T : Collider
    {
        T box = go.AddComponent<T>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    #region Scenes
    static void BuildMainMenu()
    {
        BuildUi(false);
        BuildMusic();
        Make("GAv3", null).AddComponent<GoogleAnalyticsV3>();
        Make("AdmobAdAgent", null).AddComponent<AdmobAdAgent>();
        GameObject car = Make("ShowroomCar", null);
        car.AddComponent<GRCamRotate>();
        // The camera starts 2 up and 6 back from the origin, where the showroom car stands, and is
        // given that car as its target.
        Make("ShowroomCamera", null, new Vector3(0f, 2f, -6f)).AddComponent<CameraRotate>().Target = car;
    }

    static void BuildGamePlay()
    {
        // Made first, so VehicleManager shows the saved picks before the cars' own Starts look for each other.
        GameObject controller = Make("GameController", null, default(Vector3), Tags.GameController);
        controller.AddComponent<TouchInputManager>();
        controller.AddComponent<ScManager>();
        // ScManager's Awake reads PlayerVehicles and EnemyVehicles from this component. The arrays
        // are filled further down, which works only because no Awake runs until the whole builder
        // has returned.
        VehicleManager vehicles = controller.AddComponent<VehicleManager>();
        BuildUi(false);
        BuildMusic();
        // One clip of each kind is shared by every car that uses it.
        AudioClip horn = new AudioClip("Horn"), nitroSound = new AudioClip("Nitro");

        // Three player cars; ScManager indexes this array with the saved player-vehicle pick, so a
        // pick outside 0 to 2 falls outside it.
        vehicles.PlayerVehicles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Make("PlayerCar (" + (i + 1) + ")", null, new Vector3(0f, 0.5f, 0f), Tags.VehiclePlayer);
            // A yaw of 180 turns the car's forward from +z to -z, toward the package at z -15 and
            // the enemy cars at z -30.
            car.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            car.AddComponent<Rigidbody>();
            car.AddComponent<AudioSource>();
            car.AddComponent<VehicleController>();
            car.AddComponent<RigidbodyPause>();
            car.AddComponent<VehicleHandlerPlayer>();
            VehicleNitro nitro = car.AddComponent<VehicleNitro>();
            nitro.NitroSound = nitroSound;
            nitro.NitroBoosters = new[] { Make("Booster (1)", car.transform, new Vector3(-0.5f, 0f, -2f)), Make("Booster (2)", car.transform, new Vector3(0.5f, 0f, -2f)) };
            Make("PackagePosition", car.transform, new Vector3(0f, 1f, -1f));
            Collider<Collider>(Make("Body", car.transform, default(Vector3), Tags.Player), new Vector3(2f, 1f, 4f));
            vehicles.PlayerVehicles[i] = car;
        }

        // Five enemy cars, all made at the same spot; ScManager picks one by the saved enemy pick,
        // so that pick must lie in 0 to 4.
        vehicles.EnemyVehicles = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject car = Make("EnemyCar (" + (i + 1) + ")", null, new Vector3(0f, 0.5f, -30f), Tags.VehicleEnemy);
            car.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            car.AddComponent<Rigidbody>();
            Collider<Collider>(car, new Vector3(2f, 1f, 4f));
            car.AddComponent<SAICSmartAICar>();
            VehicleHandlerEnemy enemy = car.AddComponent<VehicleHandlerEnemy>();
            enemy.DamagePerHit = 5f;
            // Each enemy gets its own containers named after its number; no points are placed in
            // them here.
            enemy.PathHandler.WayPointsContainer = Make("WayPoints (" + (i + 1) + ")", null);
            enemy.PathHandler.BrakePointsContainer = Make("BrakePoints (" + (i + 1) + ")", null);
            GameObject detonation = Make("Detonator-Base", car.transform);
            detonation.AddComponent<ObjectDestroyer>().LifeTime = 2f;
            // Made inactive, so its ObjectDestroyer does not wake until the object is switched on,
            // at which point Engine wakes it.
            detonation.SetActive(false);
            vehicles.EnemyVehicles[i] = car;
        }

        // ScManager.Awake later sets this controller's target to the chosen player car.
        GameObject mainCamera = Make("Main Camera", null, new Vector3(0f, 3f, 8f), Tags.MainCamera);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<VehicleCameraController>();
        GameObject arrow = Make("DirectionalArrow", null);
        arrow.AddComponent<DirectionalArrow>();
        Make("ArrowMesh", arrow.transform).AddComponent<MeshRenderer>();

        Collider<Collider>(Make("Ground", null, new Vector3(0f, -0.5f, 0f), Tags.Ground), new Vector3(400f, 1f, 400f));
        GameObject water = Make("Water", null, new Vector3(0f, 0.5f, 40f), Tags.Water);
        // A trigger, so cars are not stopped by the water; WaterTrigger sits on the same object as
        // the trigger.
        Collider<Collider>(water, new Vector3(40f, 2f, 10f), true);
        water.AddComponent<WaterTrigger>();

        GameObject package = Make("Package", null, new Vector3(0f, 0.5f, -15f), Tags.Package);
        package.AddComponent<Rigidbody>();
        Collider<Collider>(package, Vector3.one, true);
        package.AddComponent<ObjectCollect>();
        PackagesContainer packages = Make("PackagesContainer", null).AddComponent<PackagesContainer>();
        packages.Package = package;
        // The single package is both the container's Package and its only list entry.
        packages.Packages.Add(package.transform);

        BuildTraffic(horn);

        GameObject zone = Make("ShowZone", null, new Vector3(0f, 0.5f, -8f));
        Collider<Collider>(zone, new Vector3(6f, 2f, 4f), true);
        zone.AddComponent<ShowBasedOnPlayer>();
        Make("ZoneMesh", zone.transform).AddComponent<MeshRenderer>();
        GameObject marker = Make("Marker", null, new Vector3(10f, 1f, -15f));
        marker.AddComponent<ObjectRotator>();
        marker.AddComponent<ObjectScaler>().ScaleType = ObjectScaler.ScaleTypes.ScalePingPong;
        Make("Sparks", null, new Vector3(5f, 0.5f, -5f)).AddComponent<ObjectDestroyer>().DestroyMode = ObjectDestroyer.DestroyModes.Destroy;
    }
    #endregion

    #region Parts
    /// <summary>The traffic car on a square loop of linked path points, to one side of the chase.</summary>
    static void BuildTraffic(AudioClip horn)
    {
        // The path points are children of the AiPath object, one at each corner of a 40-unit
        // square that spans x 40 to 80 and z 0 to 40, to the side of the chase.
        Transform path = Make("AiPath", null).AddComponent<AiPath>().transform;
        Vector3[] corners = { new Vector3(40f, 0f, 0f), new Vector3(40f, 0f, 40f), new Vector3(80f, 0f, 40f), new Vector3(80f, 0f, 0f) };
        AiPathPoints[] points = new AiPathPoints[corners.Length];
        for (int i = 0; i < corners.Length; i++) points[i] = Make("AiPathPoint (" + (i + 1) + ")", path, corners[i]).AddComponent<AiPathPoints>();
        // Each point links to the next and the last links back to the first: with four corners, (i
        // + 1) % 4 gives 1, 2, 3, 0, which closes the loop.
        for (int i = 0; i < corners.Length; i++) points[i].LinkedPathPoints.Add(points[(i + 1) % corners.Length].transform);

        // The car starts on the first corner, which is also the first point it is sent to.
        GameObject car = Make("TrafficCar", null, new Vector3(40f, 0.5f, 0f));
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<RigidbodyPause>();
        Collider<Collider>(Make("Trigger", car.transform), new Vector3(2f, 1f, 4f), true);
        Make("WheelCollider", car.transform, new Vector3(0f, -0.2f, 1.2f)).AddComponent<WheelCollider>();
        // The wheel mesh shares the wheel collider's local position and is the only wheel handed
        // to the follower.
        Transform wheel = Make("WheelMesh", car.transform, new Vector3(0f, -0.2f, 1.2f)).transform;
        SimpleCarAiPointFollow traffic = car.AddComponent<SimpleCarAiPointFollow>();
        traffic.PathPoint = points[0].transform;
        traffic.MaxSpeed = 8f;
        traffic.Acceleration = 4f;
        traffic.HornSound = horn;
        traffic.Wheels = new[] { wheel };
    }

    static void BuildMusic()
    {
        // Tagged GameAudio, the tag the player host uses to find and report the music.
        GameObject music = Make("GameAudio", null, default(Vector3), Tags.GameAudio);
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = new AudioClip("Music");
        source.Play();
        music.AddComponent<Immortal>();
    }

    /// <summary>The one UI of every scene, as one prefab would be.</summary>
    static void BuildUi(bool withLevels)
    {
        // Sets ui before the first Btn below, which needs it.
        GameObject canvas = Make("Canvas", null, default(Vector3), Tags.Canvas);
        ui = canvas.AddComponent<UiManager>();
        // One chained assignment turns on all three HUD parts.
        ui.ShowMissionWatch = ui.ShowFuelBar = ui.ShowSpeedometer = true;
        ui.AudioButtonClick = new AudioClip("Click");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<AudioSource>();
        Transform main = Panel("Pnl_Main", canvas.transform);

        Transform menu = Panel("Pnl_MainMenu", main);
        Btn("Btn_ScSelectLevel", menu);
        Btn("Btn_MoreGames", menu);

        Transform select = Panel("Pnl_SelectLevel", main);
        Btn("Btn_ScMainMenu", select);
        Btn("Btn_ScGamePlay", select);
        Btn("Btn_ShowPnlSelectVehicle", select);
        Transform chooser = Panel("Pnl_SelectVehicle", select);
        // Three pick buttons, one for each player car built in the gameplay scene.
        for (int i = 1; i <= 3; i++) Btn("Btn_PlayerVehicle (" + i + ")", chooser);
        Btn("Btn_HidePnlSelectVehicle", chooser);
        // Only the level-select scene gets the level grid.
        if (withLevels)
        {
            Transform content = Panel("Pnl_Content", select);
            for (int i = 1; i <= Values.NumberOfLevels; i++)
            {
                // Level buttons are not made through Btn: their click calls FncLoadLevel with the
                // button's transform instead of FncBtnPress.
                Button level = Make("Btn_Level (" + i + ")", content).AddComponent<Button>();
                Img("Img_Level", level.transform);
                Img("Img_Lock", level.transform);
                UiManager manager = ui;
                level.onClick.AddListener(() => manager.FncLoadLevel(level.transform));
            }
        }

        Transform play = Panel("Pnl_GamePlay", main);
        Transform hud = Panel("Pnl_Holder", play);
        Img("Img_FuelCurFg", Panel("Pnl_FuelBar", hud));
        Txt("Txt_MisisonTime", Panel("Pnl_MissionWatch", hud));
        Txt("Txt_Speedometer", Panel("Pnl_Speedometer", hud));
        Img("Img_DistFg", hud);
        Img("Img_EnemyHealthFg", hud);
        Img("Img_NitroFgFill", hud);
        Panel("Pnl_VehAclControls", hud);
        Transform pads = Panel("Pnl_VehBtnControls", hud);
        // Race and Reverse set the Vertical axis to positive and negative, Left and Right set
        // Horizontal to negative and positive, and Handbrake sets a positive Handbrake value.
        Pad("Btn_Race", pads, AxisTouchButton.AxisTypes.Vertical, AxisTouchButton.AxisValues.Positive);
        Pad("Btn_Reverse", pads, AxisTouchButton.AxisTypes.Vertical, AxisTouchButton.AxisValues.Negative);
        Pad("Btn_Left", pads, AxisTouchButton.AxisTypes.Horizontal, AxisTouchButton.AxisValues.Negative);
        Pad("Btn_Right", pads, AxisTouchButton.AxisTypes.Horizontal, AxisTouchButton.AxisValues.Positive);
        Pad("Btn_Handbrake", pads, AxisTouchButton.AxisTypes.Handbrake, AxisTouchButton.AxisValues.Positive);
        // Nitro is neither an axis pad nor wired through Btn.
        Make("Btn_Nitro", pads).AddComponent<ButtonPressedDown>();
        foreach (string name in new[] { "Btn_Pause", "Btn_ChangeCameraView", "Btn_ResetVehicle", "Btn_RespawnVehicle", "Btn_ChangeController" }) Btn(name, hud);
        Txt("Txt_WaterFellInfo", hud);
        Txt("Txt_VehicleRespawnInfo", hud);
        Txt("Txt_MissionStartTimer", Panel("Pnl_PlayerControlsDelay", play));

        Transform complete = Panel("Pnl_MissionComplete", main);
        Txt("Txt_MissionComplete", complete);
        Txt("Txt_MissionResult", complete);
        Txt("Txt_Ad", complete);
        Panel("Pnl_ButtonsPass", complete);
        Panel("Pnl_ButtonsFail", complete);
        Transform passed = Panel("Pnl_MissionPassBtns", complete);
        // Btn_MissionSelect and Btn_ScMainMenu repeat names used in other panels; the player
        // host's click presses the first shown one in creation order.
        foreach (string name in new[] { "Btn_NextMission", "Btn_MissionSelect", "Btn_ScMainMenu" }) Btn(name, passed);
        Transform failed = Panel("Pnl_MissionFailBtns", complete);
        foreach (string name in new[] { "Btn_SaveMe", "Btn_MissionSelect", "Btn_ScMainMenu" }) Btn(name, failed);
        Make("Img_IasAdvert", complete).AddComponent<IAS_Handler>();

        Transform pause = Panel("Pnl_Pause", main);
        Btn("Btn_Resume", pause);
        Btn("Btn_ScMainMenu", pause);
        Panel("Pnl_Settings", main);
        Panel("Pnl_Tutorial", main);
        Transform quit = Panel("Pnl_Quit", main);
        foreach (string name in new[] { "Btn_QuitYes", "Btn_QuitNo", "Btn_RateUs" }) Btn(name, quit);
        Transform fuel = Panel("Pnl_Fuel", main);
        Image refill = Img("Img_FuelRefillHolder", fuel);
        Img("Img_FuelRefillFg", refill.transform);
        Txt("Txt_FuelRefill", refill.transform).text = "Refuelling";
        Transform fuelButtons = Panel("Pnl_FuelButtons", fuel);
        Btn("Btn_FuelFull", fuelButtons);
        Btn("Btn_RestartMission", fuelButtons);
        Transform controllers = Panel("Pnl_Controller", main);
        Btn("Btn_ControllerAccelerometer", controllers);
        Btn("Btn_ControllerButtons", controllers);
        Transform advert = Panel("Pnl_AdvertLoading", main);
        advert.gameObject.AddComponent<AdvertLoadingHandler>();
        Txt("Txt_Interstitial", advert);
        Panel("Pnl_RateUs", main);

        // Made last under Pnl_Main; its black Image is what the player host reports as the fader.
        GameObject fader = Make("Pnl_SceneFader", main);
        fader.AddComponent<Image>().color = Color.black;
        fader.AddComponent<SceneFader>();
        // A second object named Pnl_Holder besides the HUD's, so a lookup by that name can find
        // either one.
        Transform holder = Panel("Pnl_Holder", fader.transform);
        Img("Img_Loading", holder);
        Txt("Txt_Loading", Panel("Text_Holder", holder));
    }

    static void Pad(string name, Transform parent, AxisTouchButton.AxisTypes axisType, AxisTouchButton.AxisValues axisValue)
    {
        AxisTouchButton pad = Make(name, parent).AddComponent<AxisTouchButton>();
        pad.AxisType = axisType;
        pad.AxisValue = axisValue;
    }
    #endregion
}
