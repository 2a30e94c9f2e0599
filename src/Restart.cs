/*
 * Resets a run by hiding every used and restricted track, emptying the track lists and turning
 * obstacles off. It then reruns the track manager and player setup and restores normal time scale.
 */
using UnityEngine;

public class Restart : MonoBehaviour
{

	public GameObject wallprefab;
	public static Restart instance;
	
	public void ReStartGame()
	{
		
		TrackManager.instance.usedTracks.ForEach(x => x.gameObject.SetActive(false));
		TrackManager.instance.restrictedTracks.ForEach(x => x.gameObject.SetActive(false));
		TrackManager.instance.trackPool.Clear();
		TrackManager.instance.usedTracks.Clear();
		TrackManager.instance.restrictedTracks.Clear();
		// This is cleared before TrackmanagerStart2 runs, so any track enabled while the manager
		// restarts skips obstacle and box spawning in Track.OnEnable.
		PlayerController.instance.shouldShowObstacles = false;
		TrackManager.instance.TrackmanagerStart2();
		PlayerController.instance.playercontrAwake();
		PlayerController.instance.playercontrStart();
		Time.timeScale = 1;
	}
}
