/*
 * Runs the whole UI for three scenes: main menu, level select and gameplay. It lives on one
 * singleton MonoBehaviour. Awake activates the child panels, looks each one up by name and shows
 * the set that fits the loaded scene. Start then applies level locks, the tutorial, ad setup,
 * analytics and music volume. During gameplay, Update runs every frame: it switches canvases
 * between the scope view and the headshot view, watches the enemies, counts the timer down, pulses
 * the result buttons, moves the tutorial hand and keeps the tracer camera aligned. Button clicks
 * reach FncBtnPress by button name, and other scripts report spawns, kills, health and ad status
 * through the public Fnc methods. Every panel pauses through FncPauseGame, so the panels share one
 * timeScale and one audio state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UiManager : MonoBehaviour
{
    /// <summary>
    /// Only FncPauseGame writes this flag. Update reads it to decide which canvases stay visible.
    /// </summary>
    [HideInInspector]
    public bool IsGamePaused;

    /// <summary>
    /// Base seconds granted per spawned soldier. FncSoldiersSpawned scales it by level to set the
    /// mission clock.
    /// </summary>
    public int TimePerSoldier = 15;
    /// <summary>
    /// Units per second that ButtonPopup moves the button size. It uses unscaled time, so the pulse
    /// keeps running while the result panel has paused the game.
    /// </summary>
    public int BtnAnimSpeed = 5;
    /// <summary>
    /// Added to the stored button size to get the large end of the pulse.
    /// </summary>
    public float BtnPopupScale = 1.5f;
    /// <summary>
    /// Subtracted from the stored button size to get the small end of the pulse.
    /// </summary>
    public float BtnPopdownScale = 1.5f;
    #region References
    /// <summary>
    /// Awake assigns this with no check, so the newest scene's instance always replaces the old
    /// one.
    /// </summary>
    public static UiManager Instance = null;

    private GameObject player;
    public GameObject ImgTracer;
    /// <summary>
    /// Both cameras are found only in the gameplay scene. Tracing copies the pose of the first onto
    /// the second.
    /// </summary>
    private Camera fpsCamera, tracerCamera;

    private GameObject pnlMainMenu,
                            pnlSelectLevel,
                            pnlGamePlay,
                            pnlMissionComplete,
                            pnlPause,
                            pnlSceneFader,
                            pnlQuit,
                            pnlAdvertLoading,
                            pnlBtnsPass,
                            pnlBtnsFail,
                            pnlRateUs;
    /// <summary>
    /// Button sizes captured once in GetGameOjects. ButtonPopup pulses around these base values.
    /// </summary>
    private Vector2 btnNextSize, btnSaveMeSize;
    private Button btnNextLevel,
                        btnReplay,
                        btnSaveMe;
	private Image imgArmor, //Armor image of Player.
					imgHealth; //Health image of Player.

    private Slider sldrZoom;

	private Text txtMissionComplete,
					txtTime, 
					txtSoldiers,
                        txtLevel,
                        txtAdColony,
                        txtInterstitial;
    private GameObject[] imgTracers;
    private GameObject imgTracer;

    #endregion
    #region Private Variables
    /// <summary>
    /// Start records where the first child of Btn_SaveMe's parent sits. A pass result moves that
    /// child, and a fail result puts it back here.
    /// </summary>
    private Vector3 bannerMissionCompletePos;
    /// <summary>
    /// Starts true. It is cleared when a mission ends and set again by a spawn or a rewarded ad.
    /// Timer and MissionProgress only do work while it is true.
    /// </summary>
    private bool isMissionStarted = true;
    /// <summary>
    /// Latch that lets FncMissionComplete run only once per attempt. FncSoldiersSpawned and a
    /// successful rewarded ad clear it.
    /// </summary>
    private bool isMissionCompleted;
    private bool isIasAdvertChanged = true;
    private bool isAiming;
    private bool isAdvertShown;
    /// <summary>
    /// Direction of the button pulse: true shrinks toward the small size, false grows toward the
    /// large size.
    /// </summary>
    private bool isPopup;
    /// <summary>
    /// totalMissionTime is the seconds left on the clock. timeSinceEnemiesKilled builds up the
    /// 2-second delay after the last enemy dies.
    /// </summary>
    private float totalMissionTime,
                        timeSinceEnemiesKilled,
                        timeSinceAdvert,
                        timeBtnPopup;
    private int totalSoldiers;
    /// <summary>
    /// Decremented by FncSoldierKilled. Timer stops ticking once it reaches zero.
    /// </summary>
    private int soldiersRemaining;
    #endregion
    #region Tutorial
    /// <summary>
    /// Each hint's child at index 1 is the hand image that TutMoveHand slides back and forth.
    /// </summary>
    private RectTransform hint1, hint2, hint3, hint4;
    private Vector3 rImgHand, rImgArrow;
    private bool isTutorialOn;
    /// <summary>
    /// Flips every 0.7 s of unscaled time and chooses which of two x targets the hand moves toward.
    /// </summary>
    private bool canMoveToNewPos;
    private float timehandChangeDir;
    /// <summary>
    /// Counts clicks in a cycle of 1, 2, 0. The value sets which hint a click closes.
    /// </summary>
    private int clickCount;
    #endregion
    #region Components
    private Gun gunScript;
    private GunHanddle gunHanddleScript;
    private FPSController fpsMotor;
    private SceneFader sceneFaderScript;
    private GoogleAnalyticsV3 googleAnalyticsV3Script;
    private AdmobAdAgent admobAdAgentScript;
    #endregion
    #region Admob Ads Status (Interstitial, Banner)
    /// <summary>
    /// Static, so ad readiness survives scene loads. The FncStatus callbacks set these flags.
    /// </summary>
    private static bool _isBannerAdLoaded = false;
    private static bool _isInterstitialAdLoaded = false;
    private float txtAdHideTime;
    #endregion
    #region AdColony
    private static Dictionary<string, int> currencies; //String = Currency Name, Integer = Currency Amount
    private static Dictionary<string, int> nativeCurrencies; //String = Native Virtual Currency Name, Integer = Native Virtual Currency Amount
    private static Dictionary<string, int> v4vcRewards; //Dictionary, contains reward item names and amounts for the V4VC ad (not native currency)
    #endregion

    /// <summary>
    /// Steps the level-one tutorial through four hints. The first click closes hint 1 and the
    /// second closes hint 2. Hints 3 and 4 are closed by the Btn_Aim and Btn_Fire cases in
    /// FncBtnPress. Each frame, the active hint's hand eases toward one of two x targets, and the
    /// target alternates every 0.7 s.
    /// </summary>
    void TutMoveHand()
    {
        if (isTutorialOn)
        {
            // The click is counted before the hint checks below. That way the same click that
            // brings the count to 1 also closes hint 1 in this frame.
            if (Input.GetMouseButtonDown(0))
            {
                clickCount++; 
                // Wraps on the third click: 1, 2, 3 becomes 1, 2, 0.
                if (clickCount > 2)
                {
                    clickCount = 0;
                }
            }

            // The direction toggle uses unscaled time, but the Lerp steps below use
            // Time.deltaTime. So while timeScale is 0, the hand holds still even though its target
            // keeps flipping.
            timehandChangeDir += Time.unscaledDeltaTime;
            if (timehandChangeDir > 0.7f)
            {
                timehandChangeDir = 0f;
                canMoveToNewPos = !canMoveToNewPos;
            }
            
            if (hint1.gameObject.activeInHierarchy)
            {
                rImgHand = hint1.transform.GetChild(1).GetComponent<RectTransform>().position;
                if (canMoveToNewPos)
                {
                    // A Lerp factor of 3 × deltaTime at 60 fps is about 0.05, so the hand closes
                    // roughly 5% of the gap each frame. Only x moves, toward 50 units either side
                    // of the hint's centre.
                    hint1.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, hint1.position.x + 50f, 3f * Time.deltaTime), rImgHand.y, rImgHand.z);
                }
                else
                {
                    hint1.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, hint1.position.x - 50f, 3f * Time.deltaTime), rImgHand.y, rImgHand.z);
                }

                if (Input.GetMouseButtonDown(0) && clickCount == 1)
                {
                    hint1.gameObject.SetActive(false);
                    hint2.gameObject.SetActive(true);
                }
            }

            if (hint2.gameObject.activeInHierarchy)
            {
                rImgHand = hint2.transform.GetChild(1).GetComponent<RectTransform>().position;

                // Hint 2 points at the minimap. Its hand swings between two-thirds of the
                // minimap's width and its full width to the right, and y snaps to the minimap's y.
                RectTransform miniMapBg = GameObject.Find("MiniMap - BackGround").GetComponent<RectTransform>();

                if (canMoveToNewPos)
                {
                    hint2.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, miniMapBg.position.x + (miniMapBg.sizeDelta.x / 1.5f), 3f * Time.deltaTime), miniMapBg.position.y, rImgHand.z);
                }
                else
                {
                    hint2.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, miniMapBg.position.x + (miniMapBg.sizeDelta.x), 3f * Time.deltaTime), miniMapBg.position.y, rImgHand.z);
                }

                if (Input.GetMouseButtonDown(0) && clickCount == 2)
                {
                    // If an Img_Aim object already exists, the player is treated as already scoped
                    // in. The zoom hint is then skipped and the fire hint shown directly.
                    if (!GameObject.Find("Img_Aim"))
                    {
                        hint2.gameObject.SetActive(false);
                        hint3.gameObject.SetActive(true);
                    }
                    else
                    {
                        hint2.gameObject.SetActive(false);
                        hint3.gameObject.SetActive(false);
                        hint4.gameObject.SetActive(true);
                    }
                }
            }

            if (hint3.gameObject.activeInHierarchy)
            {
                rImgHand = hint3.transform.GetChild(1).GetComponent<RectTransform>().position;

                // Hint 3 points at Btn_Aim. The hand swings between half the button's width and
                // its full width to the left of the button's position.
                RectTransform btnZoom = GameObject.Find("Btn_Aim").GetComponent<RectTransform>();

                if (canMoveToNewPos)
                {
                    hint3.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, btnZoom.position.x - (btnZoom.sizeDelta.x/2f), 3f * Time.deltaTime), btnZoom.position.y, rImgHand.z);
                }
                else
                {
                    hint3.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, btnZoom.position.x - (btnZoom.sizeDelta.x), 3f * Time.deltaTime), btnZoom.position.y, rImgHand.z);
                }
            }

            if (hint4.gameObject.activeInHierarchy)
            {
                rImgHand = hint4.transform.GetChild(1).GetComponent<RectTransform>().position;

                // Hint 4 points at Btn_Fire, using the same half-width and full-width offsets as
                // hint 3.
                RectTransform btnFire = GameObject.Find("Btn_Fire").GetComponent<RectTransform>();

                if (canMoveToNewPos)
                {
                    hint4.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, btnFire.position.x - (btnFire.sizeDelta.x/2f), 3f * Time.deltaTime), btnFire.position.y, rImgHand.z);
                }
                else
                {
                    hint4.transform.GetChild(1).GetComponent<RectTransform>().position = new Vector3(Mathf.Lerp(rImgHand.x, btnFire.position.x - (btnFire.sizeDelta.x), 3f * Time.deltaTime), btnFire.position.y, rImgHand.z);
                }
            }
        }
    }

    /// <summary>
    /// This order matters. Instance is set first so other scripts can reach it. timeScale is reset
    /// to 1 because a pause in the previous scene can leave it at 0. The children are activated
    /// before any lookup because GameObject.Find only returns active objects.
    /// </summary>
    void Awake()
    {
        //Initializing.
        Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1f;

        // Must run before GetGameOjects, or the Find calls would miss panels that are saved
        // inactive.
        EnableAllChildObjects();

        GetGameOjects();

        // Needs the references from GetGameOjects. This is also where the result, pause, quit and
        // rate-us panels get hidden again after being activated.
        EnableDisableObjects();

        // Use any publisher implementation of the delegates 
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
    }

    void Start()
    {
        // Locks and unlocks the level buttons, which only happens in the select scene.
        // PlayTutorial then sets the level label and the hint states in gameplay.
        LevelStateCheck();
        PlayTutorial();

        // Configure AdColony
        AdColony.Configure(
            "2.0.0",                                               // App version
            "YOUR_ADCOLONY_APP_ID",                                // App ID
            "YOUR_ADCOLONY_ZONE_ID");                              // Zone ID(s) 

        // Asks for an interstitial only if none is loaded yet. The loading panel is hidden either
        // way.
        FncLoadAdmobInterstitialAd();

        if (GoogleAnalyticsV3.instance)
        {
            switch (Application.loadedLevelName)
            {
                case "S0_MainMenu":
                    GoogleAnalyticsV3.instance.LogScreen("Main Menu");
                    break;
                case "S0_SelectLevel":
                    GoogleAnalyticsV3.instance.LogScreen("Select Level");
                    break;
                case "S1_GamePlay":
                    break;
            }
        }

        // PlayTutorial has already set the hints. Forcing hints 2 to 4 off again keeps only hint 1
        // visible at the start.
        if (Application.loadedLevelName == "S1_GamePlay")
        {
            hint2.gameObject.SetActive(false);
            hint3.gameObject.SetActive(false);
            hint4.gameObject.SetActive(false);

            // Captured before any result can move it, so a later fail result can restore it.
            bannerMissionCompletePos = btnSaveMe.transform.parent.GetChild(0).GetComponent<RectTransform>().position;

            if (GameObject.FindGameObjectWithTag("GameAudio"))
            {
                // The music is quieter during gameplay (0.2) and at full volume in the menus (1).
                GameObject.FindGameObjectWithTag("GameAudio").GetComponent<AudioSource>().volume = 0.2f;
            }
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("GameAudio"))
            {
                GameObject.FindGameObjectWithTag("GameAudio").GetComponent<AudioSource>().volume = 1f;
            }
        }
    }

    /// <summary>
    /// Quiting runs in every scene so Escape always works. All remaining work is for gameplay only.
    /// </summary>
    void Update()
    {
        Quiting();

        if (Application.loadedLevelName == "S1_GamePlay")
        {
            Canvas[] canvases = FindObjectsOfType<Canvas>();

            for (int i = 0; i < canvases.Length; i++)
            {
                // Scoped view, not paused: every canvas except Canvas_HeadShot is shown.
                if (fpsCamera.enabled && !IsGamePaused)
                {
                    if (canvases[i].name == "Canvas_HeadShot")
                    {
                        canvases[i].enabled = false;
                    }
                    else
                    {
                        canvases[i].enabled = true;
                    }
                }
                else if (!fpsCamera.enabled && !IsGamePaused)
                {
                    if (canvases[i].name == "Canvas_HeadShot")
                    {
                        canvases[i].enabled = true;
                    }
                    else
                    {
                        canvases[i].enabled = false;
                    }
                }
                else if (fpsCamera.enabled && IsGamePaused)
                {
                    if (canvases[i].name != "Canvas")
                    {
                        canvases[i].enabled = false;
                    }
                }
            }
        }
        else
        {
            // Outside gameplay, this object's own canvas is kept on every frame.
            GetComponent<Canvas>().enabled = true;
        }


        if (Application.loadedLevelName == "S1_GamePlay")
        {
            // The gun's zoom follows the slider only while the player's FpsInput is active.
            if (player.GetComponent<FpsInput>().isActiveAndEnabled)
            {
                Zoom();
            }

            MissionProgress();
            Timer();
            ButtonPopup();
            TutMoveHand();
            Tracing();
        }
    }

    /// <summary>
    /// Unlike Awake, this sets Instance only when none exists and leaves an existing instance in
    /// place.
    /// </summary>
    void CheckForObjectRedundancy()
    {
        if (Instance == null) //If the instance is non-existent, resisgn it as this game object.
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Called only from EnableDisableObjects, in the main menu scene. It writes IDs onto the
    /// analytics and ad objects, which are found by name.
    /// </summary>
    void SetIds()
    {
        //Game & App Performance Tracking via Google Analytics v3.
        googleAnalyticsV3Script = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalyticsV3Script.androidTrackingCode = "YOUR_GA_TRACKING_CODE";
        googleAnalyticsV3Script.productName = "Desert War - Sniper Hitman";
        googleAnalyticsV3Script.bundleIdentifier = "com.examplegames.DesertWar";
        googleAnalyticsV3Script.bundleVersion = "2.0.0";

        //Google Admob Banner & Interstitial.
        admobAdAgentScript = GameObject.Find("AdmobAdAgent").GetComponent<AdmobAdAgent>();
        admobAdAgentScript.bannerAdUnitIdAndroid = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        admobAdAgentScript.interstitialAdUnitIdAndroid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    }


    /// <summary>
    /// Only the direct children of the first child are activated. Objects deeper down keep their
    /// saved active state.
    /// </summary>
    void EnableAllChildObjects() //We Enable all the UI panel for this game, because the panel 'i.e. Pnl_SceneFader' is not getting enable while starting the game from 'Editor I.e Play Mode'
    {
        transform.GetChild(0).gameObject.SetActive(true);

        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The player, camera, script and hint lookups run only in gameplay. The panel, button, image,
    /// slider and text lookups run in every scene, so each scene's UI needs objects with these
    /// names.
    /// </summary>
    void GetGameOjects()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (Application.loadedLevelName == "S1_GamePlay")
        {
            // Both cameras must sit at these child paths under the object tagged Player.
            fpsCamera = player.transform.FindChild("FPSmain/FPSCamera").GetComponent<Camera>();
            tracerCamera = player.transform.FindChild("FPSmain/TracerCamera").GetComponent<Camera>();
        }

        if(Application.loadedLevelName == "S1_GamePlay")
        {
            gunScript = player.GetComponentInChildren<Gun>();
            gunHanddleScript = player.GetComponent<GunHanddle>();
            fpsMotor = player.GetComponent<FPSController>();
            hint1 = GameObject.Find("Hint (1)").GetComponent<RectTransform>();
            hint2 = GameObject.Find("Hint (2)").GetComponent<RectTransform>();
            hint3 = GameObject.Find("Hint (3)").GetComponent<RectTransform>();
            hint4 = GameObject.Find("Hint (4)").GetComponent<RectTransform>();
        }

        sceneFaderScript = GetComponentInChildren<SceneFader>();

        pnlMainMenu = GameObject.Find("Pnl_MainMenu");
        pnlSelectLevel = GameObject.Find("Pnl_SelectLevel");
        pnlGamePlay = GameObject.Find("Pnl_GamePlay");
        pnlMissionComplete = GameObject.Find("Pnl_MissionComplete");
        pnlPause = GameObject.Find("Pnl_Pause");
        pnlSceneFader = GameObject.Find("Pnl_SceneFader");
        pnlQuit = GameObject.Find("Pnl_Quit");
        pnlAdvertLoading = GameObject.Find("Pnl_AdvertLoading");
        pnlBtnsPass = GameObject.Find("Pnl_ButtonsPass");
        pnlBtnsFail = GameObject.Find("Pnl_ButtonsFail");
        pnlRateUs = GameObject.Find("Pnl_RateUs");

        btnNextLevel = GameObject.Find("Btn_NextLevel").GetComponent<Button>();
        btnSaveMe = GameObject.Find("Btn_SaveMe").GetComponent<Button>();
        // Sizes read at scene start become the base values for ButtonPopup's pulse.
        btnNextSize = btnNextLevel.GetComponent<RectTransform>().sizeDelta;
        btnSaveMeSize = btnSaveMe.GetComponent<RectTransform>().sizeDelta;

        imgHealth = GameObject.Find("Img_HealthFg").GetComponent<Image>();

        sldrZoom = GameObject.Find("Sldr_Zoom").GetComponent<Slider>();

        txtMissionComplete = GameObject.Find("Txt_MissionComplete").GetComponent<Text>();
        txtTime = GameObject.Find("Txt_Time").GetComponent<Text>();
        txtSoldiers = GameObject.Find("Txt_Soldiers").GetComponent<Text>();
        txtLevel = GameObject.Find("Txt_Level").GetComponent<Text>();
        txtAdColony = GameObject.Find("Txt_Ad").GetComponent<Text>();
    }

    /// <summary>
    /// Hides the overlay panels first, then shows the one main panel that matches the scene. For a
    /// scene name not listed here, the three main panels stay active as EnableAllChildObjects left
    /// them.
    /// </summary>
    void EnableDisableObjects()
    {
        pnlMissionComplete.SetActive(false);
        pnlPause.SetActive(false);
        pnlQuit.SetActive(false);
        pnlRateUs.SetActive(false);

        switch (Application.loadedLevelName)
        {
            case "S0_MainMenu":
                pnlMainMenu.SetActive(true);
                pnlSelectLevel.SetActive(false);
                pnlGamePlay.SetActive(false);
                SetIds();
                break;
            case "S0_SelectLevel":
                pnlMainMenu.SetActive(false);
                pnlSelectLevel.SetActive(true);
                pnlGamePlay.SetActive(false);
                break;
            case "S1_GamePlay":
                pnlMainMenu.SetActive(false);
                pnlSelectLevel.SetActive(false);
                pnlGamePlay.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Escape toggles the quit dialog. When it closes, the game unpauses only if no result, pause or
    /// rate-us panel is still open. Otherwise that panel's pause would be lost.
    /// </summary>
    void Quiting()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (pnlQuit.activeInHierarchy)
            {
                if ((!pnlMissionComplete.activeInHierarchy) && (!pnlPause.activeInHierarchy) && (!pnlRateUs.activeInHierarchy))
                {
                    FncPauseGame(false);
                }
                pnlQuit.SetActive(false);
            }
            else
            {
                // Opening the dialog logs the screen, then pauses before showing the panel so the
                // game stops behind it.
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("PreClose");
                }
                FncPauseGame(true);
                pnlQuit.SetActive(true);
            }
        }
    }

    void Zoom()
    {
        // The cast drops the fraction, so a slider value of 2.7 selects zoom index 2.
        gunScript.IndexZoom = (int)sldrZoom.value;
    }

    /// <summary>
    /// Pausing pauses the music sources tagged GameAudio, which keeps their playback position, and
    /// disables every other AudioSource. It also turns off the listener on the camera tagged
    /// FpsCamera, unless that camera is named TracerCamera, and sets timeScale to 0. Unpausing
    /// reverses each step. Only sources that exist at the moment of the call are affected.
    /// </summary>
    void FncPauseGame(bool isPaused)
    {
        IsGamePaused = isPaused;
        // Turns this object's Canvas back on. Update may have switched it off in the headshot
        // view, and the pause and result panels need it to draw.
        GetComponent<Canvas>().enabled = true;

        AudioSource[] aud = FindObjectsOfType<AudioSource>();
        if (IsGamePaused)
        {
            for (int i = 0; i < aud.Length; i++)
            {
                if (aud[i].gameObject.tag == "GameAudio")
                {
                    aud[i].Pause();
                }
                else
                {
                    aud[i].enabled = false;
                }

            }
            if (Application.loadedLevelName == "S1_GamePlay")
            {
                if (GameObject.FindGameObjectWithTag("FpsCamera").name != "TracerCamera")
                {
                    GameObject.FindGameObjectWithTag("FpsCamera").GetComponent<AudioListener>().enabled = false;
                }
            }

            Time.timeScale = 0;
            // Clears any ad message when a pause starts.
            txtAdColony.text = string.Empty;
        }
        else
        {
            if (Application.loadedLevelName == "S1_GamePlay")
            {
                if (GameObject.FindGameObjectWithTag("FpsCamera").name != "TracerCamera")
                {
                    GameObject.FindGameObjectWithTag("FpsCamera").GetComponent<AudioListener>().enabled = true;
                }
            }

            for (int i = 0; i < aud.Length; i++)
            {
                if (aud[i].gameObject.tag == "GameAudio")
                {
                    aud[i].UnPause();
                }
                else
                {
                    aud[i].enabled = true;
                }
            }
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Handles one or two enemies tagged Enemy. Once all of them have hp at or below 0, it adds up
    /// 2 s of scaled time before calling CallMissionComplete (about 121 frames at 60 fps). With no
    /// tagged enemy at all, the mission passes at once. With three or more enemies, nothing happens
    /// here.
    /// </summary>
    void MissionProgress()
    {
        if (GameObject.FindGameObjectsWithTag("Enemy").Length == 2)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

            if (enemies[0].GetComponent<DamageManager>().hp <= 0 && enemies[1].GetComponent<DamageManager>().hp <= 0)
            {
                if (isMissionStarted)
                {
                    timeSinceEnemiesKilled += Time.deltaTime;
                    if (timeSinceEnemiesKilled > 2f)
                    {
                        timeSinceEnemiesKilled = 0f;
                        isMissionStarted = false;
                        CallMissionComplete();
                    }
                }
            }
        }
        else if (GameObject.FindGameObjectsWithTag("Enemy").Length == 1)
        {
            if (GameObject.FindGameObjectWithTag("Enemy").GetComponent<DamageManager>().hp <= 0)
            {
                if (isMissionStarted)
                {
                    timeSinceEnemiesKilled += Time.deltaTime;
                    if (timeSinceEnemiesKilled > 2f)
                    {
                        timeSinceEnemiesKilled = 0f;
                        isMissionStarted = false;
                        CallMissionComplete();
                    }
                }
            }
        }
        else if (GameObject.FindGameObjectWithTag("Enemy") == false)
        {
            if (isMissionStarted)
            {
                isMissionStarted = false;
                FncMissionComplete(true);
            }
        }
    }

    /// <summary>
    /// Deactivates each enemy's DamageManager and destroys every Projector object in the scene
    /// before showing the pass result.
    /// </summary>
    void CallMissionComplete()
    {
        //Deactivate all enemies and destroy remaining enemy soldies projectors.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<DamageManager>().FncDeactivate();
        }

        Projector[] projectors = FindObjectsOfType<Projector>();
        for (int i = 0; i < projectors.Length; i++)
        {
            Destroy(projectors[i].gameObject);
        }

        FncMissionComplete(true);
    }

    /// <summary>
    /// Returns from the result screen. It zooms out if the scope is up, sets the zoom slider to its
    /// maximum, unpauses, hides the result panel and re-applies the tutorial state. It is shared by
    /// Next Level, Replay and the rewarded-ad revive.
    /// </summary>
    void AfterMissionCompleteUiDisplayed()
    {
        if (GameObject.Find("Img_Aim"))
        {
            player.GetComponent<GunHanddle>().ZoomOut();
            sldrZoom.value = sldrZoom.maxValue;
        }
        else
        {
            sldrZoom.value = sldrZoom.maxValue;
        }

        FncPauseGame(false);
        pnlMissionComplete.SetActive(false);
        PlayTutorial();
        IAS_Manager.Instance.ResetMainBanners();
    }

    /// <summary>
    /// Counts the mission clock down and formats it as mm:ss. For example, 125 seconds left gives 2
    /// minutes and 5 seconds, shown as "02:05". At zero the run is failed. It only runs while the
    /// mission is started and soldiers remain, so a finished or pre-spawn level never ticks.
    /// </summary>
    void Timer()
    {
        if (isMissionStarted && soldiersRemaining > 0)
        {
            totalMissionTime -= Time.deltaTime;

            if (totalMissionTime >= 60f)
            {
                txtTime.color = new Color(255, 255, 255, 255);
                txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
                // For example, 605 seconds gives 10 minutes and 5 seconds, which shows as "10:05"
                // through the two-digit branch.
                int minutes = ((int)totalMissionTime) / 60;
                int seconds = ((int)totalMissionTime) % 60;
                if (minutes <= 9)
                {
                    if (seconds <= 9)
                    {
                        txtTime.text = "0" + minutes + ":0" + seconds;
                    }
                    else
                    {
                        txtTime.text = "0" + minutes + ":" + seconds;
                    }
                }
                else
                {
                    if (seconds <= 9)
                    {
                        txtTime.text = minutes + ":0" + seconds;
                    }
                    else
                    {
                        txtTime.text = minutes + ":" + seconds;
                    }
                }
            }
            else if (totalMissionTime >= 10f && totalMissionTime < 60f)
            {
                // From 10 to 59 seconds, the display is "00:" plus the whole seconds, such as
                // "00:42".
                txtTime.text = "00:" + ((int)totalMissionTime);
                txtTime.color = new Color(255, 255, 255, 255);
                txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                // Below 10 seconds, the digits turn red and tilt by a random whole number of
                // degrees from -5 to 4, because the maximum of the integer Random.Range is
                // excluded.
                txtTime.text = "00:0" + ((int)totalMissionTime);
                txtTime.color = new Color(255, 0, 0, 255);
                txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, Random.Range(-5, 5));
            }

            // At zero the clock is clamped so it never shows a negative value. Next is disabled
            // and the run fails. FncMissionComplete clears isMissionStarted, so the clock stops on
            // the next frame.
            if (totalMissionTime <= 0f)
            {
                totalMissionTime = 0f;

                btnNextLevel.interactable = false;
                FncPauseGame(true);
                FncMissionComplete(false);
            }
        }
    }

    /// <summary>
    /// Button numbers start at 1 and the stored ID starts at 0, so Btn_Level (3) stores 2. The pref
    /// is written in the same call that starts the fader.
    /// </summary>
    void LoadLevel(int levelId)
    {
        sceneFaderScript.FncLoadScene("S1_GamePlay");
        PlayerPrefs.SetInt("CurrentLevelId", levelId - 1);
    }

    /// <summary>
    /// The button for level 1 (child 0) always has its child at index 1 hidden. For each later
    /// button i, the button is enabled and that child hidden when i is at most UnlockedLevelId;
    /// otherwise the button is disabled and the child shown. With UnlockedLevelId 3, children 1 to
    /// 3 (levels 2 to 4) are open.
    /// </summary>
    void LevelStateCheck()
    {
        if (Application.loadedLevelName == "S0_SelectLevel")
        {
            GameObject.Find("Pnl_Content").transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            for (int i = 1; i < Values.NumberOfLevels; i++)
            {
                if (i <= PlayerPrefs.GetInt("UnlockedLevelId"))
                {
                    Debug.Log("New Level has unlocked: " + i);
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
    /// Starts each SoldierTracer's animation, but only while an Img_Aim object exists.
    /// </summary>
    void TraceSoldiers()
    {
        SoldierTracer[] soldiers = FindObjectsOfType<SoldierTracer>();
        for (int i = 0; i < soldiers.Length; i++)
        {
            if (GameObject.Find("Img_Aim"))
            {
                Debug.Log("--------------------------");
                soldiers[i].FncAnimateTracer();
            }
        }
    }

    /// <summary>
    /// Level ID 0 starts the tutorial at hint 1 with the click count reset. Every other level hides
    /// all four hints and turns the tutorial off.
    /// </summary>
    void PlayTutorial()
    {
        if (Application.loadedLevelName == "S1_GamePlay")
        {
            txtLevel.text = "Level: " + (GameManager.Instance.CurLevelId + 1);
            if (GameManager.Instance.CurLevelId == 0)
            {
                isTutorialOn = true;
                clickCount = 0;
                hint1.gameObject.SetActive(true);
                hint2.gameObject.SetActive(false);
                hint3.gameObject.SetActive(false);
                hint4.gameObject.SetActive(false);
            }
            else
            {
                isTutorialOn = false;
                hint1.gameObject.SetActive(false);
                hint2.gameObject.SetActive(false);
                hint3.gameObject.SetActive(false);
                hint4.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pulses both result buttons between their base size minus BtnPopdownScale and their base size
    /// plus BtnPopupScale. With a 200×80 base, scales of 1.5 and speed 5, a button grows to
    /// 201.5×81.5 in 0.3 s, then shrinks to 198.5×78.5 in 0.6 s. MoveTowards lands exactly on its
    /// target, so the equality checks below can flip the direction.
    /// </summary>
    void ButtonPopup()
    {
        if (isPopup)
        {
            btnSaveMe.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.MoveTowards(btnSaveMe.GetComponent<RectTransform>().sizeDelta.x, btnSaveMeSize.x - BtnPopdownScale, BtnAnimSpeed * Time.unscaledDeltaTime), Mathf.MoveTowards(btnSaveMe.GetComponent<RectTransform>().sizeDelta.y, btnSaveMeSize.y - BtnPopdownScale, BtnAnimSpeed * Time.unscaledDeltaTime));

            btnNextLevel.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.MoveTowards(btnNextLevel.GetComponent<RectTransform>().sizeDelta.x, btnNextSize.x - BtnPopdownScale, BtnAnimSpeed * Time.unscaledDeltaTime), Mathf.MoveTowards(btnNextLevel.GetComponent<RectTransform>().sizeDelta.y, btnNextSize.y - BtnPopdownScale, BtnAnimSpeed * Time.unscaledDeltaTime));
        }
        else
        {
            btnSaveMe.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.MoveTowards(btnSaveMe.GetComponent<RectTransform>().sizeDelta.x, btnSaveMeSize.x + BtnPopupScale, BtnAnimSpeed * Time.unscaledDeltaTime), Mathf.MoveTowards(btnSaveMe.GetComponent<RectTransform>().sizeDelta.y, btnSaveMeSize.y + BtnPopupScale, BtnAnimSpeed * Time.unscaledDeltaTime));

            btnNextLevel.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.MoveTowards(btnNextLevel.GetComponent<RectTransform>().sizeDelta.x, btnNextSize.x + BtnPopupScale, BtnAnimSpeed * Time.unscaledDeltaTime), Mathf.MoveTowards(btnNextLevel.GetComponent<RectTransform>().sizeDelta.y, btnNextSize.y + BtnPopupScale, BtnAnimSpeed * Time.unscaledDeltaTime));
        }

        // The direction flips when either button reaches an end. This keeps both buttons in step,
        // because they share one speed and equal offsets.
        if (btnSaveMe.GetComponent<RectTransform>().sizeDelta == new Vector2(btnSaveMeSize.x - BtnPopdownScale, btnSaveMeSize.y - BtnPopdownScale) || btnNextLevel.GetComponent<RectTransform>().sizeDelta == new Vector2(btnNextSize.x - BtnPopdownScale, btnNextSize.y - BtnPopdownScale))
        {
            isPopup = false;
        }
        else
            if (btnSaveMe.GetComponent<RectTransform>().sizeDelta == new Vector2(btnSaveMeSize.x + BtnPopupScale, btnSaveMeSize.y + BtnPopupScale) || btnNextLevel.GetComponent<RectTransform>().sizeDelta == new Vector2(btnNextSize.x + BtnPopupScale, btnNextSize.y + BtnPopupScale))
        {
            isPopup = true;
        }
    }

    /// <summary>
    /// The pref defaults to 0 when unset, so the dialog keeps appearing until Btn_RateUs stores 1.
    /// </summary>
    void RateUsDialog()
    {
        if (PlayerPrefs.GetInt("RateUsPopup") == 0)
        {
            pnlRateUs.SetActive(true);
            FncPauseGame(true);
        }
    }

    /// <summary>
    /// Copies the position, rotation and field of view, so whatever the tracer camera renders lines
    /// up with the scoped view.
    /// </summary>
    void Tracing()
    {
        tracerCamera.transform.position = fpsCamera.transform.position;
        tracerCamera.transform.rotation = fpsCamera.transform.rotation;

        tracerCamera.fieldOfView = fpsCamera.fieldOfView;
    }

    /// <summary>
    /// One handler for every button, chosen by the GameObject's name. A button whose name matches
    /// no case does nothing, so renaming a button in the scene changes its behaviour.
    /// </summary>
    public void FncBtnPress(Button button)
    {
        switch (button.name)
        {
            case "Btn_MainMenu":
                sceneFaderScript.FncLoadScene("S0_MainMenu");
                break;
            case "Btn_Next":
                // Goes through the interstitial check, which either lets the loading panel show
                // the ad and load the scene, or loads the scene directly.
                FncCheckAdmobInterstitialAd("S0_SelectLevel");
                break;
            case "Btn_Play":
                sceneFaderScript.FncLoadScene("S1_GamePlay");
                break;
            case "Btn_Back":
                sceneFaderScript.FncLoadScene("S0_MainMenu");
                break;
            case "Btn_MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
                break;
            case "Btn_Fire":
                gunHanddleScript.Shoot();
                if (hint4.gameObject.activeInHierarchy)
                {
                    hint4.gameObject.SetActive(false);
                }

                // When enemy sight is switched off, the first shot turns every EyeSight mesh
                // collider back on.
                if (GameManager.Instance.DeactivateEnemySight)
                {
                    EyeSight[] eyeSights = FindObjectsOfType<EyeSight>();
                    for (int i = 0; i < eyeSights.Length; i++)
                    {
                        eyeSights[i].GetComponent<MeshCollider>().enabled = true;
                    }
                }
                break;
            case "Btn_Aim":
                gunHanddleScript.Zoom();
                // Moves the tutorial from the zoom hint on to the fire hint.
                if (hint3.gameObject.activeInHierarchy)
                {
                    hint3.gameObject.SetActive(false);
                    hint4.gameObject.SetActive(true);
                }
                break;
            case "Btn_Rotate":
                fpsMotor.FncRotate();
                break;
            case "Btn_SoldierTracer":
                TraceSoldiers();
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
                sceneFaderScript.FncLoadScene("S0_SelectLevel");
                break;
            case "Btn_NextLevel":
                // GameManager records the pass first. The UI then returns to play for the next
                // level.
                GameManager.Instance.FncMissionComplete(true);
                AfterMissionCompleteUiDisplayed();
                if (GameManager.Instance.CurLevelId == 9) //After the completion of Level 10, rate us dialog will pop-up.
                {
                    RateUsDialog();
                }
                break;
            case "Btn_ReplayLevel":
                GameManager.Instance.FncMissionComplete(false);
                // Replay turns Next back on, since a failure turned it off.
                btnNextLevel.interactable = true;
                AfterMissionCompleteUiDisplayed();
                break;
            case "Btn_SaveMe"://1 Time Rewarded Ad Btn
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Save Me");
                }
                // Plays the rewarded video with no popups. The revive itself arrives later through
                // OnV4VCResult.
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
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Quit No");
                }
                // Follows the same rule as Escape in Quiting: the game stays paused while a
                // result, pause or rate-us panel is open.
                if ((!pnlMissionComplete.activeInHierarchy) && (!pnlPause.activeInHierarchy) && (!pnlRateUs.activeInHierarchy))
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
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.DesertWar");
                // Storing 1 stops RateUsDialog from showing again.
                PlayerPrefs.SetInt("RateUsPopup", 1);
                FncPauseGame(false);
                pnlRateUs.SetActive(false);
                break;
            case "Btn_Level (1)":
                LoadLevel(1);
                break;
            case "Btn_Level (2)":
                LoadLevel(2);
                break;
            case "Btn_Level (3)":
                LoadLevel(3);
                break;
            case "Btn_Level (4)":
                LoadLevel(4);
                break;
            case "Btn_Level (5)":
                LoadLevel(5);
                break;
            case "Btn_Level (6)":
                LoadLevel(6);
                break;
            case "Btn_Level (7)":
                LoadLevel(7);
                break;
            case "Btn_Level (8)":
                LoadLevel(8);
                break;
            case "Btn_Level (9)":
                LoadLevel(9);
                break;
            case "Btn_Level (10)":
                LoadLevel(10);
                break;
            case "Btn_Level (11)":
                LoadLevel(11);
                break;
            case "Btn_Level (12)":
                LoadLevel(12);
                break;
            case "Btn_Level (13)":
                LoadLevel(13);
                break;
            case "Btn_Level (14)":
                LoadLevel(14);
                break;
            case "Btn_Level (15)":
                LoadLevel(15);
                break;
            case "Btn_Level (16)":
                LoadLevel(16);
                break;
            case "Btn_Level (17)":
                LoadLevel(17);
                break;
            case "Btn_Level (18)":
                LoadLevel(18);
                break;
            case "Btn_Level (19)":
                LoadLevel(19);
                break;
            case "Btn_Level (20)":
                LoadLevel(20);
                break;
        }
    }

    public void FncMissionComplete(bool isMissionPassed)
    {
        // The latch makes this run only once per attempt, even though the timer, health and enemy
        // checks can all call it. The interstitial check may unpause, but the FncPauseGame(true)
        // at the end always pauses the result screen again.
        if (!isMissionCompleted)
        {
            isMissionCompleted = true;

            //Google Admob Interstitial AD
            FncCheckAdmobInterstitialAd(null);

            //Setting the Level logging
            txtLevel.text = "Level: " + (GameManager.Instance.CurLevelId + 1);

            if (isMissionStarted)
            {
                isMissionStarted = false;
            }

            if (isMissionPassed) //Charater killed the Enemy before the time ends.
            {
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Level " + (GameManager.Instance.CurLevelId + 1) + ": Completed.");
                }
                txtMissionComplete.text = "Level Passed";
                btnSaveMe.interactable = false;
                btnSaveMe.gameObject.SetActive(false);
                // On a pass, Save Me is hidden and the first child of its parent is moved onto the
                // parent's position. On a fail, it returns to the position recorded in Start.
                btnSaveMe.transform.parent.GetChild(0).GetComponent<RectTransform>().position = btnSaveMe.transform.parent.GetComponent<RectTransform>().position;
                pnlBtnsPass.SetActive(true);
                pnlBtnsFail.SetActive(false);
                // Only a pass unlocks the next level.
                GameManager.Instance.FncUnlockNewLevel();
            }
            else //The timer ended or the character died.
            {
                if (GoogleAnalyticsV3.instance)
                {
                    GoogleAnalyticsV3.instance.LogScreen("Level " + (GameManager.Instance.CurLevelId + 1) + ": Failed.");
                }
                txtMissionComplete.text = "Level Failed";
                btnSaveMe.gameObject.SetActive(true);
                btnSaveMe.interactable = true;
                btnSaveMe.transform.parent.GetChild(0).GetComponent<RectTransform>().position = bannerMissionCompletePos;
                pnlBtnsPass.SetActive(false);
                pnlBtnsFail.SetActive(true);
            }
            FncPauseGame(true);
            pnlMissionComplete.SetActive(true);
        }
    }

    public void FncPlayerHealth(int playerHealth)
    {
        // Health runs from 0 to 100, so 35 fills the bar to 0.35. At 0 or below, the run fails the
        // same way a timeout does.
        imgHealth.fillAmount = playerHealth / 100f;
        if (playerHealth <= 0)
        {
            btnNextLevel.interactable = false;
            FncPauseGame(true);
            FncMissionComplete(false);
        }
    }

    public void FncSoldierKilled()
    {
        // When this reaches 0, Timer stops counting down.
        soldiersRemaining--;
        txtSoldiers.text = soldiersRemaining + " / " + totalSoldiers;
    }

    public void FncSoldiersSpawned(int totalSoldiersRemaining)
    {
        // Starts a fresh attempt: it refills the counts and clears both mission latches so the
        // clock and the enemy checks run again.
        totalSoldiers = totalSoldiersRemaining;
        soldiersRemaining = totalSoldiers;
        txtSoldiers.text = soldiersRemaining + " / " + totalSoldiers;
        isMissionStarted = true;
        isMissionCompleted = false;
        Debug.Log("Level: " + (GameManager.Instance.CurLevelId + 1));

        if (GameManager.Instance.CurLevelId == 0)
        {
            // With TimePerSoldier 15 and 4 soldiers, the clock is 180 s for ID 0, 160 s for ID 1,
            // 120 s for ID 2, 60 s for IDs 3 to 9 and 30 s for ID 10 and above.
            totalMissionTime = totalSoldiersRemaining * TimePerSoldier * 3;
        }
        else if (GameManager.Instance.CurLevelId == 1)
        {
            totalMissionTime = totalSoldiersRemaining * (TimePerSoldier + 25);
        }
        else if (GameManager.Instance.CurLevelId == 2)
        {
            totalMissionTime = totalSoldiersRemaining * (TimePerSoldier * 2);
        }
        else if (GameManager.Instance.CurLevelId >= 3 && GameManager.Instance.CurLevelId < 10)
        {
            totalMissionTime = totalSoldiersRemaining * TimePerSoldier;
        }
        else
        {
            totalMissionTime = (totalSoldiersRemaining * TimePerSoldier) / 2f;
        }

        // Shows raw seconds until Timer reformats the text on the next frame.
        txtTime.text = totalMissionTime.ToString();
    }

    IEnumerator SelectLevelLoadDelay(float delayTime)
    {
        // WaitForSeconds uses scaled time, so this does not finish while timeScale is 0.
        yield return new WaitForSeconds(delayTime);
        sceneFaderScript.FncLoadScene("S0_SelectLevel");
    }


    #region Ad Agents
    public void FncIasAdvertChanged(bool isAdvertChanged)
    {
        isIasAdvertChanged = isAdvertChanged;
    }

    //Admob Agents & Status Agents
    public void FncStatusAdmobBannerAd(bool isReady)
    {
        // The ad agent calls these status setters whenever ad readiness changes.
        _isBannerAdLoaded = isReady;
    }

    public void FncStatusAdmobInterstitialAd(bool isReady)
    {
        _isInterstitialAdLoaded = isReady;
    }

    public void FncLoadAdmobInterstitialAd()
    {
        // Skips a new request while an interstitial is already loaded.
        if (!_isInterstitialAdLoaded)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncHidePnlAdvert();

    }

    public void FncShowAdmobInterstitialAd()
    {
        if (_isInterstitialAdLoaded)
        {
            AdmobAd.Instance().ShowInterstitialAd();
        }
    }

    public void FncCheckAdmobInterstitialAd(string sceneToLoad)
    {
        // If a scene is given and an ad is ready, the loading panel handles the scene load. With
        // no ad ready, the game unpauses and fades straight to the scene. A null scene does the
        // same without loading anything.
        if (sceneToLoad != null)
        {
            if (_isInterstitialAdLoaded)
            {
                pnlAdvertLoading.SetActive(true);
                pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncLoadScene(sceneToLoad);
            }
            else
            {
                FncPauseGame(false);
                sceneFaderScript.FncLoadScene(sceneToLoad);
                pnlAdvertLoading.SetActive(false);
            }
        }
        else
        {
            if (_isInterstitialAdLoaded)
            {
                pnlAdvertLoading.SetActive(true);
            }
            else
            {
                FncPauseGame(false);
                pnlAdvertLoading.SetActive(false);
            }
        }
    }

    void UpdateTxtInterstitial(bool isTxtInterstitialActive, string txtVal)
    {
        // Shows the message, or clears it and hides the text.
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

    //AdColony Agents & Status Agents
    public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
    {
        // If a video is available, the old message is cleared and the ad plays, with prePopup
        // choosing between offering it and showing it directly. Otherwise AdColony is configured
        // again and the player sees a notice.
        if (AdColony.IsV4VCAvailable(zoneID))
        {
            txtAdColony.text = string.Empty;
            if (prePopup) //Pre-Popup is set to true, that means player can deny the Advert thinking this would not boost his play.
            {
                AdColony.OfferV4VC(postPopup, zoneID);
            }
            else //Pre-Popup is set to false, that means would never know this is a Advert before playing a Advert.
            {
                AdColony.ShowV4VC(postPopup, zoneID);
            }
        }
        else
        {
            AdColony.Configure(
            "2.0.0",
            "YOUR_ADCOLONY_APP_ID",
            "YOUR_ADCOLONY_ZONE_ID");
            txtAdColony.text = "Video Ad Not Available";
        }
    }


    //ADCOLONY DELEGATES

    //If an indended Ad is not currently available The AdColony SDK may choose to serve a different video ad of equal or greater value.
    //If you require intent based verification of an ad impression, you should overide the delegates.
    void OnV4VCResult(bool success, string name, int amount)
    {
        // On success, the failed run is revived. The result screen is closed and play unpaused
        // first, then 30 s is added and both latches reset, so a run that timed out at 0 resumes
        // with 30 s left. Health is refilled as well.
        if (success)
        {
            txtAdColony.text = string.Empty;
            btnNextLevel.interactable = true;
            AfterMissionCompleteUiDisplayed();
            totalMissionTime += 30;
            isMissionStarted = true;
            isMissionCompleted = false;
            player.GetComponent<DamageManager>().FncResetPlayerHealth();
        }
        else
        {
            txtAdColony.text = "Video Ad FAILED!";
        }
    }

    //Called when a video has finished - notifies you how a video has ended so you can decide on whether or not to give a user a reward
    void OnVideoFinished(bool ad_was_shown)
    {
        // Runs however the video ended and only clears the ad message. Any reward is handled in
        // OnV4VCResult.
        txtAdColony.text = string.Empty;
    }

    #endregion
}
