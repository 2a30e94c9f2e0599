/*
 * Shop screen handlers. The back button swaps the shop panel for the home panel, and purchasePack
 * passes the given string to SmartIAPAndroid's Purchase with null callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopui: MonoBehaviour
{

    private void Start()
    {
    }

    public void OnClickBackButton()
    {
        GamePlayUIController.instance.shopUIScreen.gameObject.SetActive(false);
        GamePlayUIController.instance.homePanel.gameObject.SetActive(true);
    }
   
    public void purchasePack(string value)
    {
        SmartIAPAndroid.Instance().Purchase(value, null, null);
    }
}
