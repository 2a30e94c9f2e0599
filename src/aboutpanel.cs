using UnityEngine;

public class aboutpanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnClickBackButton()
    {
        // Swaps back from the about panel to the settings screen; needs
        // GamePlayUIController.instance to exist.
        GamePlayUIController.instance.aboutPanelScreen.gameObject.SetActive(false);
        GamePlayUIController.instance.settingScreen.gameObject.SetActive(true);
    }
}
