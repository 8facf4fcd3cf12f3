/*
 * Drives the UI for the three scenes it switches on (main menu, level select and the chase level).
 * At startup it finds every panel, image and text by name and shows the set the loaded scene
 * needs, and FncBtnPress routes every button click by the button's name. In the chase, the public
 * FncUpdate methods take fuel, nitro, distance and enemy health values, turn them into bar fills
 * and colours, and decide when the mission passes or fails. Update ticks the mission clock and the
 * countdown timers for the start count, the drowning respawn and the delay before a pass. Pausing
 * works through Time.timeScale, so every deltaTime timer here stops while a panel holds the game
 * paused. The interstitial and rewarded-video flows resume play, and a reward adds time to a
 * failed clock.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the first Awake and after
    /// this object is destroyed; a later scene's copy replaces it in its own Awake.
    /// </summary>
    private static UiManager _instance = null;

    public static UiManager Instance {
        get { return _instance; }
    }

    void OnDestroy()
    {
        _instance = null;
    }
    #region Fields
    [SerializeField]
    private float totalMissionTime;
    private GameObject player;
    [SerializeField]
    private GameObject playerVehicle;
    private Camera fpsCamera;
    #region Panels
    /// <summary>
    /// All filled by name in GetGameObjects; a panel is only found if it is active at that moment,
    /// which Awake arranges.
    /// </summary>
    private GameObject pnlMainMenu, pnlSelectLevel, pnlGamePlay,
       pnlMissionComplete, pnlPause, pnlSettings,
       pnlSceneFader, pnlQuit, pnlFuel, pnlFuelButtons,
       pnlTutorial, pnlController, pnlAdvertLoading, pnlBtnsPass,
       pnlBtnsFail, pnlRateUs, pnlSelectVehicle, pnlMissionPassBtns,
       pnlMissionFailBtns, pnlGamePlayHolder, pnlPlayerControlsDelay, pnlFuelBar,
       pnlMissionWatch, pnlSpeedometer, pnlVehAclControls, pnlVehBtnControls,
       imgFuelRefillHolder, sldrZoom;
    #endregion

    #region Buttons
    private Vector2 btnNextSize, btnSaveMeSize;
    private Button btnReplay, btnSaveMe, btnPlayerVehicle1, btnPlayerVehicle2,
        btnPlayerVehicle3;
    #endregion

    #region Images
    private Image imgArmor, imgHealth, imgFuelCurFg, imgFuelRefillFg,
        imgDistFg, imgEnemyHealthFg, imgNitroFgFill;
    #endregion

    #region Texts
    private Text txtMissionComplete, txtMissionResult, txtMissionTime,
        txtFuelRefill, txtSpeedometer, txtWaterFellInfo, txtVehicleRespawnInfo,
        txtAdColony, txtInterstitial, txtMissionStartTimer;
    #endregion

    #region Booleans
    public bool IsInterstitialAdLoaded = true;
    private bool isAiming;
    private bool isAdvertShown = false;
    private bool isPopup;
    /// <summary>
    /// Gates MissionTimer and the distance failure; it is cleared on each failure and when the
    /// enemy is destroyed, and set again only by a successful rewarded video.
    /// </summary>
    private bool isMissionStarted = true;
    /// <summary>
    /// While false, Update asks the mission-complete panel's IAS_Handler for a new advert every
    /// frame; Btn_SaveMe clears it and FncIasAdvertChanged sets it.
    /// </summary>
    private bool isIasAdvertChanged = true;
    /// <summary>
    /// Toggled by ChangeCameraView; it starts true, so the first press selects camera position 2.
    /// </summary>
    private bool isSmoothCamera = true;
    #endregion

    #region Floats
    private float curMissionTime, timeSinceEnemiesKilled, timeSinceAdvert, timeBtnPopup;
    #endregion
    #endregion

    #region Custom Attributes
    public AudioClip AudioButtonClick;
    /// <summary>
    /// Mirrors the last FncPauseGame argument; Time.timeScale is what actually stops play.
    /// </summary>
    public bool IsGamePaused;
    public bool IsTutorialOn;

    /// <summary>
    /// The source on this object, used for button clicks and left enabled by FncPauseGame.
    /// </summary>
    private AudioSource mAudioSource;

    /// <summary>
    /// Each of these three flags both shows its HUD panel in the chase scene and enables the
    /// matching logic: the clock, the fuel drain and the speedometer text.
    /// </summary>
    public bool ShowMissionWatch;
    public bool ShowFuelBar;
    public bool ShowSpeedometer;
    #endregion

    #region Scripts
    private SceneFader sceneFaderScript;
    private GoogleAnalyticsV3 googleAnalyticsV3Script;
    private AdmobAdAgent admobAdAgentScript;
    #endregion

    #region Functionality Variables
    private float curDist;

    /// <summary>
    /// True while the tank is empty and refilling; FncUpdateFuel switches from drain to refill on
    /// it.
    /// </summary>
    private bool isFuelFinished;
    private bool isVehicleDrowning;

    private float maxPlayerVehFuel;
    private float curPlayerVehFuel;

    /// <summary>
    /// Set from ScManager in StartBody; the distance bar is full at this value.
    /// </summary>
    private float maxDistFromEnemyVeh;
    private float curDistFromEnemyVeh;

    private float maxEnemyVehHealth;
    private float curEnemyVehHealth;

    /// <summary>
    /// Countdowns in seconds run by CustomTimer; a value above zero means the timer is running, and
    /// each is clamped to zero when it ends.
    /// </summary>
    private float timerPlayerDrowned;
    private float timerPlayerRespawnMsgLife;
    private float timerMissionStartTimer;
    private float timerMissionCompleteDelay;

    /// <summary>
    /// Static, so ad readiness survives scene loads while this object is recreated in each scene;
    /// set through FncStatusAdmobBannerAd and FncStatusAdmobInterstitialAd.
    /// </summary>
    private static bool _isBannerAdLoaded;
    private static bool _isInterstitialAdLoaded;

    private float txtAdHideTime;
    #endregion

    #region Unity Methods
    void Awake()
    {
        _instance = this;
        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Time.timeScale is global and outlives a scene change, so a scene loaded while paused at
        // timeScale 0 would stay frozen without this reset.
        Time.timeScale = 1f;

        // Every panel must be active before GetGameObjects runs, because GameObject.Find returns
        // only active objects. EnableDisableObjects then hides the ones this scene doesn't need,
        // so this order must stay.
        EnableAllChildObjects();
        GetGameObjects();
        EnableDisableObjects();
        // Registers the AdColony callbacks; OnV4VCResult is where a rewarded video grants extra
        // time.
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
    }
    void Start()
    {
        // Locks or unlocks the level buttons; it only acts in the level-select scene.
        LevelStateCheck();
        AdColony.Configure(ProductInfo.BundleVersion, "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
        // Requests an interstitial at each scene start unless one is already loaded, and hides the
        // ad loading panel.
        FncLoadAdmobInterstitialAd();
        if (GoogleAnalyticsV3.instance)
        {
            // Logs a screen view by scene name; any other scene logs nothing.
            switch (Application.loadedLevelName)
            {
                case Scenes.MainMenu:
                    GoogleAnalyticsV3.instance.LogScreen("Main Menu");
                    break;
                case Scenes.SelectLevel:
                    GoogleAnalyticsV3.instance.LogScreen("Select Level");
                    break;
                case Scenes.Scene1:
                    GoogleAnalyticsV3.instance.LogScreen("Scene GamePlay");
                    break;
            }
        }
        StartBody();
        // Game music is lowered to 0.2 in the chase scene and set to full volume elsewhere;
        // nothing happens if no object carries the GameAudio tag.
        if (Application.loadedLevelName == Scenes.Scene1)
        {
            if (GameObject.FindGameObjectWithTag(Tags.GameAudio))
                GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().volume = 0.2f;
        }
        else
        if (GameObject.FindGameObjectWithTag(Tags.GameAudio))
            GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().volume = 1f;
    }
    /// <summary>
    /// Loads the chase scene's tuning from ScManager after Awake has found the UI it touches. Fuel
    /// and enemy health start full and the nitro bar starts empty.
    /// </summary>
    private void StartBody()
    {
        Scene scene = SceneManager.GetActiveScene();
        switch (scene.name)
        {
            case Scenes.MainMenu:

                break;
            case Scenes.SelectLevel:

                SelectLevelVehicleButtonsStateToggle();

                break;

            case Scenes.Scene1:
                playerVehicle = ScManager.Instance.VehiclePlayer;
                totalMissionTime = ScManager.Instance.TotalMissionTime;
                // The clock counts down from the full mission time.
                curMissionTime = totalMissionTime;

                curPlayerVehFuel = maxPlayerVehFuel = ScManager.Instance.MaxPlayerVehFuel;
                curEnemyVehHealth = maxEnemyVehHealth = ScManager.Instance.MaxEnemyVehHealth;

                maxDistFromEnemyVeh = ScManager.Instance.MaxDistFromEnemyVeh;

                FncUpdateNitro(0);

                break;
        }
    }
    /// <summary>
    /// The mission clock only ticks in the chase scene once the start countdown has hidden the
    /// controls-delay panel.
    /// </summary>
    void Update()
    {
        CustomTimer();
        Quiting();
        if (Application.loadedLevelName == Scenes.Scene1 && ShowMissionWatch && !pnlPlayerControlsDelay.activeInHierarchy)
            MissionTimer();
        if (isIasAdvertChanged == false)
        {
            pnlMissionComplete.GetComponentInChildren<IAS_Handler>().FncChangeIasAdvert();
        }
    }
    #endregion

    #region User Defined Methods
    /// <summary>
    /// Activates only this object's first child and that child's direct children; deeper objects
    /// keep the state they were saved with, so they must already be active for GetGameObjects to
    /// find them.
    /// </summary>
    private void EnableAllChildObjects()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Looks up every UI element by exact object name across the whole scene. A name that isn't
    /// found gives null, and the lines that call GetComponent on that result then throw; panels are
    /// stored as null and fail when first used.
    /// </summary>
    private void GetGameObjects()
    {
        mAudioSource = this.GetComponent<AudioSource>();

        sceneFaderScript = this.GetComponentInChildren<SceneFader>();

        #region Panels
        pnlMainMenu = GameObject.Find("Pnl_MainMenu");
        pnlSelectLevel = GameObject.Find("Pnl_SelectLevel");
        pnlGamePlay = GameObject.Find("Pnl_GamePlay");
        pnlMissionComplete = GameObject.Find("Pnl_MissionComplete");
        pnlPause = GameObject.Find("Pnl_Pause");
        pnlSettings = GameObject.Find("Pnl_Settings");
        pnlSceneFader = GameObject.Find("Pnl_SceneFader");
        pnlTutorial = GameObject.Find("Pnl_Tutorial");
        pnlQuit = GameObject.Find("Pnl_Quit");
        pnlFuel = GameObject.Find("Pnl_Fuel");
        pnlFuelButtons = GameObject.Find("Pnl_FuelButtons");
        pnlController = GameObject.Find("Pnl_Controller");
        pnlAdvertLoading = GameObject.Find("Pnl_AdvertLoading");
        pnlBtnsPass = GameObject.Find("Pnl_ButtonsPass");
        pnlBtnsFail = GameObject.Find("Pnl_ButtonsFail");
        pnlRateUs = GameObject.Find("Pnl_RateUs");
        pnlSelectVehicle = GameObject.Find("Pnl_SelectVehicle");
        pnlMissionPassBtns = GameObject.Find("Pnl_MissionPassBtns");
        pnlMissionFailBtns = GameObject.Find("Pnl_MissionFailBtns");

        // Transform.Find searches only Pnl_GamePlay's direct children and, unlike GameObject.Find,
        // also finds an inactive child.
        pnlGamePlayHolder = pnlGamePlay.transform.Find("Pnl_Holder").gameObject;
        pnlPlayerControlsDelay = GameObject.Find("Pnl_PlayerControlsDelay");
        pnlFuelBar = GameObject.Find("Pnl_FuelBar");
        pnlMissionWatch = GameObject.Find("Pnl_MissionWatch");
        pnlSpeedometer = GameObject.Find("Pnl_Speedometer");
        pnlVehAclControls = GameObject.Find("Pnl_VehAclControls");
        pnlVehBtnControls = GameObject.Find("Pnl_VehBtnControls");
        #endregion

        #region Buttons
        btnPlayerVehicle1 = GameObject.Find("Btn_PlayerVehicle (1)").GetComponent<Button>();
        btnPlayerVehicle2 = GameObject.Find("Btn_PlayerVehicle (2)").GetComponent<Button>();
        btnPlayerVehicle3 = GameObject.Find("Btn_PlayerVehicle (3)").GetComponent<Button>();
        #endregion

        #region Images
        imgFuelCurFg = GameObject.Find("Img_FuelCurFg").GetComponent<Image>();
        imgFuelRefillHolder = GameObject.Find("Img_FuelRefillHolder");
        imgFuelRefillFg = GameObject.Find("Img_FuelRefillFg").GetComponent<Image>();
        imgDistFg = GameObject.Find("Img_DistFg").GetComponent<Image>();
        imgEnemyHealthFg = GameObject.Find("Img_EnemyHealthFg").GetComponent<Image>();
        imgNitroFgFill = GameObject.Find("Img_NitroFgFill").GetComponent<Image>();
        #endregion

        #region Texts
        txtMissionComplete = GameObject.Find("Txt_MissionComplete").GetComponent<Text>();
        txtMissionResult = GameObject.Find("Txt_MissionResult").GetComponent<Text>();
        txtMissionTime = GameObject.Find("Txt_MisisonTime").GetComponent<Text>();
        txtFuelRefill = GameObject.Find("Txt_FuelRefill").GetComponent<Text>();
        txtSpeedometer = GameObject.Find("Txt_Speedometer").GetComponent<Text>();
        txtWaterFellInfo = GameObject.Find("Txt_WaterFellInfo").GetComponent<Text>();
        txtVehicleRespawnInfo = GameObject.Find("Txt_VehicleRespawnInfo").GetComponent<Text>();
        txtAdColony = GameObject.Find("Txt_Ad").GetComponent<Text>();
        txtInterstitial = GameObject.Find("Txt_Interstitial").GetComponent<Text>();
        txtMissionStartTimer = GameObject.Find("Txt_MissionStartTimer").GetComponent<Text>();
        #endregion
    }
    /// <summary>
    /// Hides the overlays that every scene starts without, then shows the top-level panel for the
    /// loaded scene. Button vehicle controls are the default until the chase-scene branch reads the
    /// saved controller type.
    /// </summary>
    private void EnableDisableObjects()
    {
        #region Disabling Objects
        pnlMissionComplete.SetActive(false);
        pnlPause.SetActive(false);
        pnlSettings.SetActive(false);
        pnlQuit.SetActive(false);
        pnlAdvertLoading.SetActive(false);
        pnlFuel.SetActive(false);
        pnlController.SetActive(false);
        pnlVehAclControls.SetActive(false);
        pnlVehBtnControls.SetActive(true);
        pnlRateUs.SetActive(false);

        txtWaterFellInfo.gameObject.SetActive(false);
        txtWaterFellInfo.text = string.Empty;

        txtVehicleRespawnInfo.gameObject.SetActive(false);
        txtVehicleRespawnInfo.text = string.Empty;

        txtInterstitial.text = string.Empty;
        // Initial speedometer text, shown until FncUpdateFuel first formats it.
        txtSpeedometer.text = "0 Km/h";
        #endregion

        switch (Application.loadedLevelName)
        {
            case Scenes.MainMenu:
                pnlMainMenu.SetActive(true);
                pnlSelectLevel.SetActive(false);
                pnlGamePlay.SetActive(false);
                // Ad and analytics IDs are only written in the main menu, where the GAv3 and
                // AdmobAdAgent objects are looked up.
                SetIds();
                break;

            case Scenes.SelectLevel:
                pnlMainMenu.SetActive(false);
                pnlSelectLevel.SetActive(true);
                pnlGamePlay.SetActive(false);
                break;

            case Scenes.Scene1:
                pnlMainMenu.SetActive(false);
                pnlSelectLevel.SetActive(false);
                pnlGamePlay.SetActive(true);

                // The gameplay controls stay hidden behind the controls-delay panel until
                // CustomTimer ends the start countdown.
                pnlGamePlayHolder.SetActive(false);
                pnlPlayerControlsDelay.SetActive(true);
                // With the int cast in CustomTimer this shows 3, 2 and 1, then Start! for the last
                // second.
                timerMissionStartTimer = 4;
                if (PlayerPrefs.GetInt(Prefs.ControllerType) == 0)
                {
                    pnlController.SetActive(true);
                }
                else
                {
                    pnlController.SetActive(false);
                }
                // Type 0, which is also the value when the preference is absent, shows the
                // controller chooser; 1 selects accelerometer controls and 2 button controls. Any
                // other value leaves the button controls set above.
                switch (PlayerPrefs.GetInt(Prefs.ControllerType))
                {
                    case 0:
                        pnlController.SetActive(true);
                        break;
                    case 1:
                        pnlController.SetActive(false);
                        pnlVehAclControls.SetActive(true);
                        pnlVehBtnControls.SetActive(false);
                        break;
                    case 2:
                        pnlController.SetActive(false);
                        pnlVehAclControls.SetActive(false);
                        pnlVehBtnControls.SetActive(true);
                        break;
                }
                // The inspector flags decide which HUD parts appear.
                pnlFuelBar.SetActive(ShowFuelBar);
                pnlMissionWatch.SetActive(ShowMissionWatch);
                pnlSpeedometer.SetActive(ShowSpeedometer);
                break;
        }
    }
    /// <summary>
    /// In the chase scene only, a FirstGameRun preference below 1 (0 when absent) wipes every saved
    /// preference, writes first-run defaults and turns the tutorial on; otherwise the tutorial
    /// stays off.
    /// </summary>
    private void FirstGameRun()
    {
        if (Application.loadedLevelName == Scenes.Scene1 || SceneManager.GetActiveScene().name == Scenes.Scene1)
        {
            IsTutorialOn = false;
            if (PlayerPrefs.GetInt(Prefs.FirstGameRun, 0) < 1)
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt(Prefs.ControllerType, 0);
                // Converting this Color32 to Color turns its alpha of 100 into 100/255, about
                // 0.39, which is stored as the vignette value.
                Color col = new Color32(0, 0, 0, 100);
                float alpha = col.a;

                PlayerPrefs.SetInt(Prefs.Rain, 1);
                PlayerPrefs.SetFloat(Prefs.VignetteVal, alpha);
                PlayerPrefs.SetFloat(Prefs.ColorVal, 1.5f);

                IsTutorialOn = true;
            }
        }
    }
    private void CheckForObjectRedundancy()
    {
    }
    /// <summary>
    /// Writes the tracking and ad unit IDs into the analytics and ad agent components, found by
    /// object name; a missing object makes GetComponent throw.
    /// </summary>
    private void SetIds()
    {
        googleAnalyticsV3Script = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        
        googleAnalyticsV3Script.androidTrackingCode = "YOUR_GA_TRACKING_ID";
        
        admobAdAgentScript = GameObject.Find("AdmobAdAgent").GetComponent<AdmobAdAgent>();
        
        admobAdAgentScript.bannerAdUnitIdAndroid = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        admobAdAgentScript.interstitialAdUnitIdAndroid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    }
    /// <summary>
    /// Escape toggles the quit dialog. Opening it pauses the game, and closing it unpauses only
    /// when no pause, mission-complete or settings panel is open, so those keep the game paused.
    /// </summary>
    private void Quiting()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (pnlQuit.activeInHierarchy)
            {
                if (pnlPause.activeInHierarchy == false && pnlMissionComplete.activeInHierarchy == false &&
                    pnlSettings.activeInHierarchy == false)
                {
                    FncPauseGame(false);
                }
                pnlQuit.SetActive(false);
            }
            else
            {
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("PreClose");
                }
                FncPauseGame(true);
                pnlQuit.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Counts the clock down with deltaTime, so it stops while paused, and formats it as mm:ss.
    /// </summary>
    private void MissionTimer()
    {
        if (ShowMissionWatch && isMissionStarted)
        {
            curMissionTime -= Time.deltaTime;

            // At 60 seconds or more the time is split into minutes and seconds with zero padding:
            // 125.4 gives min 2 and sec 5 and shows 02:05, and 754 shows 12:34.
            if (curMissionTime >= 60)
            {
                txtMissionTime.color = new Color(255, 255, 255, 255);
                txtMissionTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
                int min = (int)curMissionTime / 60;
                int sec = (int)curMissionTime % 60;
                if (min <= 9)
                {
                    if (sec <= 9)
                    {
                        txtMissionTime.text = "0" + min + ":0" + sec;
                    }
                    else
                    {
                        txtMissionTime.text = "0" + min + ":" + sec;
                    }
                }
                else if (sec <= 9)
                {
                    txtMissionTime.text = min + ":0" + sec;
                }
                else
                {
                    txtMissionTime.text = min + ":" + sec;
                }
            }
            else if (curMissionTime >= 10 && curMissionTime < 60)
            {
                txtMissionTime.text = "00:" + (int)curMissionTime;
                txtMissionTime.color = new Color(255, 255, 255, 255);
                txtMissionTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                txtMissionTime.text = "00:0" + (int)curMissionTime;
                txtMissionTime.color = new Color(255, 0, 0, 255);
                txtMissionTime.rectTransform.rotation = Quaternion.Euler(0, 0, Random.Range(-5, 5));
            }
            // The clock is clamped to zero, and the game is paused before the failure panel opens.
            // The pause sets timeScale to 0, and the clock is stopped so the failure runs once; a
            // later reward restarts the same clock.
            if (curMissionTime <= 0)
            {
                curMissionTime = 0;
                isMissionStarted = false;
                FncPauseGame(true);
                FncMissionComplete(false, "Too Slow! You are out of time.");
            }
        }
    }
    /// <summary>
    /// Takes a 1-based level number. From the chase scene it reloads through the interstitial
    /// check, and elsewhere it fades straight into the chase scene; either way the level choice is
    /// saved in the same call.
    /// </summary>
    private void LoadLevel(int levelId)
    {
        if (GoogleAnalyticsV3.instance)
        {
            GoogleAnalyticsV3.instance.LogScreen("Level " + levelId.ToString());
        }
        if (SceneManager.GetActiveScene().name == Scenes.Scene1)
        {
            FncCheckAdmobInterstitialAd(Scenes.Scene1);
        }
        else
        {
            sceneFaderScript.FncLoadScene(Scenes.Scene1);
        }

        // Stored 0-based: level 1 is saved as 0, which UnlockNewLevel and Btn_NextMission rely on.
        PlayerPrefs.SetInt(Prefs.CurrentLevelId, levelId - 1);

        // The enemy vehicle cycles through five ids. For levels 1 to 20 the id is (levelId - 1)
        // mod 5, so level 12 gets 1 and level 20 gets 4; any other number leaves the previously
        // saved id.
        switch (levelId)
        {
            case 1:
            case 6:
            case 11:
            case 16:
                PlayerPrefs.SetInt(Prefs.IdEnemyVehicle, 0);
                break;
            case 2:
            case 7:
            case 12:
            case 17:
                PlayerPrefs.SetInt(Prefs.IdEnemyVehicle, 1);
                break;
            case 3:
            case 8:
            case 13:
            case 18:
                PlayerPrefs.SetInt(Prefs.IdEnemyVehicle, 2);
                break;
            case 4:
            case 9:
            case 14:
            case 19:
                PlayerPrefs.SetInt(Prefs.IdEnemyVehicle, 3);
                break;
            case 5:
            case 10:
            case 15:
            case 20:
                PlayerPrefs.SetInt(Prefs.IdEnemyVehicle, 4);
                break;
        }
    }
    /// <summary>
    /// Child i of Pnl_Content is the button for level i + 1, as FncLoadLevel reads it, and that
    /// button's child 1 is its lock overlay. The first level always shows unlocked, and child i is
    /// enabled when i is at most the saved UnlockedLevelId: a value of 2 unlocks levels 2 and 3.
    /// Children 1 to NumberOfLevels - 1 must exist.
    /// </summary>
    private void LevelStateCheck()
    {
        if (SceneManager.GetActiveScene().name == Scenes.SelectLevel)
        {
            GameObject.Find("Pnl_Content").transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            for (int i = 1; i < Values.NumberOfLevels; i++)
            {
                if (i <= PlayerPrefs.GetInt(Prefs.UnlockedLevelId))
                {
                    GameObject.Find("Pnl_Content").transform.GetChild(i).GetComponent<Button>().interactable = true;
                    GameObject.Find("Pnl_Content").transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Find("Pnl_Content").transform.GetChild(i).GetComponent<Button>().interactable = false;
                    GameObject.Find("Pnl_Content").transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Raises the unlock mark to the level after the current one, never lowers it, and caps it at
    /// Values.NumberOfLevels. Passing level 1 (CurrentLevelId 0) with UnlockedLevelId 0 stores 1
    /// and unlocks level 2; replaying level 1 later changes nothing.
    /// </summary>
    private void UnlockNewLevel()
    {
        if (PlayerPrefs.GetInt(Prefs.CurrentLevelId) + 1 > PlayerPrefs.GetInt(Prefs.UnlockedLevelId) &&
            PlayerPrefs.GetInt(Prefs.CurrentLevelId) + 1 <= Values.NumberOfLevels)
        {
            PlayerPrefs.SetInt(Prefs.UnlockedLevelId, PlayerPrefs.GetInt(Prefs.CurrentLevelId) + 1);
        }
    }
    /// <summary>
    /// Shows the rate dialog and pauses only while RateUsPopup is 0; Btn_RateUs sets it to 1, after
    /// which this does nothing.
    /// </summary>
    private void RateUsDialog()
    {
        if (PlayerPrefs.GetInt(Prefs.RateUsPopup) == 0)
        {
            pnlRateUs.SetActive(true);
            FncPauseGame(true);
        }
    }
    /// <summary>
    /// Only ids 1 (accelerometer) and 2 (buttons) are saved and applied; any other id just closes
    /// the chooser.
    /// </summary>
    private void SetController(int controllerId)
    {
        switch (controllerId)
        {
            case 1:
                PlayerPrefs.SetInt(Prefs.ControllerType, controllerId);
                pnlVehAclControls.SetActive(true);
                pnlVehBtnControls.SetActive(false);
                break;
            case 2:
                PlayerPrefs.SetInt(Prefs.ControllerType, controllerId);
                pnlVehAclControls.SetActive(false);
                pnlVehBtnControls.SetActive(true);
                break;
        }
        pnlController.SetActive(false);
    }
 
    /// <summary>
    /// A null clip plays nothing.
    /// </summary>
    private void PlayAudio(AudioClip audioClip)
    {
        if (audioClip)
        {
            mAudioSource.PlayOneShot(audioClip);
        }
    }
    /// <summary>
    /// Highlights the button of the saved player vehicle; an id outside 0 to 2 selects nothing.
    /// </summary>
    private void SelectLevelVehicleButtonsStateToggle()
    {
        switch (PlayerPrefs.GetInt(Prefs.IdPlayerVehicle))
        {
            case 0:
                btnPlayerVehicle1.Select();
                break;
            case 1:
                btnPlayerVehicle2.Select();
                break;
            case 2:
                btnPlayerVehicle3.Select();
                break;
        }
    }
    #endregion

    #region Call Methods
    /// <summary>
    /// Passing false makes Update ask the IAS_Handler for a new advert every frame until true is
    /// passed.
    /// </summary>
    public void FncIasAdvertChanged(bool isAdvertChanged)
    {
        isIasAdvertChanged = isAdvertChanged;
    }
    /// <summary>
    /// Pausing stops background music with Pause so it can resume from the same place. All other
    /// audio sources but this one, which plays the button clicks, are disabled instead. A
    /// timeScale of 0 freezes every deltaTime timer in this class.
    /// </summary>
    public void FncPauseGame(bool isPaused)
    {
        IsGamePaused = isPaused;
        // The canvas is switched on with every call, for pause and resume alike.
        GetComponent<Canvas>().enabled = true;
        AudioSource[] auSourceAll = FindObjectsOfType<AudioSource>();
        if (IsGamePaused)
        {
            for (int i = 0; i < auSourceAll.Length; i++)
            {
                if (auSourceAll[i].gameObject.tag == Tags.GameAudio)
                {
                    auSourceAll[i].Pause();
                }
                else if (auSourceAll[i] != mAudioSource)
                {
                    auSourceAll[i].enabled = false;
                }
            }
            Time.timeScale = 0;
            txtAdColony.text = string.Empty;

            if (SceneManager.GetActiveScene().name == Scenes.Scene1)
            {
                // In the chase scene, pausing also switches the nitro off.
                ScManager.Instance.IsNitroOn = false;
            }
        }
        else
        {
            // Resume unpauses music, enables every source not tagged as music, then restores
            // normal time.
            for (int i = 0; i < auSourceAll.Length; i++)
            {
                if (auSourceAll[i].gameObject.tag == Tags.GameAudio)
                {
                    auSourceAll[i].UnPause();
                }
                else
                {
                    auSourceAll[i].enabled = true;
                }
            }
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Shows the result panel with the pass or fail buttons and the given message, and only a pass
    /// unlocks the next level. It neither pauses nor stops the clock, so the failure paths do both
    /// before calling it.
    /// </summary>
    public void FncMissionComplete(bool isMissionPassed, string missionResult)
    {
        pnlMissionComplete.SetActive(true);
        if (isMissionPassed)
        {
            txtMissionComplete.text = "Mission Passed";
            pnlMissionPassBtns.SetActive(true);
            pnlMissionFailBtns.SetActive(false);
            UnlockNewLevel();
        }
        else
        {
            txtMissionComplete.text = "Mission Failed";
            pnlMissionPassBtns.SetActive(false);
            pnlMissionFailBtns.SetActive(true);
        }
        txtMissionResult.text = missionResult;

    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so renaming a button in the scene cuts
    /// it off from its action. Every call ends with the click sound, whether or not a case matched.
    /// </summary>
    public void FncBtnPress(Button btnPressed)
    {
        switch (btnPressed.name)
        {
            case "Btn_ScMainMenu":
                sceneFaderScript.FncLoadScene(Scenes.MainMenu);
                break;
            case "Btn_ScSelectLevel":
                // Scene changes from these buttons go through the interstitial check, which may
                // show an ad before loading.
                FncCheckAdmobInterstitialAd(Scenes.SelectLevel);
                break;
            case "Btn_ScGamePlay":
                FncCheckAdmobInterstitialAd(Scenes.Scene1);
                break;
            case "Btn_MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case "Btn_ShowPnlSelectVehicle":
                pnlSelectVehicle.SetActive(true);
                SelectLevelVehicleButtonsStateToggle();
                break;
            case "Btn_HidePnlSelectVehicle":
                pnlSelectVehicle.SetActive(false);
                break;
            case "Btn_PlayerVehicle (1)":
                PlayerPrefs.SetInt(Prefs.IdPlayerVehicle, 0);
                break;
            case "Btn_PlayerVehicle (2)":
                PlayerPrefs.SetInt(Prefs.IdPlayerVehicle, 1);
                break;
            case "Btn_PlayerVehicle (3)":
                PlayerPrefs.SetInt(Prefs.IdPlayerVehicle, 2);
                break;

            case "Btn_ChangeCameraView":

                ChangeCameraView();

                break;
            case "Btn_RespawnVehicle":
                // Respawn and reset are handed to the vehicle's own handler.
                playerVehicle.GetComponent<VehicleHandlerPlayer>().FncRespawnVehicle();
                break;
            case "Btn_ResetVehicle":
                playerVehicle.GetComponent<VehicleHandlerPlayer>().FncResetVehicle();
                break;
            // Closes the refill panel; the interstitial check with no scene either opens the ad
            // panel or resumes play. In the Windows editor the vehicle and the game are also
            // unfrozen here directly.
            case "Btn_FuelFull":
                FncCheckAdmobInterstitialAd(null);
                pnlFuelButtons.SetActive(false);
                pnlFuel.SetActive(false);
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    playerVehicle.GetComponent<RigidbodyPause>().pause = false;
                    FncPauseGame(false);
                }
                break;
            case "Btn_Pause":
                FncPauseGame(true);
                pnlPause.SetActive(true);
                break;
            case "Btn_Resume":
                FncPauseGame(false);
                pnlPause.SetActive(false);
                pnlRateUs.SetActive(false);
                break;
            case "Btn_MissionSelect":
                sceneFaderScript.FncLoadScene(Scenes.SelectLevel);
                break;
            case "Btn_ChangeController":
                pnlController.SetActive(true);
                break;
            case "Btn_ControllerAccelerometer":
                SetController(1);
                break;
            case "Btn_ControllerButtons":
                SetController(2);
                break;
            case "Btn_NextMission":
                // CurrentLevelId is 0-based and LoadLevel is 1-based, hence + 2: after level 4,
                // saved as 3, this loads level 5.
                LoadLevel(PlayerPrefs.GetInt(Prefs.CurrentLevelId) + 2);
                break;
            case "Btn_SaveMe":
                // Starts a rewarded video with no AdColony popups and keeps the IAS advert
                // cycling; the reward itself arrives in OnV4VCResult.
                isIasAdvertChanged = false;
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Save Me");
                }
                PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID", false, false);
                break;
            case "Btn_QuitYes":
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Quit Yes");
                }
                Application.Quit();
                break;
            case "Btn_QuitNo":
                if (GoogleAnalyticsV3.instance) { 
                    GoogleAnalyticsV3.instance.LogScreen("Quit No");
                }
                // Resumes only when no other pausing panel is open, as in Quiting.
                if (pnlPause.activeInHierarchy == false && pnlMissionComplete.activeInHierarchy == false &&
                    pnlSettings.activeInHierarchy == false)
                {
                    FncPauseGame(false);
                }
                pnlQuit.SetActive(false);
                break;
            case "Btn_RateUs":
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Quit Rate Us");
                }
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.PoliceChaseExtremeDriving");
                // Marks the rate prompt as done so RateUsDialog no longer shows it.
                PlayerPrefs.SetInt(Prefs.RateUsPopup, 1);
                break;
            case "Btn_RestartMission":
                pnlFuelButtons.SetActive(false);
                pnlFuel.SetActive(false);
                break;
            // Level 1 also has a named case; FncLoadLevel derives the level from a button's
            // position instead.
            case "Btn_Level (1)": LoadLevel(1); break;
        }
        PlayAudio(AudioButtonClick);
    }
    public void FncLoadLevel(Transform btnLevel)
    {
        // The button's position among its siblings gives the level: the first child is level 1,
        // matching the layout LevelStateCheck uses.
        int levelId = btnLevel.GetSiblingIndex() + 1;
        LoadLevel(levelId);
    }
    /// <summary>
    /// Takes the current speed, which the speedometer treats as metres per second, and a usage
    /// rate, and does nothing unless ShowFuelBar is set. Fuel drains with speed; when the tank
    /// empties, the vehicle is frozen and the game paused, the tank refills while paused, and the
    /// fuel buttons appear once it is full.
    /// </summary>
    public void FncUpdateFuel(float curVehSpeed, float fuelUsageSpeed)
    {
        if (ShowFuelBar)
        {
            if (isFuelFinished == false)
            {
                if (curPlayerVehFuel > 0)
                {
                    // The drain per second is fuelUsageSpeed * speed / 40: a rate of 1 at speed 20
                    // uses 0.5 units a second, and speed 0 uses nothing. The last step can end
                    // slightly below zero.
                    curPlayerVehFuel -= fuelUsageSpeed * (curVehSpeed / 40) * Time.deltaTime;
                }
                else
                {
                    isFuelFinished = true;
                    imgFuelRefillHolder.SetActive(true);
                    pnlFuelButtons.SetActive(false);
                    playerVehicle.GetComponent<RigidbodyPause>().pause = true;
                    FncPauseGame(true);
                }
            }
            else
            {
                pnlFuel.SetActive(true);
                if (curPlayerVehFuel < maxPlayerVehFuel)
                {
                    // The refill uses unscaledDeltaTime because timeScale is 0 at this point; it
                    // adds fuelUsageSpeed * 10 per second, so a 100-unit tank at rate 1 refills in
                    // about 10 seconds.
                    curPlayerVehFuel += fuelUsageSpeed * 10 * Time.unscaledDeltaTime;
                }
                else
                {
                    isFuelFinished = false;
                    imgFuelRefillHolder.SetActive(false);
                    pnlFuelButtons.SetActive(true);
                }
            }
            imgFuelCurFg.fillAmount = curPlayerVehFuel / maxPlayerVehFuel;
            imgFuelRefillFg.fillAmount = curPlayerVehFuel / maxPlayerVehFuel;
            #region Speedometer
            if (ShowSpeedometer)
            {
                // The factor 3.6 converts to km/h, padded to width 5 with one decimal: speed 20
                // shows " 72.0 km/h". This sits inside the ShowFuelBar check, so the speedometer
                // also needs that flag.
                txtSpeedometer.text = string.Format("{0,5:0.0} km/h", curVehSpeed * 3.6f);
            }
            #endregion
        }
    }
    public void FncUpdateNitro(float nitroValue)
    {
        // Turns a raw nitro value into a 0 to 1 fill by dividing by ScManager's maximum; StartBody
        // passes 0 to empty the bar.
        nitroValue = (nitroValue / ScManager.Instance.MaxPlayerVehNitroVal);
        imgNitroFgFill.fillAmount = nitroValue;
    }
    public void FncUpdateDist(float dist)
    {
        // Colours the distance bar from green through yellow to red as the enemy pulls away, and
        // fills it by distance over maximum.
        curDistFromEnemyVeh = dist;
        if (curDistFromEnemyVeh < maxDistFromEnemyVeh / 2)
        {
            // Below half the maximum, red rises from 0 to 1 with green at 1: with a maximum of
            // 100, distance 25 gives red 0.5.
            imgDistFg.color = new Color(MapDistValues(curDistFromEnemyVeh, 0, maxDistFromEnemyVeh / 2, 0, 1), 1, 0);
        }
        else
        {
            // From half upward, green falls from 1 to 0 with red at 1: distance 75 gives green (75
            // - 50) * (0 - 1) / 50 + 1 = 0.5.
            imgDistFg.color = new Color(1, MapDistValues(curDistFromEnemyVeh, maxDistFromEnemyVeh / 2, maxDistFromEnemyVeh, 1, 0), 0);
        }
        // Image keeps fillAmount within 0 to 1, so any distance at or beyond the maximum reads as
        // 1 and meets the check below.
        imgDistFg.fillAmount = MapThiefLifeValues(curDistFromEnemyVeh, 0, maxDistFromEnemyVeh, 0, 1);
        // Reaching the full distance ends a running chase as a failure: the clock stops and the
        // game is paused, as when the time runs out.
        if (imgDistFg.fillAmount >= 1 && isMissionStarted)
        {
            isMissionStarted = false;
            FncPauseGame(true);
            FncMissionComplete(false, "Too Slow! The thief got away.");
        }
    }
    /// <summary>
    /// Linear remap of x from [inMin, inMax] to [outMin, outMax] without clamping, so inputs
    /// outside the range map outside the output; equal inMin and inMax divide by zero.
    /// </summary>
    private float MapDistValues(float x, float inMin, float inMax, float outMin, float outMax)
    {
        return (x - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
    public void FncUpdateEnemyHealth(float enemyHealth)
    {
        // Colours the enemy health bar green at full health, yellow at half and red at zero, and
        // fills it by health over maximum.
        curEnemyVehHealth = enemyHealth;
        if (curEnemyVehHealth > maxEnemyVehHealth / 2)
        {
            // Above half, red goes from 1 at half to 0 at full: health 150 of 200 gives red 0.5.
            imgEnemyHealthFg.color = new Color(MapThiefLifeValues(curEnemyVehHealth, maxEnemyVehHealth / 2, maxEnemyVehHealth, 1, 0), 1, 0);
        }
        else
        {
            // At half or below, green goes from 1 at half to 0 at zero: health 50 of 200 gives
            // green 0.5.
            imgEnemyHealthFg.color = new Color(1, MapThiefLifeValues(curEnemyVehHealth, 0, maxEnemyVehHealth / 2, 0, 1), 0);
        }
        imgEnemyHealthFg.fillAmount = MapThiefLifeValues(curEnemyVehHealth, 0, maxEnemyVehHealth, 0, 1);
    }
    private float MapThiefLifeValues(float x, float inMin, float inMax, float outMin, float outMax)
    {
        // The same linear remap as MapDistValues.
        return (x - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
    public void FncEnemyDestroyed(float delayTimeAfterEnemyDestroyed)
    {
        // Acts only when the last health passed to FncUpdateEnemyHealth is zero or less: it stops
        // the clock and starts the delay after which CustomTimer reports a pass.
        if (curEnemyVehHealth <= 0)
        {
            isMissionStarted = false;
            timerMissionCompleteDelay = delayTimeAfterEnemyDestroyed;
        }
    }
    public void FncPlayerFellInWater(bool isDrowning)
    {
        // Shows the water message and starts a three-second respawn countdown, which CustomTimer
        // runs; passing false hides both texts.
        isVehicleDrowning = isDrowning;
        if (isVehicleDrowning)
        {
            timerPlayerDrowned = 3;
            txtWaterFellInfo.gameObject.SetActive(true);
            txtWaterFellInfo.text = "Your vehicle fell into water!";
            txtVehicleRespawnInfo.gameObject.SetActive(true);
            txtVehicleRespawnInfo.text = "Respawning in " + (int)timerPlayerDrowned;
        }
        else
        {
            txtWaterFellInfo.gameObject.SetActive(false);
            txtVehicleRespawnInfo.gameObject.SetActive(false);
        }
    }

    private void ChangeCameraView()
    {
        // Flips between camera positions 1 and 2 on the first VehicleCameraController found.
        isSmoothCamera = !isSmoothCamera;
        if (isSmoothCamera)
        {
            GameObject.FindObjectOfType<VehicleCameraController>().FncChangeCameraPos(1);
        }
        else
        {
            GameObject.FindObjectOfType<VehicleCameraController>().FncChangeCameraPos(2);
        }
    }
    #endregion

    #region Custom Timers
    /// <summary>
    /// Runs four independent countdowns with deltaTime, so each stops while the game is paused;
    /// each is clamped to zero on ending, so its end action runs once.
    /// </summary>
    private void CustomTimer()
    {
        if (timerPlayerDrowned > 0)
        {
            timerPlayerDrowned -= Time.deltaTime;
            // The int cast truncates, so after the first frame the text shows 2, then 1, then 0
            // for the final second.
            txtVehicleRespawnInfo.text = "Respawning in " + (int)timerPlayerDrowned;
            if (timerPlayerDrowned <= 0)
            {
                timerPlayerDrowned = 0;
                txtWaterFellInfo.gameObject.SetActive(false);
                txtVehicleRespawnInfo.text = "Respawned!";
                isVehicleDrowning = false;
                // Keeps the Respawned! text up for two more seconds.
                timerPlayerRespawnMsgLife = 2;
                playerVehicle.GetComponent<VehicleHandlerPlayer>().FncRespawnVehicle();
            }
        }

        if (timerPlayerRespawnMsgLife > 0)
        {
            timerPlayerRespawnMsgLife -= Time.deltaTime;
            if (timerPlayerRespawnMsgLife <= 0)
            {
                timerPlayerRespawnMsgLife = 0;
                txtWaterFellInfo.gameObject.SetActive(false);
                txtVehicleRespawnInfo.gameObject.SetActive(false);
            }
        }

        if (timerMissionStartTimer > 0)
        {
            timerMissionStartTimer -= Time.deltaTime;
            // Whole seconds are shown while more than one second is left; the final second reads
            // Start!.
            if (timerMissionStartTimer > 1)
            {
                txtMissionStartTimer.text = ((int)(timerMissionStartTimer)).ToString();
            }
            else
            {
                txtMissionStartTimer.text = "Start!";
            }
            if (timerMissionStartTimer <= 0)
            {
                timerMissionStartTimer = 0;
                // Revealing the controls and hiding the delay panel also lets Update start the
                // mission clock.
                pnlGamePlayHolder.SetActive(true);
                pnlPlayerControlsDelay.SetActive(false);
            }
        }

        if (timerMissionCompleteDelay > 0)
        {
            timerMissionCompleteDelay -= Time.deltaTime;
            if (timerMissionCompleteDelay <= 0)
            {
                timerMissionCompleteDelay = 0;
                // The pass is reported once the delay set by FncEnemyDestroyed has run out.
                FncMissionComplete(true, "Well Done! You have caught the thief.");
            }
        }
    }
    #endregion

    #region Ads

    #region Admob Ads
    public void FncStatusAdmobBannerAd(bool isReady)
    {
        // These two record ad readiness; the load, show and check methods below branch on the
        // interstitial flag.
        _isBannerAdLoaded = isReady;
    }
    public void FncStatusAdmobInterstitialAd(bool isReady)
    {
        _isInterstitialAdLoaded = isReady;
    }
    public void FncLoadAdmobInterstitialAd()
    {
        // Requests a load only when none is ready, and always hides the ad loading panel through
        // its handler.
        if (_isInterstitialAdLoaded == false)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncHidePnlAdvert();
    }
    public void FncShowAdmobInterstitialAd()
    {
        if (_isInterstitialAdLoaded == true)
        {
            AdmobAd.Instance().ShowInterstitialAd();
        }
    }
    public void FncCheckAdmobInterstitialAd(string sceneToLoad)
    {
        // With a scene name, a ready interstitial opens the loading panel and lets
        // AdvertLoadingHandler load the scene; with none ready, the game is unpaused, the vehicle
        // unfrozen in the chase scene and the scene faded in at once. With null, as after a fuel
        // refill, the same choice is made without a scene load: the panel opens, or play resumes
        // directly.
        if (sceneToLoad != null)
        {
            if (_isInterstitialAdLoaded == true)
            {
                pnlAdvertLoading.SetActive(true);
                pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncLoadScene(sceneToLoad);
            }
            else
            {
                if (SceneManager.GetActiveScene().name == Scenes.Scene1)
                {
                    playerVehicle.GetComponent<RigidbodyPause>().pause = false;
                }
                FncPauseGame(false);
                sceneFaderScript.FncLoadScene(sceneToLoad);
                pnlAdvertLoading.SetActive(false);
            }
        }
        else
        {
            if (_isInterstitialAdLoaded == true)
            {
                pnlAdvertLoading.SetActive(true);
            }
            else
            {
                if (SceneManager.GetActiveScene().name == Scenes.Scene1)
                {
                    playerVehicle.GetComponent<RigidbodyPause>().pause = false;
                }
                FncPauseGame(false);
                pnlAdvertLoading.SetActive(false);
            }
        }
    }
    private void UpdateTxtInterstitial(bool isTxtInterstitialActive, string txtVal)
    {
        // Shows the given text on the interstitial label, or clears and hides it.
        if (isTxtInterstitialActive)
        {
            txtInterstitial.text = txtVal;
            txtInterstitial.gameObject.SetActive(true);
        }
        else
        {

            txtInterstitial.text = string.Empty;
            txtInterstitial.gameObject.SetActive(false);
        }
    }
    #endregion

    #region AdColony Ads
    public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
    {
        // When a rewarded video is available, prePopup chooses between AdColony's offer dialog and
        // showing the video directly, and postPopup is passed on. Otherwise AdColony is configured
        // again and a not-available message is shown.
        if (AdColony.IsV4VCAvailable(zoneID))
        {
            txtAdColony.text = "Play AdColony V4VC Ad";
            if (prePopup)
                AdColony.OfferV4VC(postPopup, zoneID);
            else
                AdColony.ShowV4VC(postPopup, zoneID);
        }
        else
        {
            AdColony.Configure(ProductInfo.BundleVersion, "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
            txtAdColony.text = "Video Ad V4VC Not Available";
        }
    }
    void OnV4VCResult(bool success, string name, int amount)
    {
        // On success the game resumes, the result panel closes and 30 seconds are added: a clock
        // that ran out at 0 restarts at 30 and shows 00:30. Failure only updates the label.
        if (success)
        {
            txtAdColony.text = "V4VC SUCCESS: name = " + name + ", amount = " + amount;
            FncPauseGame(false);
            pnlMissionComplete.SetActive(false);
            curMissionTime += 30.0f;
            // Restarting the clock here reopens it after the failure, or FncEnemyDestroyed, had
            // stopped it.
            isMissionStarted = true;
        }
        else
        {
            txtAdColony.text = "V4VC FAILED!";
        }
    }
    void OnVideoFinished(bool ad_was_shown)
    {
        // Only updates the status label; the reward is handled in OnV4VCResult.
        txtAdColony.text = "Video Ad has finished playing.";
    }
    #endregion
    #endregion

}
