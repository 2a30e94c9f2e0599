/*
 * Hides the message screen held by GamePlayUIController when the back button handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class displaymsg : MonoBehaviour
{
    private void Start()
    {
    }
    public void OnClickBackButton()
    {
        GamePlayUIController.instance.displayMsgScreen.gameObject.SetActive(false);
    }
}
