/*
 * In-game panel that shows the stored buffalo count (default 10) when enabled. Its pause button
 * swaps to the pause panel.
 */
using UnityEngine;

public class gameplayScreen : UIPanel
{
	private int mission1;

	private int mission2;

	private int mission3;

	private Vector3 currentMsgPos;

	private void Start()
	{
	}

	public override void OnEnable()
	{
		GamePlayUIController.instance.GPbuffalotext.text = string.Empty + PlayerPrefs.GetInt("totalBuffalo", 10);
	}

	public void OnClickPause()
	{
		if (missions.MisInstancse.missionMsg.gameObject.activeInHierarchy)
		{
			// A visible mission message is moved to a fixed position before pausing.
			missions.MisInstancse.missionMsg.transform.position = new Vector3(0f, 254f, 0f);
		}
		ClosePanel();
		GamePlayUIController.instance.pausePanelScreen.gameObject.SetActive(true);
		AudioManager.Instance.FlySound.Pause();
		AudioManager.Instance.VehiclePassSound.Pause();
		PlayerController.instance.ResetTaps();
		// timeScale 0 stops scaled time, which freezes deltaTime-driven motion and timers.
		Time.timeScale = 0f;
	}
}
