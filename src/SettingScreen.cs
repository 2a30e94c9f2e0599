/*
 * Button handlers for the settings screen. Each one hides the settings panel on
 * GamePlayUIController's shared instance and activates either the home panel or the about panel in
 * its place.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingscreen : MonoBehaviour
{

    private void Start()
    {
        
    }

    public void OnClickBackButton()
    {
        GamePlayUIController.instance.settingScreen.gameObject.SetActive(false);
        GamePlayUIController.instance.homePanel.gameObject.SetActive(true);
    }

    public void OnClickAboutButton()
    {
        GamePlayUIController.instance.settingScreen.gameObject.SetActive(false);
        GamePlayUIController.instance.aboutPanelScreen.gameObject.SetActive(true);
    }
}
