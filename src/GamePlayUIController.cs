/*
 * Acts as the scene-wide UI hub and the receiver of the Chartboost ad events it subscribes to.
 * Awake publishes the instance and wires the delegates, and Start then caches the home-screen ads.
 * Other scripts reach every panel through GamePlayUIController.instance. The shouldDisplay
 * handlers pause the background music, and the close handlers resume it. Closing an interstitial
 * while the reviving popup is up revives the player. A completed rewarded video sets a flag that
 * the close handler turns into a box power selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayUIController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. If more than one controller wakes, the last one assigned is the one other
    /// scripts see.
    /// </summary>
    public static GamePlayUIController instance;

    public HomePanel homePanel;
    public GameOver gameOver;
    public displaymsg displayMsgScreen;
    public coinmsg coinMsgScreen;
    public ldrmsg ldrMsgScreen;
    public exitpanel exitMsgScreen;
    public interneterror internetErrorScreen;
    public instructionpanel instructionPanelScreen;
    public aboutpanel aboutPanelScreen;
    public pauseScreen pausePanelScreen;
    public revivingpopup revivingPopupScreen;
    public settingscreen settingScreen;
    public shopui shopUIScreen;
    public dailyspin dailySpinScreen;
    public gameplayScreen gameplay;


    public GameObject reviveAdsPopup;
    public GameObject revivePopup;
    public GameObject videonotfound;

    public Text heartNeeded;
    public Text TotalLife;
    public Text score;
    public Text GPbuffalotext;
    public Text GPcointext;

    public Image hearttimerFiller;
    public Image videofiller;
    public Image lifefiller;

    /// <summary>
    /// Shown as the coin count on the game-over panel by GameOver.OnEnable.
    /// </summary>
    public int coinscollected;
    /// <summary>
    /// Set by didCompleteRewardedVideo and consumed by didCloseRewardedVideo, so a reward needs
    /// completion to arrive before close.
    /// </summary>
    private bool giveReward = false;

    private bool isvideofound = false;

    /// <summary>
    /// Returned by the shouldDisplay handlers. Nothing in this class assigns false, so no ad is
    /// suppressed here.
    /// </summary>
    private bool showInterstitial = true;
    private bool showRewardedVideo = true;

    private void Awake()
    {
        // Assigned before the delegates are wired, so the handlers and other scripts' Start code
        // can reach the controller.
        instance = this;
        SetupDelegates();
        Chartboost.setAutoCacheAds(true);
    }

    private void Start()
    {
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back is ignored while the pause or reviving popup is up or an ad view is visible, so
            // the exit panel can't open over them.
            if (!pausePanelScreen.gameObject.activeInHierarchy && !revivingPopupScreen.gameObject.activeInHierarchy && !Chartboost.isAnyViewVisible())
            {
                Debug.Log("escape pressed");
                exitMsgScreen.gameObject.SetActive(true);

                // Freezing time stops scaled updates. UIButtonAnimation tweens use unscaled time,
                // so the exit panel's buttons still animate.
                Time.timeScale = 0f;
            }
        }
    }

    void SetupDelegates()
    {
        Chartboost.didInitialize += didInitialize;


        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;

        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;


        Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        Chartboost.didFailToRecordClick += didFailToRecordClick;



        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;

        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;

        Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;

        Chartboost.willDisplayVideo += willDisplayVideo;

    }
    // MARK: - Did Initialize

    void didInitialize(bool status)
    {

    }

    // MARK: - Interstitial Delegate Handlers

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissInterstitial(CBLocation location)
    {
    }

    void didCloseInterstitial(CBLocation location)
    {
        Debug.LogError("******* Video closed event ********");
        // Closing an interstitial doubles as the revive reward: when the reviving popup is open,
        // it is hidden and PlayerController.OnRevive runs.
        if (instance.revivingPopupScreen.gameObject.activeInHierarchy)
        {
            instance.revivingPopupScreen.gameObject.SetActive(false);
            PlayerController.instance.OnRevive();
        }

        // On the home screen the same close grants a box power selection instead.
        if (PlayerController.instance.IsHomescreen)
        {
            PowerUps.instance.BoxPowerSelection();
        }
        AudioManager.Instance.bgmusic.UnPause();

    }

    void didClickInterstitial(CBLocation location)
    {

    }

    void didCacheInterstitial(CBLocation location)
    {
        if (location == null)
            videonotfound.SetActive(true);
    }

    bool shouldDisplayInterstitial(CBLocation location)
    {
        // Music is paused here, before the ad shows, which is why each close handler unpauses it.
        AudioManager.Instance.bgmusic.Pause();
        return showInterstitial;
    }


    void didDisplayInterstitial(CBLocation location)
    {
    }





    // MARK: - Click Delegate Handler

    void didFailToRecordClick(CBLocation location, CBClickError error)
    {
    }

    // MARK: - Rewarded Video Delegate Handlers 
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
    }

    void didDismissRewardedVideo(CBLocation location)
    {
    }

    void didCloseRewardedVideo(CBLocation location)
    {
        // Only a video that fired didCompleteRewardedVideo grants the box selection. Closing early
        // leaves giveReward false.
        if (giveReward)
        {
            if (PlayerController.instance.IsHomescreen)
            {
                PowerUps.instance.BoxPowerSelection();
            }
            // Reset so that a later close without completion grants nothing.
            giveReward = false;
        }

        AudioManager.Instance.bgmusic.UnPause();
    }

    void didClickRewardedVideo(CBLocation location)
    {
    }

    void didCacheRewardedVideo(CBLocation location)
    {
    }

    bool shouldDisplayRewardedVideo(CBLocation location)
    {

        AudioManager.Instance.bgmusic.Pause();
        return showRewardedVideo;
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        
        giveReward = true;
        AudioManager.Instance.bgmusic.UnPause();
    }

    void didDisplayRewardedVideo(CBLocation location)
    {

    }


    void didPauseClickForConfirmation()
    {

    }

    void willDisplayVideo(CBLocation location)
    {

    }

    /// <summary>
    /// Turning the panel off and on forces OnDisable and OnEnable even when it was already active.
    /// HomePanel.OnEnable then re-reads the saved high score.
    /// </summary>
    public void EnableHomeUI()
    {
        homePanel.gameObject.SetActive(true);
        homePanel.gameObject.SetActive(false);
        homePanel.gameObject.SetActive(true);
    }

    public void OnWatchAds()
    {
        // The heart timer tween and the revive coroutine are stopped before the network check, so
        // the revive countdown can't keep running while the ad loads.
        instance.hearttimerFiller.DOKill();
        if (PlayerController.instance.reviveModeRoutine != null)
            PlayerController.instance.StopCoroutine(PlayerController.instance.reviveModeRoutine);
        StartCoroutine(CheckInternetConnectivity((success) => {

            if (success)
            {
                // The ad location follows the screen: the home screen uses HomeScreen, and
                // everything else uses GameOver.
                if (PlayerController.instance.IsHomescreen)
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else
                {
                    Chartboost.showInterstitial(CBLocation.GameOver);
                }
            }

            else
                internetErrorScreen.gameObject.SetActive(true);

        }));
    }

    public void OnWatchAdsDeathScreen()
    {
        // Shows only when a game-over interstitial is already cached. Otherwise the press does
        // nothing.
        if (Chartboost.hasInterstitial(CBLocation.GameOver))
            Chartboost.showInterstitial(CBLocation.GameOver);
    }

    /// <summary>
    /// Reachability is inferred from one request to a public web page, and any reported error
    /// counts as offline. The callback runs once, after the request finishes.
    /// </summary>
    public IEnumerator CheckInternetConnectivity(Action<bool> callback)
    {
        WWW www = new WWW("https://www.google.com/");
        yield return www;
        if (www.error != null)
        {
            callback(false);
        }
        else
        {
            callback(true);
        }
    }


    /// <summary>
    /// Refills the game-over interstitial used by OnWatchAds and OnWatchAdsDeathScreen.
    /// </summary>
    public void CacheAdsafterPlay()
    {
        Chartboost.cacheInterstitial(CBLocation.GameOver);
    }
}
