/*
 * Plays the game through a scripted host, one test per job: each test opens the menu, a scene or a
 * chase, then clicks, touches, lifts or keys named objects, moves time on with host.Wait, and
 * asserts on panels, texts, fill bars, saved preferences, Time.timeScale, console output and
 * transforms. Because checks are timed by host.Wait, the waits encode the game's countdowns,
 * fades, refills and speeds, and changing any of these shifts which assertions hold.
 * UiManager.Instance and ScManager.Instance are read and set directly to reach state the screen
 * does not show.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

/// <summary>One test for each job in JOBS.md, driven as a player would.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Printed captures console output while its action runs, so the analytics line is read from
    /// that text; the fader starts opaque black and is gone a second later.
    /// </summary>
    [Fact]
    public void Job01_GameOpensOnMainMenu()
    {
        string printed = Printed(() =>
        {
            Menu();
            Assert.Contains("Fader: RGBA(0, 0, 0, 1)", host.Screen());
            host.Wait(1);
        });
        string screen = host.Screen();
        Assert.Contains("Panels: Pnl_Main, Pnl_MainMenu,", screen);
        Assert.DoesNotContain("Pnl_SelectLevel", screen);
        Assert.DoesNotContain("Fader:", screen);
        Assert.Contains("Music: volume 1, playing", screen);
        Assert.Contains("Analytics screen: Main Menu", printed);
        Assert.Equal("YOUR_GA_TRACKING_ID", GoogleAnalyticsV3.instance.androidTrackingCode);
        Assert.Equal("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID", UnityEngine.Object.FindObjectOfType<AdmobAdAgent>().interstitialAdUnitIdAndroid);
        Assert.Equal("YOUR_ADCOLONY_APP_ID", AdColony.AppId);
    }

    /// <summary>
    /// With no advert, the scene changes within 0.1 seconds of the click. With an interstitial
    /// ready, Pnl_AdvertLoading shows, nothing prints for 1.9 seconds, the ad shows by 2.1 seconds,
    /// and the scene changes between 2.9 and 3.1 seconds.
    /// </summary>
    [Fact]
    public void Job02_SceneChangeGoesThroughTheFader()
    {
        Menu();
        host.Wait(1);
        host.Click("Btn_ScSelectLevel");
        Assert.Equal("Loading", Text("Txt_Loading"));
        host.Wait(0.1f);
        Assert.Equal(Scenes.SelectLevel, Application.loadedLevelName);

        host.Wait(1);
        UiManager.Instance.FncStatusAdmobInterstitialAd(true);
        string printed = Printed(() =>
        {
            host.Click("Btn_ScGamePlay");
            Assert.True(Shown("Pnl_AdvertLoading"));
            host.Wait(1.9f);
        });
        // An empty string means nothing at all was printed, not only that no advert line was.
        Assert.Equal("", printed);
        printed = Printed(() => host.Wait(0.2f));
        Assert.Contains("showing an interstitial", printed);
        host.Wait(0.8f);
        Assert.Equal(Scenes.SelectLevel, Application.loadedLevelName);
        host.Wait(0.2f);
        Assert.Equal(Scenes.Scene1, Application.loadedLevelName);
    }

    /// <summary>
    /// Level buttons count from one and UnlockedLevelId from zero: an id of 2 leaves Btn_Level (3)
    /// open and Btn_Level (4) locked. A button's second child is inactive when it is open and
    /// active when it is locked.
    /// </summary>
    [Fact]
    public void Job03_LevelSelectLocksLevelsPastTheUnlockedOne()
    {
        Load(Scenes.SelectLevel, (Prefs.UnlockedLevelId, 2));
        host.Wait(0.1f);
        string screen = host.Screen();
        Assert.Contains("Btn_Level (3),", screen);
        Assert.Contains("Btn_Level (4) (locked)", screen);
        Assert.False(Find("Btn_Level (3)").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Find("Btn_Level (20)").transform.GetChild(1).gameObject.activeSelf);
        // Click returns a refusal message instead of pressing a button that is not interactable.
        Assert.Equal("Btn_Level (4) is not interactable", host.Click("Btn_Level (4)"));
    }

    /// <summary>
    /// Vehicle buttons are off by one in the same way: IdPlayerVehicle 2 selects Btn_PlayerVehicle
    /// (3), and clicking Btn_PlayerVehicle (2) saves 1. Once the level loads, exactly two active
    /// objects have names containing Car (, in Engine.AllObjects order.
    /// </summary>
    [Fact]
    public void Job04_VehicleChoiceShowsOnlyTheChosenCarAndTheLevelsThief()
    {
        Load(Scenes.SelectLevel, (Prefs.IdPlayerVehicle, 2));
        host.Wait(0.1f);
        host.Click("Btn_HidePnlSelectVehicle");
        Assert.False(Shown("Pnl_SelectVehicle"));
        host.Click("Btn_ShowPnlSelectVehicle");
        Assert.True(Shown("Pnl_SelectVehicle"));
        Assert.Equal("Btn_PlayerVehicle (3)", Engine.SelectedObject.name);
        host.Click("Btn_PlayerVehicle (2)");
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.IdPlayerVehicle));
        host.Click("Btn_Level (1)");
        host.Wait(0.5f);
        string[] cars = Engine.AllObjects.Where(g => g.activeInHierarchy && g.name.Contains("Car (")).Select(g => g.name).ToArray();
        Assert.Equal(new[] { "PlayerCar (2)", "EnemyCar (1)" }, cars);
    }

    /// <summary>
    /// Btn_Level (7) saves CurrentLevelId 6 and IdEnemyVehicle 1 at once, before any wait. EnemyCar
    /// (2) is the car active for enemy id 1.
    /// </summary>
    [Fact]
    public void Job05_StartingALevelSavesItAndLoadsGameplay()
    {
        Load(Scenes.SelectLevel, (Prefs.UnlockedLevelId, 19));
        host.Wait(0.1f);
        host.Click("Btn_Level (7)");
        Assert.Equal(6, PlayerPrefs.GetInt(Prefs.CurrentLevelId));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.IdEnemyVehicle));
        host.Wait(0.1f);
        Assert.Equal(Scenes.Scene1, Application.loadedLevelName);
        Assert.True(Find("EnemyCar (2)").activeSelf);
    }

    /// <summary>
    /// Readings fall mid-second: 3 at 0.5 s, 2 at 1.5 s, 1 at 2.5 s and Start! at 3.5 s, with the
    /// HUD hidden each time and shown at 4.5 s.
    /// </summary>
    [Fact]
    public void Job06_GameplayCountsDownThenShowsTheHud()
    {
        Load(Scenes.Scene1);
        string[] counts = { "3", "2", "1", "Start!" };
        host.Wait(0.5f);
        foreach (string count in counts)
        {
            Assert.Equal(count, Text("Txt_MissionStartTimer"));
            Assert.False(Shown("Pnl_Holder"));
            host.Wait(1);
        }
        Assert.True(Find("Pnl_GamePlay").transform.Find("Pnl_Holder").gameObject.activeInHierarchy);
        Assert.False(Shown("Pnl_PlayerControlsDelay"));
        Assert.True(Shown("Pnl_Controller"));
        // Music drops from volume 1 on the menu to 0.2 once play starts.
        Assert.Contains("Music: volume 0.2, playing", host.Screen());
    }

    /// <summary>
    /// The 4.1-second wait gets past the countdown. ControllerType 2 means buttons and 1 the
    /// accelerometer, and each choice's panel replaces the other.
    /// </summary>
    [Fact]
    public void Job07_ControllerChoiceIsSavedAndShown()
    {
        Load(Scenes.Scene1);
        host.Wait(4.1f);
        host.Click("Btn_ControllerButtons");
        Assert.Equal(2, PlayerPrefs.GetInt(Prefs.ControllerType));
        Assert.False(Shown("Pnl_Controller"));
        Assert.True(Shown("Pnl_VehBtnControls"));
        host.Click("Btn_ChangeController");
        Assert.True(Shown("Pnl_Controller"));
        host.Click("Btn_ControllerAccelerometer");
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.ControllerType));
        Assert.True(Shown("Pnl_VehAclControls"));
        Assert.False(Shown("Pnl_VehBtnControls"));
    }

    /// <summary>
    /// The vertical axis is compared to three decimals, so its ramp is fixed: 0.6 after 0.2 seconds
    /// of Race, and 0.7 at 0.1 seconds after both buttons are lifted.
    /// </summary>
    [Fact]
    public void Job08_TouchButtonsDriveTheCar()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Wait(0.2f);
        Assert.Equal(0.6f, TouchInputManager.Instance.GetAxis(Names.Vertical), 3);
        host.Wait(2.8f);
        Assert.True(Car.transform.position.z < -15f && Speed > 10f);
        host.Touch("Btn_Right");
        host.Wait(0.5f);
        Assert.True(Car.transform.eulerAngles.y > 190f);
        host.Lift("Btn_Right");
        host.Lift("Btn_Race");
        host.Wait(0.1f);
        Assert.Equal(0.7f, TouchInputManager.Instance.GetAxis(Names.Vertical), 3);
        host.Touch("Btn_Reverse");
        host.Wait(0.5f);
        host.Click("Btn_ChangeController");
        host.Click("Btn_ControllerAccelerometer");
        // Changing to the accelerometer zeroes the touch axis even with Btn_Reverse still held.
        Assert.Equal(0f, TouchInputManager.Instance.GetAxis(Names.Vertical));
    }

    /// <summary>
    /// Two seconds of nitro after three seconds of racing gives Speed above 20.5 and a bar at 0.4.
    /// After 3.5 seconds more, the bar is back at 1 and Booster (1) is off, and pausing clears
    /// IsNitroOn.
    /// </summary>
    [Fact]
    public void Job09_NitroBoostsAboveTenMetresASecondUntilUsedUp()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Wait(3);
        host.Touch("Btn_Nitro");
        host.Wait(2);
        Assert.True(Speed > 20.5f);
        Assert.Equal(0.4f, Bar("Img_NitroFgFill").fillAmount, 2);
        Assert.True(Find("Booster (1)").activeSelf);
        host.Wait(3.5f);
        Assert.Equal(1f, Bar("Img_NitroFgFill").fillAmount);
        Assert.False(Find("Booster (1)").activeSelf);
        host.Click("Btn_Pause");
        Assert.False(ScManager.Instance.IsNitroOn);

        // Impulse mode boosts per second of play, whatever the frame rate.
        Chase();
        // Set after the second Chase, so one second of nitro from this mode must land Speed
        // between 20 and 30.
        Car.GetComponent<VehicleNitro>().SelectedMode = VehicleNitro.Mode.Impulse;
        host.Touch("Btn_Race");
        host.Wait(3);
        host.Touch("Btn_Nitro");
        host.Wait(1);
        Assert.InRange(Speed, 20f, 30f);
    }

    [Fact]
    public void Job10_EmptyTankPausesRefillsOnUnscaledTimeAndFuelFullResumes()
    {
        Load(Scenes.Scene1, (Prefs.ControllerType, 2));
        // Cut right after the load so the tank runs dry within seconds; two seconds of driving
        // leaves the gauge between 0.6 and 0.95.
        ScManager.Instance.MaxPlayerVehFuel = 3;
        host.Wait(4.1f);
        host.Touch("Btn_Race");
        host.Wait(2);
        Assert.InRange(Bar("Img_FuelCurFg").fillAmount, 0.6f, 0.95f);
        // Steps frame by frame until time scale hits 0, capped at 600 frames, so a tank that never
        // empties fails at the next assert instead of looping.
        for (int i = 0; i < 600 && Time.timeScale > 0; i++) host.Wait(PlayerHost.FrameTime);
        Assert.Equal(0, Time.timeScale);
        host.Wait(0.05f);
        Assert.True(Shown("Pnl_Fuel") && Shown("Img_FuelRefillHolder"));
        Assert.False(Shown("Pnl_FuelButtons"));
        // Time scale is 0 here, yet the refill advances, so it runs on unscaled time: partly
        // filled 0.05 seconds in, and finished with a full fuel bar 0.2 seconds later.
        Assert.InRange(Bar("Img_FuelRefillFg").fillAmount, 0.1f, 0.9f);
        host.Wait(0.2f);
        Assert.False(Shown("Img_FuelRefillHolder"));
        Assert.Equal(1f, Bar("Img_FuelCurFg").fillAmount);
        Assert.Equal(0f, Speed);
        host.Click("Btn_FuelFull");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Pnl_Fuel"));
        // No wait follows the click, so Speed above 15 means the car's motion comes back at once,
        // not built up again from the 0 read while stopped.
        Assert.True(Speed > 15f);
    }

    /// <summary>
    /// 72.0 km/h is 20 metres a second times 3.6; the expected text keeps a leading space, so the
    /// number format is part of the check.
    /// </summary>
    [Fact]
    public void Job11_SpeedometerShowsKilometresAnHour()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Wait(5);
        Assert.Equal(" 72.0 km/h", Text("Txt_Speedometer"));
    }

    /// <summary>
    /// The readings fit a 12-second clock that starts after the four-second countdown and drops
    /// fractions: 12 − 0.1 = 11.9 shows 00:11 at 4.1 s, 12 − 2.6 = 9.4 shows 00:09 at 6.6 s, and by
    /// 16.6 s it has run out.
    /// </summary>
    [Fact]
    public void Job12_MissionClockRunsOutAndTheMissionFails()
    {
        Load(Scenes.Scene1, (Prefs.ControllerType, 2));
        ScManager.Instance.TotalMissionTime = 12;
        host.Wait(4.1f);
        Assert.Equal("00:11", Text("Txt_MisisonTime"));
        host.Wait(2.5f);
        Assert.Equal("00:09", Text("Txt_MisisonTime"));
        // By nine seconds left, the clock text has no green in its colour.
        Assert.Equal(0f, Find("Txt_MisisonTime").GetComponent<UnityEngine.UI.Text>().color.g);
        host.Wait(10);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Mission Failed", Text("Txt_MissionComplete"));
        Assert.Equal("Too Slow! You are out of time.", Text("Txt_MissionResult"));
    }

    /// <summary>
    /// The bar starts at 0.0225 right after Chase. Reversing with a one-second right turn fills it
    /// within 11.5 seconds, which fails the mission.
    /// </summary>
    [Fact]
    public void Job13_DistanceBarFillsAndTheThiefGetsAway()
    {
        Chase();
        Assert.Equal(0.0225f, Bar("Img_DistFg").fillAmount, 4);
        host.Touch("Btn_Reverse");
        host.Touch("Btn_Right");
        host.Wait(1);
        host.Lift("Btn_Right");
        host.Wait(10.5f);
        Assert.Equal(1f, Bar("Img_DistFg").fillAmount);
        Assert.True(Shown("Pnl_MissionFailBtns"));
        Assert.Equal("Too Slow! The thief got away.", Text("Txt_MissionResult"));
        Assert.Equal(0, Time.timeScale);
        // The car's position after the failure must not move in the next second, as time scale 0
        // has stopped it.
        Vector3 failed = Car.transform.position;
        host.Wait(1);
        Assert.True(Car.transform.position == failed);
    }

    /// <summary>
    /// Ramming for four seconds leaves the thief's health bar between 0.05 and 0.45, with red at 1.
    /// Nine seconds later the bar is empty, SAICSmartAICar is gone, Detonator-Base shows and the
    /// player's controller is off; 3.1 seconds after that, the mission passes and UnlockedLevelId
    /// becomes 1.
    /// </summary>
    [Fact]
    public void Job14_RammingWrecksTheThiefAndPassesTheMission()
    {
        Chase();
        GameObject thief = ScManager.Instance.VehicleEnemy;
        host.Touch("Btn_Race");
        host.Wait(4);
        Assert.InRange(Bar("Img_EnemyHealthFg").fillAmount, 0.05f, 0.45f);
        Assert.Equal(1f, Bar("Img_EnemyHealthFg").color.r);
        Assert.NotNull(thief.GetComponent<SAICSmartAICar>());
        host.Lift("Btn_Race");
        host.Touch("Btn_Reverse");
        host.Wait(9);
        Assert.Equal(0f, Bar("Img_EnemyHealthFg").fillAmount);
        Assert.Null(thief.GetComponent<SAICSmartAICar>());
        Assert.True(thief.transform.Find("Detonator-Base").gameObject.activeSelf);
        Assert.False(Car.GetComponent<VehicleController>().enabled);
        host.Wait(3.1f);
        Assert.Equal("Mission Passed", Text("Txt_MissionComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.UnlockedLevelId));
        Assert.False(thief.transform.Find("Detonator-Base").gameObject.activeSelf);

        // A thief with the script's own default damage is hurt by a hit too.
        Chase();
        // The spare thief gets a Rigidbody and a Detonator-Base child before VehicleHandlerEnemy
        // is added. Ten damage must leave the bar strictly between empty and full, so it is
        // neither ignored nor fatal.
        GameObject spare = new GameObject("SpareThief");
        spare.AddComponent<Rigidbody>();
        new GameObject("Detonator-Base").transform.SetParent(spare.transform);
        VehicleHandlerEnemy withDefaults = spare.AddComponent<VehicleHandlerEnemy>();
        host.Wait(0.1f);
        withDefaults.FncApplyDamage(10);
        Assert.InRange(Bar("Img_EnemyHealthFg").fillAmount, 0.1f, 0.9f);
    }

    /// <summary>
    /// Each button is pressed right after FncMissionComplete opens the panel. Next Mission saves
    /// its ids before any wait; Main Menu is checked after a failed mission.
    /// </summary>
    [Fact]
    public void Job15_MissionCompleteButtons()
    {
        Chase();
        UiManager.Instance.FncMissionComplete(true, "Well Done! You have caught the thief.");
        host.Click("Btn_NextMission");
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.CurrentLevelId));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.IdEnemyVehicle));
        host.Wait(0.1f);
        Assert.False(Shown("Pnl_MissionComplete"));
        Assert.True(Find("EnemyCar (2)").activeSelf);
        UiManager.Instance.FncMissionComplete(true, "");
        host.Click("Btn_MissionSelect");
        host.Wait(0.1f);
        Assert.Equal(Scenes.SelectLevel, Application.loadedLevelName);
        Chase();
        UiManager.Instance.FncMissionComplete(false, "");
        host.Click("Btn_ScMainMenu");
        host.Wait(0.1f);
        Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
    }

    /// <summary>
    /// Reversing for 4.6 seconds ends in the water with the car stopped and a two-second respawn
    /// count. Three seconds later the car is back at (0, 0.5, 0) with the camera above z 5, and the
    /// respawn text goes two seconds after that.
    /// </summary>
    [Fact]
    public void Job16_CarInWaterStopsAndRespawnsAtItsStart()
    {
        Chase();
        host.Touch("Btn_Reverse");
        host.Wait(4.6f);
        host.Lift("Btn_Reverse");
        Assert.Equal(0f, Speed);
        Assert.Equal("Your vehicle fell into water!", Text("Txt_WaterFellInfo"));
        Assert.Equal("Respawning in 2", Text("Txt_VehicleRespawnInfo"));
        host.Wait(3);
        Assert.Equal("Respawned!", Text("Txt_VehicleRespawnInfo"));
        Assert.False(Shown("Txt_WaterFellInfo"));
        Assert.True(Car.transform.position == new Vector3(0f, 0.5f, 0f));
        Assert.True(Find("Main Camera").transform.position.z > 5f);
        host.Wait(2);
        Assert.False(Shown("Txt_VehicleRespawnInfo"));

        // An object with the VehiclePlayerParker tag, a Rigidbody and a Collider placed at z 40
        // brings the same message within 0.1 seconds.
        GameObject parker = new GameObject("Parker");
        parker.tag = Tags.VehiclePlayerParker;
        parker.AddComponent<Rigidbody>();
        parker.AddComponent<Collider>();
        parker.transform.position = new Vector3(0f, 0.5f, 40f);
        host.Wait(0.1f);
        Assert.Equal("Your vehicle fell into water!", Text("Txt_WaterFellInfo"));
    }

    /// <summary>
    /// Rolled 80 degrees, the car is lifted one unit with its up axis straight and its 150-degree
    /// heading kept; respawn returns it to (0, 0.5, 0) at rest.
    /// </summary>
    [Fact]
    public void Job17_ResetLiftsAndRightsTheCarAndRespawnGoesBackToTheStart()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Wait(1);
        host.Lift("Btn_Race");
        Car.transform.rotation = Quaternion.Euler(0f, 150f, 80f);
        Vector3 before = Car.transform.position;
        host.Click("Btn_ResetVehicle");
        Assert.True(Car.transform.position == before + Vector3.up);
        Assert.Equal(150f, Car.transform.eulerAngles.y, 3);
        Assert.True(Car.transform.up == Vector3.up);
        host.Click("Btn_RespawnVehicle");
        Assert.True(Car.transform.position == new Vector3(0f, 0.5f, 0f));
        Assert.Equal(0f, Speed);
    }

    /// <summary>
    /// Pause holds the car still, stops the music but keeps its 0.2 volume, disables the car's
    /// AudioSource and clears IsNitroOn; Resume brings back each of these.
    /// </summary>
    [Fact]
    public void Job18_PauseStopsTimeAndSoundsAndResumeGivesThemBack()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Touch("Btn_Nitro");
        host.Wait(1);
        host.Click("Btn_Pause");
        Vector3 paused = Car.transform.position;
        host.Wait(1);
        Assert.True(Car.transform.position == paused);
        Assert.True(Shown("Pnl_Pause"));
        Assert.Contains("Music: volume 0.2, not playing", host.Screen());
        Assert.False(Car.GetComponent<AudioSource>().enabled);
        Assert.False(ScManager.Instance.IsNitroOn);
        host.Click("Btn_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Pnl_Pause"));
        Assert.Contains("Music: volume 0.2, playing", host.Screen());
        Assert.True(Car.GetComponent<AudioSource>().enabled);
    }

    /// <summary>
    /// Escape both opens and closes Pnl_Quit, switching time scale between 0 and 1. Rate Us saves
    /// RateUsPopup 1 and leaves the dialog open, so the next Escape closes it.
    /// </summary>
    [Fact]
    public void Job19_BackKeyTogglesTheQuitDialog()
    {
        Chase();
        host.Key("Escape");
        Assert.True(Shown("Pnl_Quit"));
        Assert.Equal(0, Time.timeScale);
        host.Click("Btn_QuitNo");
        Assert.False(Shown("Pnl_Quit"));
        Assert.Equal(1, Time.timeScale);
        host.Key("Escape");
        string printed = Printed(() => host.Click("Btn_RateUs"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.PoliceChaseExtremeDriving", printed);
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.RateUsPopup));
        host.Key("Escape");
        Assert.False(Shown("Pnl_Quit"));
        Assert.Equal(1, Time.timeScale);
        host.Key("Escape");
        host.Click("Btn_QuitYes");
        Assert.True(Application.HasQuit);
    }

    /// <summary>
    /// With a 5-second mission the clock runs out by 9.2 seconds, which is 4 of countdown plus 5. A
    /// successful SaveMe result then closes the panel and restores time, and one second later the
    /// clock reads 00:29 of 30.
    /// </summary>
    [Fact]
    public void Job20_SaveMeWithARewardedVideoGivesThirtySeconds()
    {
        Load(Scenes.Scene1, (Prefs.ControllerType, 2));
        ScManager.Instance.TotalMissionTime = 5;
        host.Wait(9.2f);
        Assert.Equal("Too Slow! You are out of time.", Text("Txt_MissionResult"));
        host.Click("Btn_SaveMe");
        Assert.Equal("Video Ad V4VC Not Available", Text("Txt_Ad"));
        host.Wait(0.1f);
        AdColony.OnV4VCResult(true, "SaveMe", 1);
        Assert.False(Shown("Pnl_MissionComplete"));
        Assert.Equal(1, Time.timeScale);
        host.Wait(1);
        Assert.Equal("00:29", Text("Txt_MisisonTime"));
    }

    /// <summary>
    /// Offsets are compared exactly: (0, 3, 8) by default and (0, 1.5, -0.5) after one toggle, each
    /// given 0.1 seconds to settle.
    /// </summary>
    [Fact]
    public void Job21_CameraViewToggles()
    {
        Chase();
        Transform view = Find("Main Camera").transform;
        Assert.True(view.position - Car.transform.position == new Vector3(0f, 3f, 8f));
        host.Click("Btn_ChangeCameraView");
        host.Wait(0.1f);
        Assert.True(view.position - Car.transform.position == new Vector3(0f, 1.5f, -0.5f));
        host.Click("Btn_ChangeCameraView");
        host.Wait(0.1f);
        Assert.True(view.position - Car.transform.position == new Vector3(0f, 3f, 8f));
    }

    /// <summary>
    /// The arrow sits exactly 3 units above the car and points level. A dot product above 0.999
    /// keeps it within about 2.6 degrees of the flattened direction to the thief.
    /// </summary>
    [Fact]
    public void Job22_ArrowRidesAboveTheCarPointingLevelAtTheThief()
    {
        Chase();
        host.Touch("Btn_Race");
        host.Touch("Btn_Left");
        host.Wait(2);
        Transform arrow = Find("DirectionalArrow").transform;
        Assert.True(arrow.position == Car.transform.position + new Vector3(0f, 3f, 0f));
        Vector3 toThief = ScManager.Instance.VehicleEnemy.transform.position - arrow.position;
        toThief.y = 0f;
        Assert.Equal(0f, arrow.forward.y, 4);
        Assert.True(Vector3.Dot(arrow.forward, toThief.normalized) > 0.999f);
    }

    /// <summary>
    /// After ten seconds the car has turned past x 45. Reset hides it at (1000, 1000, 1000);
    /// re-enabled from AiPathPoint (3), it heads below z 37 within three seconds, and
    /// FncCanVehicleMove(false) freezes CurSpeed.
    /// </summary>
    [Fact]
    public void Job23_TrafficCarFollowsItsPathAndCanBeParkedAndStopped()
    {
        Chase();
        GameObject car = Find("TrafficCar");
        SimpleCarAiPointFollow traffic = car.GetComponent<SimpleCarAiPointFollow>();
        host.Wait(10);
        Vector3 p = car.transform.position;
        Assert.True(p.x > 45f, "it turned along the path: " + p);
        traffic.FncResetVehicle();
        Assert.False(car.activeSelf);
        Assert.True(car.transform.position == new Vector3(1000f, 1000f, 1000f));
        car.transform.position = new Vector3(80f, 0.5f, 40f);
        car.SetActive(true);
        traffic.FncEnable(Find("AiPathPoint (3)").transform);
        host.Wait(3);
        Assert.True(car.transform.position.z < 37f);
        traffic.FncCanVehicleMove(false);
        float speed = traffic.CurSpeed;
        host.Wait(1);
        Assert.Equal(speed, traffic.CurSpeed);
    }

    /// <summary>
    /// The package rests kinematic until the car reaches it. It is then collected, parented to
    /// PackagePosition and placed exactly on it.
    /// </summary>
    [Fact]
    public void Job24_LoosePackageRestsAndIsCollectedByTheCar()
    {
        Chase();
        GameObject package = Find("Package");
        Assert.True(package.GetComponent<Rigidbody>().isKinematic);
        host.Touch("Btn_Race");
        host.Wait(3);
        Transform holder = Car.transform.Find("PackagePosition");
        Assert.True(package.GetComponent<ObjectCollect>().IsCollected);
        Assert.Same(holder, package.transform.parent);
        Assert.True(package.transform.position == holder.position);

        // The package is moved and set going at 60 a second. 0.9 seconds later it must be at rest
        // at (0, 0.5, -15), the centre of the 20-unit wire sphere PackagesContainer draws below.
        Load(Scenes.Scene1);
        package = Find("Package");
        package.transform.position = new Vector3(15f, 0.5f, -15f);
        package.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 60f);
        host.Wait(0.9f);
        Assert.True(package.transform.position == new Vector3(0f, 0.5f, -15f));
        Assert.True(package.GetComponent<Rigidbody>().velocity == Vector3.zero);
    }

    /// <summary>
    /// EditorGizmos returns Gizmos lines in the form shape, values, colour. Four points on the path
    /// give four spheres and three joining lines.
    /// </summary>
    [Fact]
    public void Job25_EditorPathToolsAndGizmos()
    {
        Load(Scenes.Scene1);
        string path = host.EditorGizmos("AiPath");
        Assert.Equal(4, path.Split('\n').Count(l => l.StartsWith("Sphere")));
        Assert.Equal(3, path.Split('\n').Count(l => l.StartsWith("Line")));
        string point = host.EditorGizmos("AiPathPoint (1)");
        Assert.Contains("Cube (40.00, 0.00, 0.00) (5.00, 5.00, 5.00)", point);
        Assert.Contains("Ray (40.00, 0.00, 0.00) (0.00, 0.00, 40.00)", point);
        Assert.Contains("WireSphere (0.00, 0.50, -15.00) 20", host.EditorGizmos("PackagesContainer"));

        // These menu commands rewrite LinkedPathPoints: after Reverse The Path the first link is
        // AiPathPoint (1). AutoLinkWithSibilings restores it into a nulled or cleared list, and
        // RemoveExtraElements trims an added self-link to one entry.
        AiPathPoints second = Find("AiPathPoint (2)").GetComponent<AiPathPoints>();
        Assert.Equal("Ran Reverse The Path on AiPathPoint (2)", host.EditorMenu("AiPathPoint (2) Reverse The Path"));
        Assert.Equal("AiPathPoint (1)", second.LinkedPathPoints[0].name);
        second.LinkedPathPoints[0] = null;
        host.EditorMenu("AiPathPoint (2) AutoLinkWithSibilings");
        Assert.Equal("AiPathPoint (1)", second.LinkedPathPoints[0].name);
        second.LinkedPathPoints.Add(second.transform);
        host.EditorMenu("AiPathPoint (2) RemoveExtraElements");
        Assert.Single(second.LinkedPathPoints);
        second.LinkedPathPoints.Clear();
        host.EditorMenu("AiPathPoint (2) AutoLinkWithSibilings");
        Assert.Equal("AiPathPoint (1)", second.LinkedPathPoints[0].name);
        AiPathPoints last = Find("AiPathPoint (4)").GetComponent<AiPathPoints>();
        last.LinkedPathPoints.Clear();
        last.FindConnectingSibling = true;
        host.EditorMenu("AiPathPoint (4) AutoLinkWithSibilings");
        Assert.Equal("AiPathPoint (1)", last.LinkedPathPoints[0].name);
    }

    /// <summary>
    /// The showroom car turns to 18 degrees of yaw in a second, and the camera faces the origin
    /// from x below -0.5. Across the scene change, the music object stays the same and only one
    /// Immortal exists.
    /// </summary>
    [Fact]
    public void Job26_SceneDressing()
    {
        Menu();
        Transform showroomCamera = Find("ShowroomCamera").transform;
        GameObject music = GameObject.FindGameObjectWithTag(Tags.GameAudio);
        host.Wait(1);
        Assert.Equal(18f, Find("ShowroomCar").transform.eulerAngles.y, 1);
        Assert.True(Vector3.Dot(showroomCamera.forward, -showroomCamera.position.normalized) > 0.999f);
        Assert.True(showroomCamera.position.x < -0.5f);
        host.Click("Btn_ScSelectLevel");
        host.Wait(0.1f);
        Assert.Same(music, GameObject.FindGameObjectWithTag(Tags.GameAudio));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Immortal>());

        Chase();
        Transform marker = Find("Marker").transform;
        host.Wait(0.2f);
        Assert.True(marker.localScale.x > 1f && marker.localScale.x < 2f);
        float yaw = marker.eulerAngles.y;
        host.Wait(0.5f);
        // 25 degrees in 0.5 seconds is 50 a second; the % 360 wraps the expected yaw, and
        // precision 0 compares whole degrees.
        Assert.Equal((yaw + 25f) % 360f, marker.eulerAngles.y, 0);
        Assert.False(Find("ZoneMesh").GetComponent<MeshRenderer>().enabled);
        host.Touch("Btn_Race");
        host.Wait(2);
        // The zone mesh is hidden at rest, shown after two seconds of racing and hidden again a
        // second later.
        Assert.True(Find("ZoneMesh").GetComponent<MeshRenderer>().enabled);
        host.Wait(1);
        Assert.False(Find("ZoneMesh").GetComponent<MeshRenderer>().enabled);
        Assert.Null(GameObject.Find("Sparks"));
    }

    [Fact]
    public void Job27_MoreGamesOpensTheDeveloperPage()
    {
        Menu();
        // The developer page is known only from the printed OpenURL line.
        string printed = Printed(() => host.Click("Btn_MoreGames"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", printed);
    }
}
