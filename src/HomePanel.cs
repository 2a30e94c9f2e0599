/*
 * Drives the home screen. It shows the saved high score each time it is enabled and sends the
 * buttons to the screens held by GamePlayUIController.instance. Play closes this panel before
 * starting the run. The other screen buttons activate their target first and then deactivate the
 * home panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomePanel : UIPanel
{
    public Text highScore;

    public override void OnEnable()
    {
        // The high score is written before the base panel code runs. A missing key shows 0.
        highScore.text = (PlayerPrefs.GetInt("HighScore")).ToString();
        base.OnEnable();
    }

    public void OnPlayPressed()
    {
        // The panel closes before PlayerController starts the run.
        ClosePanel();
        PlayerController.instance.StartGame();
    }
    public void OnLeaderboardPressed()
    {
    }
    public void OnDailySpinPressed()
    {
        GamePlayUIController.instance.dailySpinScreen.gameObject.SetActive(true);        
        GamePlayUIController.instance.homePanel.gameObject.SetActive(false);
    }
    public void OnShopPressed()
    {
        GamePlayUIController.instance.shopUIScreen.gameObject.SetActive(true);        
        GamePlayUIController.instance.homePanel.gameObject.SetActive(false);        
    }
    public void OnInstructionPressed()
    {
        GamePlayUIController.instance.instructionPanelScreen.gameObject.SetActive(true);        
        GamePlayUIController.instance.homePanel.gameObject.SetActive(false);
    }
    public void OnVideobuttonPressed()
    {
        
    }
    public void OnSettingsPressed()
    {
        GamePlayUIController.instance.settingScreen.gameObject.SetActive(true);        
        GamePlayUIController.instance.homePanel.gameObject.SetActive(false);
    }

    

    public override void OnContentClosed()
    {
        base.OnContentClosed();
    }
}
