/*
 * Back button handler that hides the daily spin screen and shows the home panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class dailyspin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnClickBackButton () {
    GamePlayUIController.instance.dailySpinScreen.gameObject.SetActive(false);
    GamePlayUIController.instance.homePanel.gameObject.SetActive(true);

  }
}
