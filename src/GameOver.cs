/*
 * Fills the game-over panel with the run's results and handles its share, home and replay buttons.
 * OnEnable reads the saved high score and diamonds from PlayerPrefs and the live score and coins
 * from the PlayerController and GamePlayUIController singletons, so both must exist before the
 * panel is shown. The home button checks the saved prizeValue flag. When the flag is set, it shows
 * the PowerUps box panel and clears the flag. The next press then leaves the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System;
using Facebook.Unity;

public class GameOver : UIPanel
{
    public Text Score;
    public Text HighScore;
    public Text GoldCollected;
    public Text DiamondCollected;
    public GameObject boxpanel;
    public GameObject LoadingScreen;

    private Action closeEvent = null;
   



    /// <summary>
    /// Refreshed every time the panel is shown. Diamonds default to 3 when the key has never been
    /// saved, and the score is truncated to an int.
    /// </summary>
    public override void OnEnable()
    {
        HighScore.text = (string.Empty + PlayerPrefs.GetInt("HighScore"));
        Score.text = (string.Empty + (int)PlayerController.instance.Score);
        GoldCollected.text = string.Empty + GamePlayUIController.instance.coinscollected;
        DiamondCollected.text = string.Empty + PlayerPrefs.GetInt("totalDiamond", 3);
        AudioManager.Instance.bgmusic.Stop();

    }

    public void OnSharePressed()
    {
        Debug.Log("!!!!!!!!!Share Called");
        // The shared score is the best one saved in PlayerPrefs, not the score of the run just
        // ended.
        String shareText = "My Highest Score is: " + PlayerPrefs.GetInt("HighScore") + "Come and Play !!!! Bruhhhhh";

       

        Uri storeUri = new Uri("https://play.google.com/store/apps/details?id=com.dorlarel.sardaarg&hl=en");

        Uri photoUri = new Uri("https://www.google.com/search?q=saradarji+game+photos&source=lnms&tbm=isch&sa=X&ved=0ahUKEwifjpDT-tXfAhXDuo8KHTZzDY8Q_AUIDigB&biw=1333&bih=554#imgrc=uyPXvLoDMvvlZM:");
        // The callback is null, so the result of the share is not handled here.
        FB.ShareLink(storeUri, "Hey !! I am Playing SardarJi", shareText, photoUri, null);


    }
    public void OnHomePressed()
    {
        // A prizeValue of 1 marks a pending box reward. A missing key reads as 0 and goes straight
        // to the scene load.
        if (PlayerPrefs.GetInt("prizeValue", 0) == 1)
        {
            PowerUps.instance.buyBoxPanel.SetActive(true);
            // PowerUps.isBoxPanelactive is set only after a one-second wait, which starts after
            // the box panel is already visible.
            StartCoroutine(DelayforBoxReward());
            // The flag is cleared right away, so a second press takes the else path and loads the
            // scene.
            PlayerPrefs.SetInt("prizeValue", 0);
        }
        else
        {
            // The loading screen is turned on first, so it covers the asynchronous load of build
            // index 1.
            LoadingScreen.SetActive(true);
            System .GC .Collect();
            SceneManager.LoadSceneAsync(1);
        }
       
     
    }

    IEnumerator DelayforBoxReward()
    {
        yield return new WaitForSeconds(1f);
        PowerUps.instance.isBoxPanelactive = true;


    }

    public void OnReplayPressed()
    {        
        // Loads the scene named start synchronously, unlike the asynchronous load on the home
        // path.
        SceneManager.LoadScene("start");
    }

    public override void OnContentClosed()
    {
        base.OnContentClosed();
        // closeEvent is optional, and the null check keeps closing from throwing when none is set.
        if (closeEvent != null)
            closeEvent();
    }
}
