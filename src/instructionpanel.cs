/*
 * The back button hides the instruction screen and shows the home panel.
 */
using UnityEngine;

public class instructionpanel : MonoBehaviour
{
	private void Start()
	{
	}

	public void OnClickBackButton()
	{
		GamePlayUIController.instance.instructionPanelScreen.gameObject.SetActive(false);
		GamePlayUIController.instance.homePanel.gameObject.SetActive(true);
	}
}
