/*
 * Reacts to each trigger the player touches, choosing by the other collider's tag: it moves
 * scenery, starts the jump sequence, changes track, resolves obstacle hits, counts bricks, sets
 * underpass camera state, collects power-ups, removes boxes and pauses for tutorial prompts.
 * Obstacle hits are resolved in two stages: ReturnDirection casts a ray and maps the struck face
 * to a HitDirection, and when that gives Top, Bottom or None, ReturnDirection2 falls back to
 * comparing x positions. Most outcomes are handed to the PlayerController singleton, and progress
 * counters are kept in PlayerPrefs keys.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The face of the struck collider as found by ReturnDirection; None when the ray hits nothing or
/// the normal matches none of the six axes.
/// </summary>
public enum HitDirection
{
	None,
	Top,
	Bottom,
	Forward,
	Back,
	Left,
	Right
}

public class PlayerCollisionsNew : MonoBehaviour
{
	/// <summary>
	/// Branches are tested in order and the first match wins, so the substring tests for "obs" and
	/// "danger" come before every exact tag below. The tutorial branch is reached only when no
	/// earlier tag matches.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (other.tag.Contains("movTrig"))
		{
			// SetRelative adds the offset to the parent's current position, so the parent moves
			// 250 units toward -z over 6 seconds instead of to an absolute point.
			other.transform.parent.gameObject.transform.DOMove(new Vector3(0f,0f,-250f), 6f, false).SetRelative();
			AudioManager.Instance.PlaySound(AudioManager.Instance.VehiclePassSound, 1f);
		}
		else if (other.tag.Contains("objMotionTrig"))
		{
			other.transform.parent.gameObject.transform.DOMove(new Vector3(0f,0f,-200f), 6.5f, false).SetRelative();
		}
		else if (other.tag == Constants.START_SEQUENCE_JUMP_TRIGGER)
		{
			// The trigger is switched off so it cannot start the jump a second time.
			other.gameObject.SetActive(false);
			PlayerController.instance.JumpToBreakWall();
		}
		else if(other.tag == Constants.SLAB_CHANGE_TAG && !base.gameObject.CompareTag("Buffalo"))
		{
			TrackManager.instance.ChangeTrack();
		}
		else if (other.tag.Contains("obs") || other.tag.Contains("danger") || other.CompareTag("combo_obs"))
		{
			// With a shield, a gatecollider hit only calls FadeFunction; other obstacles fall
			// through to the shield branch below, which sets hitWithShield and does no harm.
			if (PlayerController.instance.isShieldActive && other.transform.name.Contains("gatecollider")) {

				PlayerController.instance.FadeFunction(); 
			}  else {

				if (base.gameObject.CompareTag ("Buffalo") && other.transform.name.Contains ("gatecollider")) {


					// Camera tweens are killed and the position reset first, so the shake starts
					// from rest; the return skips the direction checks.
					Camera.main.transform.DOKill (); 
					Camera.main.transform.localPosition = Vector3.zero; 

					Camera.main.DOShakeRotation (0.3f, 5f, 50,90f); 

					PlayerController.instance.isPlayerRidingBuffalo = false; 

					PlayerController.instance.DieWithMovingVehicle (); 
					return;
				} 
				if (!PlayerController.instance.isShieldActive) {
					// The name and object are stored before any outcome, so PlayerController can
					// read lastColObject for this hit.
					VehicleName = other.transform.name;
					PlayerController.instance.lastColObject = other.gameObject;
					HitDirection hitDirectionFirst = ReturnDirection (other.gameObject, base.gameObject);
					// Names containing "4 legs" and the combo_obs tag always lead to Die(false),
					// whatever the direction.
					if (VehicleName.Contains ("4 legs") || other.CompareTag ("combo_obs")) {
						PlayerController.instance.Die (false);
						return;
					}
					else if (hitDirectionFirst == HitDirection.Back) {
						if (VehicleName.Contains ("Bus AC") || VehicleName.Contains ("Jeep") || VehicleName.Contains ("auto") || VehicleName.Contains ("tempo") || VehicleName.Contains("roadroler")) {
							PlayerController.instance.DieWithMovingVehicle ();
						}
						else {
							PlayerController.instance.Die (false);
						}
					}
					else if (hitDirectionFirst == HitDirection.Left) {
						UnityEngine.Debug.LogError ("Marlo HIT huaaaa LEFT");
						PlayerController.instance.BumpLeft ();
					}
					else if (hitDirectionFirst == HitDirection.Right) {

						UnityEngine.Debug.LogError ("Marlo HIT huaaaa Right");
						PlayerController.instance.BumpRight ();
					}
					else if (hitDirectionFirst == HitDirection.Forward) {
						if (VehicleName.Contains ("Bus AC") || VehicleName.Contains ("Jeep") || VehicleName.Contains ("auto") || VehicleName.Contains ("tempo") || VehicleName.Contains("roadroler")) {
							PlayerController.instance.DieWithMovingVehicle ();
						}
						else {
							PlayerController.instance.Die (false);
						}
					}
					else {
						// Reached for Top, Bottom or None. Example: obstacle x 3.0 and runner x
						// 1.0 give an offset of 2.0, outside ±0.5, with the obstacle greater, so
						// "left" and BumpLeft.
						string hitDirectionSecond = this.ReturnDirection2 (other.gameObject, base.gameObject);
						if (hitDirectionSecond == "left") {
							UnityEngine.Debug.LogError ("Marlo HIT huaaaa LEFT");
							PlayerController.instance.BumpLeft ();
						}
						else if (hitDirectionSecond == "right") {
							UnityEngine.Debug.LogError ("Marlo HIT huaaaa Right");
							PlayerController.instance.BumpRight ();
						}
						else if (hitDirectionSecond == "back") {
							if (VehicleName.Contains ("Bus AC") || VehicleName.Contains ("Jeep") || VehicleName.Contains ("auto") || VehicleName.Contains ("tempo") || VehicleName.Contains("roadroler")) {
								PlayerController.instance.DieWithMovingVehicle ();
							}
							else {
								PlayerController.instance.Die (false);
							}
						}
					}
					UnityEngine.Debug.LogError ("Marlo HIT huaaaa" + hitDirectionFirst);
				}  else {


					// A shielded hit on a non-gate obstacle only records the mission flag.
					missions.MisInstancse.hitWithShield = true; 
				} 
			}
		}
		else if (other.tag == Constants.BRICKS_TAG)
		{
			// Each brick adds one to the session counter and its text, to the "totalCoin" total
			// and to "mis_Coin".
			PlayerController.instance.CollectCoin(other.gameObject);
			GamePlayUIController.instance.coinscollected++;
			if (other.gameObject.GetComponent<BricksFollow>() != null)
			{
				Destroy(other.gameObject.GetComponent<BricksFollow>());
			}
			GamePlayUIController.instance.GPcointext.text = string.Empty + GamePlayUIController.instance.coinscollected;
			PlayerPrefs.SetInt("totalCoin", PlayerPrefs.GetInt("totalCoin", 0) + 1);
			temp = PlayerPrefs.GetInt("mis_Coin", 0);
			temp++;
			PlayerPrefs.SetInt("mis_Coin", temp);
		}
		else if (other.tag == Constants.UNDERPASS_TAG)
		{
			// Passes true when the parent is named Gate5 or the grandparent is tagged
			// underpassred; the grandparent must exist for the second test.
			if (other.transform.parent.name.Contains ("Gate5") || other.transform.parent.parent.CompareTag("underpassred")) {
				PlayerController.instance.UnderpassDetected (true);
			} else {
				PlayerController.instance.UnderpassDetected (false);
			}
		}
		else if (other.tag == Constants.UNDERPASS_EXIT_TAG)
		{
			PlayerController.instance.RestoreCameraFromUnderpass();
		}
		else if (other.tag == Constants.SAMOSA_POWER_TAG)
		{
			other.gameObject.SetActive(false);
			PlayerController.instance.CollectMagnetPowerUp();
			// Each pickup adds one both to the shared "mis_power" count and to its own key.
			temp = PlayerPrefs.GetInt("mis_power", 0);
			temp++;
			PlayerPrefs.SetInt("mis_power", temp);
			temp = PlayerPrefs.GetInt("mis_samosa", 0);
			temp++;
			PlayerPrefs.SetInt("mis_samosa", temp);
			// The pickup is hidden now and shown again one second later by ResetPowerPrefab, so
			// the same object can be collected again.
			StartCoroutine(ResetPowerPrefab(other.gameObject));
		}
		else if (other.tag == Constants.FLY_POWER_TAG)
		{
			// While riding the buffalo the fly pickup is ignored and stays visible.
			if(PlayerController.instance.isPlayerRidingBuffalo)
			{
				return;
			}
			other.gameObject.SetActive(false);
			PlayerController.instance.CollectFlyPowerUp();
			temp = PlayerPrefs.GetInt("mis_power", 0);
			temp++;
			PlayerPrefs.SetInt("mis_power", temp);
			temp = PlayerPrefs.GetInt("mis_fly", 0);
			temp++;
			PlayerPrefs.SetInt("mis_fly", temp);
			StartCoroutine(ResetPowerPrefab(other.gameObject));
		}

		else if (other.tag == Constants.BURGER_POWER_TAG)
		{
			other.gameObject.SetActive(false);
			PlayerController.instance.CollectBurgerPowerUp();
			StartCoroutine(ResetPowerPrefab(other.gameObject));
		}
		else if (other.tag == Constants.SHIELD_POWER_TAG)
		{
			other.gameObject.SetActive(false);
			PlayerController.instance.CollectShieldPowerUp();
			StartCoroutine(ResetPowerPrefab(other.gameObject));
		}
		else if (other.tag == Constants.HEART_POWER_TAG)
		{
			other.gameObject.SetActive(false);
			PlayerController.instance.CollectHeartPowerUp();
			StartCoroutine(ResetPowerPrefab(other.gameObject));
		}
		else if (other.tag == Constants.BOX_POWER_TAG)
		{
			Debug.Log ("box trigered"); 
			PlayerPrefs.SetInt ("prizeValue", 1);
			PlayerPrefs.SetInt ("BoxFlag", 1);
			// The flags are saved before PowerUps' coroutine starts; then every object carrying
			// the box tag is destroyed, so none is left to collect.
			StartCoroutine (PowerUps.instance.fetchDateandTime ());

			Track.isboxcollected = true;
			allboxes = GameObject.FindGameObjectsWithTag(Constants.BOX_POWER_TAG);
			for (int i = 0; i < allboxes.Length; i++) {
				Destroy (allboxes [i]);
			}
		}
		else if(PlayerController.instance.inTutorial)
		{
			if(other.gameObject.tag == "lefttut")
			{
				// Each tutorial trigger freezes time, stores a code in tutTocom (1 right, 2 left,
				// 3 jump, 4 slide, 5 tap) and shows the panel with the matching prompt.
				Time.timeScale = 0f;

				PlayerController.instance.tutTocom = 2;
				
				currTutmsg.text = "Swipe left to move left";

				PlayerController.instance.tutorialPanel.SetActive(true);
			}
			else if(other.gameObject.tag == "righttut")
			{
				Time.timeScale = 0f;

				PlayerController.instance.tutTocom = 1;

				currTutmsg.text = "Swipe right to move right";

				PlayerController.instance.tutorialPanel.SetActive(true);
			}
			else if(other.gameObject.tag == "jumptut")
			{
				Time.timeScale = 0f;

				PlayerController.instance.tutTocom = 3;

				currTutmsg.text = "Swipe up to Jump over obstacles";

				PlayerController.instance.tutorialPanel.SetActive(true);
			}
			else if(other.gameObject.tag == "slidetut")
			{
				Time.timeScale = 0f;

				PlayerController.instance.tutTocom = 4;

				currTutmsg.text = "Swipe down to slide under obstacles";

				PlayerController.instance.tutorialPanel.SetActive(true);
			}
			else if(other.gameObject.tag == "taptut")
			{
				Time.timeScale = 0f;

				PlayerController.instance.tutTocom = 5;

				currTutmsg.text = "Double tap for buffalo ride";

				PlayerController.instance.tutorialPanel.SetActive(true);
			}
		}
	}

	private IEnumerator ResetPowerPrefab(GameObject power)
	{
		// WaitForSeconds uses scaled time, so while timeScale is 0 the pickup stays hidden.
		yield return new WaitForSeconds(1f);
		power.SetActive(true);
	}

	private string ReturnDirection2(GameObject obstacle, GameObject runner)
	{
		// "back" when the x gap is within ±0.5 inclusive, "right" when the obstacle lies toward
		// -x, "left" when toward +x.
		float offsetX = obstacle.transform.position.x - runner.transform.position.x;
		if (offsetX <= 0.5f && offsetX >= -0.5f)
		{
			dir = "back";
		}
		else if (obstacle.transform.position.x < runner.transform.position.x)
		{
			dir = "right";
		}
		else if (obstacle.transform.position.x > runner.transform.position.x)
		{
			dir = "left";
		}
		return dir;
	}

	private HitDirection ReturnDirection(GameObject obstacle, GameObject runner)
	{
		HitDirection result = HitDirection.None;
		RaycastHit raycastHit;
		// The ray goes from the runner toward the obstacle's position and reports the first
		// collider it meets, which need not be the obstacle.
		Vector3 toObstacle = (obstacle.transform.position - runner.transform.position).normalized;
		Ray ray = new Ray(runner.transform.position, toObstacle);
		if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider != null)
		{
			Vector3 normal = raycastHit.transform.TransformDirection(raycastHit.normal);
			// The checks run in sequence without else, so if more than one matches, the last one
			// wins.
			if (normal == raycastHit.transform.up)
			{
				result = HitDirection.Top;
			}
			if (normal == -raycastHit.transform.up)
			{
				result = HitDirection.Bottom;
			}
			if (normal == raycastHit.transform.forward)
			{
				result = HitDirection.Forward;
			}
			if (normal == -raycastHit.transform.forward)
			{
				result = HitDirection.Back;
			}
			if (normal == raycastHit.transform.right)
			{
				result = HitDirection.Right;
			}
			if (normal == -raycastHit.transform.right)
			{
				result = HitDirection.Left;
			}
		}
		return result;
	}

	private void Awake()
	{
		// Only the first instance is kept; later ones leave the static field as it is.
		if (PlayerCollisionsNew.instance == null)
		{
			PlayerCollisionsNew.instance = this;
		}
	}
	/// <summary>
	/// Holds the last result of ReturnDirection2 and is kept between calls.
	/// </summary>
	private string dir;

	private string VehicleName;

	public static PlayerCollisionsNew instance;

	/// <summary>
	/// Scratch value for the PlayerPrefs read, increment and write steps.
	/// </summary>
	public int temp;

	public int Boxcount; 

	/// <summary>
	/// Text element for the tutorial prompts; it must be assigned before any tutorial trigger
	/// fires.
	/// </summary>
	public Text currTutmsg;

	private GameObject[] allboxes; 

}
