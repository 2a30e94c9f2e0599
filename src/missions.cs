/*
 * Runs a three-slot mission system. Each slot holds a mission type from 0 to 10 that keys into
 * MissionList, a table of target counts. Awake loads the targets and the slot types from
 * PlayerPrefs, and Start sets each slot's red or tick image from its saved completion flag. Every
 * frame, Update compares the progress counters in PlayerPrefs against the targets, and it marks a
 * slot complete when its counter reaches the target, sliding in a message as it does. Once all
 * three flags are set in the same frame, Update clears them, raises the target for each completed
 * type, reloads the table, calls UIControls.UIinstance.generateMission, and zeroes every counter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
public class missions : MonoBehaviour {
	/// <summary>
	/// Static access point. Awake assigns it on every instance, so the instance that woke last is
	/// the one it points to.
	/// </summary>
	public static missions MisInstancse;
	/// <summary>
	/// Mission type for each slot. The type is a key into MissionList and selects a case in Update
	/// and in displayMissionMsg. A value outside 0–10 matches no case, so that slot can never
	/// complete.
	/// </summary>
	public int mission1, mission2, mission3;
	/// <summary>
	/// missionValue is a scratch counter. Update's comparisons and the update coroutines all reuse
	/// it within one frame.
	/// </summary>
	int temp, missionValue;
	/// <summary>
	/// Per slot, the red image marks a pending mission and the tick marks a completed one.
	/// missionMsg is the sliding banner used by displayMissionMsg.
	/// </summary>
	public Image M1red, M2red, M3red, M1tick, M2tick, M3tick, missionMsg;
	/// <summary>
	/// Maps a mission type to its target. Keys 0–9 come from the ach_ PlayerPrefs keys, and key 10
	/// is fixed at 1 and never refreshed.
	/// </summary>
	public Dictionary<int,int> MissionList = new Dictionary<int, int> ();
	/// <summary>
	/// updateScore stores this value times 1.2 under scoreMultiplier. For example, at the initial
	/// 1f it stores 1.2.
	/// </summary>
	public float ScoreMultiplier=1f;
	public Text missionCompleted;
	/// <summary>
	/// Completion condition for mission type 10. It is held only in memory, not in PlayerPrefs, so
	/// Awake and the cycle reset both clear it.
	/// </summary>
	public bool hitWithShield;
	/// <summary>
	/// Score progress is read as a float from mis_score, unlike the other counters, which are ints.
	/// </summary>
	float scoreProgress;
	/// <summary>
	/// Start and end points of the banner's slide. Each message begins by snapping to MsgInitPos.
	/// </summary>
	public Transform MsgInitPos, MsgFinalPos;
	void Awake()
	{
		if (MisInstancse == null) {

			MisInstancse = this;
		} 
		hitWithShield = false;
		// Assigns unconditionally, so the null check above does not stop a later instance from
		// replacing the reference.
		MisInstancse = this;
		// Builds the target table with Add. This fills the keys exactly once per instance, because
		// Add would throw if a key were already present. On a fresh save the defaults apply, for
		// example a coin target of 200.
		MissionList.Add (0,PlayerPrefs.GetInt("ach_coin",200));
		MissionList.Add (1,PlayerPrefs.GetInt("ach_power",5));
		MissionList.Add (2,PlayerPrefs.GetInt("ach_score",5000));
		MissionList.Add (3,PlayerPrefs.GetInt("ach_jump",40));
		MissionList.Add (4,PlayerPrefs.GetInt("ach_slide",40));
		MissionList.Add (5,PlayerPrefs.GetInt("ach_burger",5));
		MissionList.Add (6,PlayerPrefs.GetInt("ach_samosa",5));
		MissionList.Add (7,PlayerPrefs.GetInt("ach_fly",2));
		MissionList.Add (8,PlayerPrefs.GetInt("ach_shield",5));
		MissionList.Add (9,PlayerPrefs.GetInt("ach_heart",5));
		// Type 10 needs a single event, so its target is a constant and has no stored key.
		MissionList.Add (10,1);
		// The defaults give slot types 0, 1 and 2 (coins, power-ups, score) when no saved choice
		// exists.
		mission1 = PlayerPrefs.GetInt ("mission1", 0);
		mission2 = PlayerPrefs.GetInt ("mission2", 1);
		mission3 = PlayerPrefs.GetInt ("mission3", 2);
	}
	// Use this for initialization
	void Start () 
	{
		// Syncs the images with the saved flags before the first Update. Update then keeps them in
		// step from frame to frame.
		if (PlayerPrefs.GetInt ("M1complete",0) == 1) {
			M1red.gameObject.SetActive (false);
			M1tick.gameObject.SetActive (true);
		} else {
			M1red.gameObject.SetActive (true);
			M1tick.gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("M2complete",0) == 1) {
			M2red.gameObject.SetActive (false);
			M2tick.gameObject.SetActive (true);
		} else {
			M2red.gameObject.SetActive (true);
			M2tick.gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("M3complete",0) == 1) {
			M3red.gameObject.SetActive (false);
			M3tick.gameObject.SetActive (true);
		} else {
			M3red.gameObject.SetActive (true);
			M3tick.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetInt without a default returns 0 for a missing key, so on a fresh save all three slots
		// count as incomplete. While the slot is pending, the red image is shown again every
		// frame.
		if (PlayerPrefs.GetInt ("M1complete") == 0)
		{
			M1red.gameObject.SetActive (true);
			M1tick.gameObject.SetActive (false);
			// Dispatches on the slot's type. Each case reads that type's counter and compares it
			// with MissionList, using greater-or-equal.
			switch (mission1) {
			case 0:
				// Worked example: with a target of 200 and mis_Coin at 200, the test passes. The
				// banner starts and M1complete becomes 1. From the next frame on, the outer check
				// skips this block, so the banner fires only once.
				missionValue = PlayerPrefs.GetInt ("mis_Coin");
				if (missionValue >= MissionList [0]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 1:
				missionValue = PlayerPrefs.GetInt ("mis_power");
				if (missionValue >= MissionList [1]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 2:
				// The int target is promoted to float for the comparison. For example, a score of
				// 4999.5 against 5000 still counts as pending.
				scoreProgress = PlayerPrefs.GetFloat("mis_score");
				if (scoreProgress >= MissionList [2]) {
					StartCoroutine(displayMissionMsg (mission1));
					// Logs when the score mission in slot one completes.
					Debug.Log ("score mission complete");
					PlayerPrefs.SetInt ("M1complete", 1);
					Debug.LogError ("Mission 1 complete in case of score");
					Debug.LogError ("mi_temp" + scoreProgress);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);

				} else {
					scoreProgress = PlayerPrefs.GetFloat("mis_score");

					PlayerPrefs.SetFloat ("mis_score", scoreProgress);
				}
				break;
			case 3:
				missionValue = PlayerPrefs.GetInt ("mis_jump");
				if (missionValue >= MissionList [3]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 4:
				missionValue = PlayerPrefs.GetInt ("mis_slide");
				if (missionValue >= MissionList [4]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 5:
				missionValue = PlayerPrefs.GetInt ("mis_burger");
				if (missionValue >= MissionList [5]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 6:
				missionValue = PlayerPrefs.GetInt ("mis_samosa");
				if (missionValue >= MissionList [6]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 7:
				missionValue = PlayerPrefs.GetInt ("mis_fly");
				if (missionValue >= MissionList [7]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 8:
				missionValue = PlayerPrefs.GetInt ("mis_shield");
				if (missionValue >= MissionList [8]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 9:
				missionValue = PlayerPrefs.GetInt ("mis_heart");
				if (missionValue >= MissionList [9]) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			case 10:
				// Type 10 completes on the in-memory flag alone. There is no counter and no
				// MissionList comparison.
				if (hitWithShield) {
					StartCoroutine(displayMissionMsg (mission1));
					PlayerPrefs.SetInt ("M1complete", 1);
					M1red.gameObject.SetActive (false);
					M1tick.gameObject.SetActive (true);
				}
				break;
			}
		}

		//Mission 2 switch
		if (PlayerPrefs.GetInt ("M2complete") == 0) {
			// Slot two repeats slot one's per-type checks exactly, using mission2 and the
			// M2complete flag.
			M2red.gameObject.SetActive (true);
			M2tick.gameObject.SetActive (false);
			switch (mission2) {
			case 0:
				missionValue = PlayerPrefs.GetInt ("mis_Coin");
				if (missionValue >= MissionList [0]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 1:
				missionValue = PlayerPrefs.GetInt ("mis_power");
				if (missionValue >= MissionList [1]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 2:
				scoreProgress = PlayerPrefs.GetFloat("mis_score");
				// As in slot one, the float score progress is compared with the promoted int
				// target.
				if (scoreProgress >= MissionList [2]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					Debug.LogError ("Mission 2 complete in case of score");
					Debug.LogError ("mi_temp" + scoreProgress);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				} else {
					scoreProgress = PlayerPrefs.GetFloat("mis_score");
					Debug.Log ("before increase " + scoreProgress);
					
					Debug.Log ("after increase " + scoreProgress);
					PlayerPrefs.SetFloat ("mis_score", scoreProgress);
				}
				break;
			case 3:
				missionValue = PlayerPrefs.GetInt ("mis_jump");
				if (missionValue >= MissionList [3]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 4:
				missionValue = PlayerPrefs.GetInt ("mis_slide");
				if (missionValue >= MissionList [4]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 5:
				missionValue = PlayerPrefs.GetInt ("mis_burger");
				if (missionValue >= MissionList [5]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 6:
				missionValue = PlayerPrefs.GetInt ("mis_samosa");
				if (missionValue >= MissionList [6]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 7:
				missionValue = PlayerPrefs.GetInt ("mis_fly");
				if (missionValue >= MissionList [7]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 8:
				missionValue = PlayerPrefs.GetInt ("mis_shield");
				if (missionValue >= MissionList [8]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 9:
				missionValue = PlayerPrefs.GetInt ("mis_heart");
				if (missionValue >= MissionList [9]) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			case 10:
				// Type 10 for slot two also relies only on the in-memory shield flag.
				if (hitWithShield) {
					StartCoroutine(displayMissionMsg (mission2));
					PlayerPrefs.SetInt ("M2complete", 1);
					M2red.gameObject.SetActive (false);
					M2tick.gameObject.SetActive (true);
				}
				break;
			}
		}
		//Mission 3 switch
		if (PlayerPrefs.GetInt ("M3complete") == 0) {
			// Slot three follows the same pattern, using mission3 and M3complete.
			M3red.gameObject.SetActive (true);
			M3tick.gameObject.SetActive (false);
			switch (mission3) {
			case 0:
				missionValue = PlayerPrefs.GetInt ("mis_Coin");
				if (missionValue >= MissionList [0]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 1:
				missionValue = PlayerPrefs.GetInt ("mis_power");
				if (missionValue >= MissionList [1]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 2:
				scoreProgress = PlayerPrefs.GetFloat("mis_score");
				// The score check for slot three matches the other two slots.
				if (scoreProgress >= MissionList [2]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					Debug.LogError ("Mission 3 complete in case of score");
					Debug.LogError ("mi_temp" + scoreProgress);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				} else {
					scoreProgress = PlayerPrefs.GetFloat("mis_score");

					PlayerPrefs.SetFloat ("mis_score", scoreProgress);
				}
				break;
			case 3:
				missionValue = PlayerPrefs.GetInt ("mis_jump");
				if (missionValue >= MissionList [3]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 4:
				missionValue = PlayerPrefs.GetInt ("mis_slide");
				if (missionValue >= MissionList [4]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 5:
				missionValue = PlayerPrefs.GetInt ("mis_burger");
				if (missionValue >= MissionList [5]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 6:
				missionValue = PlayerPrefs.GetInt ("mis_samosa");
				if (missionValue >= MissionList [6]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 7:
				missionValue = PlayerPrefs.GetInt ("mis_fly");
				if (missionValue >= MissionList [7]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 8:
				missionValue = PlayerPrefs.GetInt ("mis_shield");
				if (missionValue >= MissionList [8]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 9:
				missionValue = PlayerPrefs.GetInt ("mis_heart");
				if (missionValue >= MissionList [9]) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			case 10:
				// Shield-hit completion for slot three.
				if (hitWithShield) {
					StartCoroutine(displayMissionMsg (mission3));
					PlayerPrefs.SetInt ("M3complete", 1);
					M3red.gameObject.SetActive (false);
					M3tick.gameObject.SetActive (true);
				}
				break;
			}
		}



		// True only in a frame where all three flags are 1, which can be the same frame the last
		// slot completed. Clearing the flags first keeps this block from running again on later
		// frames.
		if (PlayerPrefs.GetInt ("M1complete",0) == 1 && PlayerPrefs.GetInt ("M2complete",0) == 1 && PlayerPrefs.GetInt ("M3complete",0) == 1) {
			
			PlayerPrefs.SetInt ("M1complete", 0);
			PlayerPrefs.SetInt ("M2complete", 0);
			PlayerPrefs.SetInt ("M3complete", 0);

			// Raises the target of each slot's type. Type 10 has no case here, so it gains no
			// harder target. StartCoroutine runs each update coroutine up to its first yield
			// before it returns, so the new ach_ values are saved before the reload below reads
			// them.
			switch (mission1) {
			case 0:
				StartCoroutine (updateCoin ());
				break;
			case 1:
				StartCoroutine (updatePowerup ());
				break;
			case 2:
				StartCoroutine (updateScore ());
				break;
			case 3:
				{
					StartCoroutine (updateJump ());
				}
				break;
			case 4:
				{
					StartCoroutine (updateSlide ());
				}
				break;
			case 5:
				{
					StartCoroutine (updateBurger ());
				}
				break;
			case 6:
				{
					StartCoroutine (updateSamosa ());
				}
				break;
			case 7:
				{
					StartCoroutine (updateFly ());
				}
				break;
			case 8:
				{
					StartCoroutine (updateShield ());
				}
				break;
			case 9:
				{
					StartCoroutine (updateHeart ());
				}
				break;
			}

			// Applies the same target increase for slot two's type.
			switch (mission2) {
			case 0:
				StartCoroutine (updateCoin ());
				break;
			case 1:
				StartCoroutine (updatePowerup ());
				break;
			case 2:
				StartCoroutine (updateScore ());
				break;
			case 3:
				{
					StartCoroutine (updateJump ());
				}
				break;
			case 4:
				{
					StartCoroutine (updateSlide ());
				}
				break;
			case 5:
				{
					StartCoroutine (updateBurger ());
				}
				break;
			case 6:
				{
					StartCoroutine (updateSamosa ());
				}
				break;
			case 7:
				{
					StartCoroutine (updateFly ());
				}
				break;
			case 8:
				{
					StartCoroutine (updateShield ());
				}
				break;
			case 9:
				{
					StartCoroutine (updateHeart ());
				}
				break;
			}

			// Applies the same target increase for slot three's type.
			switch (mission3) {
			case 0:
				StartCoroutine (updateCoin ());
				break;
			case 1:
				StartCoroutine (updatePowerup ());
				break;
			case 2:
				StartCoroutine (updateScore ());
				break;
			case 3:
				{
					StartCoroutine (updateJump ());
				}
				break;
			case 4:
				{
					StartCoroutine (updateSlide ());
				}
				break;
			case 5:
				{
					StartCoroutine (updateBurger ());
				}
				break;
			case 6:
				{
					StartCoroutine (updateSamosa ());
				}
				break;
			case 7:
				{
					StartCoroutine (updateFly ());
				}
				break;
			case 8:
				{
					StartCoroutine (updateShield ());
				}
				break;
			case 9:
				{
					StartCoroutine (updateHeart ());
				}
				break;
			}

			// Reloads keys 0–9 so the next cycle compares counters against the raised targets. Key
			// 10 keeps its constant 1.
			MissionList[0] = PlayerPrefs.GetInt("ach_coin",200);
			MissionList[1] = PlayerPrefs.GetInt("ach_power",5);
			MissionList[2] = PlayerPrefs.GetInt("ach_score",5000);
			MissionList[3] = PlayerPrefs.GetInt("ach_jump",40);
			MissionList[4] = PlayerPrefs.GetInt("ach_slide",40);
			MissionList[5] = PlayerPrefs.GetInt("ach_burger",5);
			MissionList[6] = PlayerPrefs.GetInt("ach_samosa",5);
			MissionList[7] = PlayerPrefs.GetInt("ach_fly",2);
			MissionList[8] = PlayerPrefs.GetInt("ach_shield",5);
			MissionList[9] = PlayerPrefs.GetInt("ach_heart",5);

			// Called after the targets are refreshed and before the counters are zeroed, so the
			// images and counters below are reset after it returns.
			UIControls.UIinstance.generateMission ();
			// All three slots go back to pending.
			M1red.gameObject.SetActive (true);
			M1tick.gameObject.SetActive (false);
			M2red.gameObject.SetActive (true);
			M2tick.gameObject.SetActive (false);
			M3red.gameObject.SetActive (true);

			M3tick.gameObject.SetActive (false);

			// Zeroes every progress counter so the new cycle starts from nothing. mis_score is
			// written with SetFloat to match how Update reads it.
			PlayerPrefs.SetInt ("mis_Coin", 0);
			PlayerPrefs.SetInt ("mis_power", 0);
			PlayerPrefs.SetFloat ("mis_score", 0f);
			PlayerPrefs.SetInt ("mis_samosa", 0);
			PlayerPrefs.SetInt ("mis_shield", 0);
			PlayerPrefs.SetInt ("mis_burger", 0);
			PlayerPrefs.SetInt ("mis_fly", 0);
			PlayerPrefs.SetInt ("mis_jump", 0);
			PlayerPrefs.SetInt ("mis_slide", 0);
			PlayerPrefs.SetInt ("mis_heart", 0);
			// The shield flag is cleared too, so a hit from the finished cycle cannot complete a
			// type 10 mission in the next one.
			hitWithShield = false;

		}
	}
	/// <summary>
	/// Snaps the banner to its start point, shows it, and sets the text for the given type from the
	/// current target. Because this part runs synchronously when the coroutine starts, the text
	/// shows the target just reached, even in the frame where Update later raises the targets. A
	/// type outside 0–10 leaves the previous text in place.
	/// </summary>
	private IEnumerator displayMissionMsg(int missionType)
	{
		missionMsg.transform.position = MsgInitPos.position;
		missionMsg.gameObject.SetActive (true);
		switch (missionType) {
		case 0:
			missionCompleted.text = "collect " + MissionList [0].ToString () + " coins";
			break;
		case 1:
			missionCompleted.text = "collect " + MissionList [1].ToString () + " Powerups";
			break;
		case 2:
			missionCompleted.text = "Score " + MissionList [2].ToString () + " Points";
			break;
		case 3:
			missionCompleted.text = "Jump " + MissionList [3].ToString () + " times";
			break;
		case 4:
			missionCompleted.text = "Slide " + MissionList [4].ToString () + " times";
			break;
		case 5:
			missionCompleted.text = "Eat " + MissionList [5].ToString () + " Burgers";
			break;
		case 6:
			missionCompleted.text = "Eat " + MissionList [6].ToString () + " Samosa";
			break;
		case 7:
			missionCompleted.text = "Fly " + MissionList [7].ToString () + " times";
			break;
		case 8:
			missionCompleted.text = "Collect " + MissionList [8].ToString () + " Shields";
			break;
		case 9:
			missionCompleted.text = "Collect " + MissionList [9].ToString () + " Hearts";
			break;
		case 10:
			missionCompleted.text = "Hit 1 obstacle with Shield";
			break;
		}

		// Slides the banner to the end point over one second, then slides it back after a
		// one-second delay. SetUpdate(true) makes both tweens ignore Time.timeScale, so the banner
		// still moves while the game is paused. The banner stays active after it returns.
		missionMsg.transform.DOMove (MsgFinalPos.position, 1,false).SetUpdate(true).OnComplete(delegate() {
			missionMsg.transform.DOMove (MsgInitPos.position, 1,false).SetUpdate(true).SetDelay(1);

		});


		// The tween handles all the timing, so the coroutine ends after one frame.
		yield return null;
	}
	/// <summary>
	/// Raises the coin target by 200 while the stored value is below 2001. Trace: 200, 400, …,
	/// 2000, then 2200. At 2200 the check fails, so 2200 is the ceiling.
	/// </summary>
	private IEnumerator updateCoin()
	{
		if (PlayerPrefs.GetInt ("ach_coin",200) < 2001) {
			missionValue = PlayerPrefs.GetInt ("ach_coin",200);
			missionValue += 200;
			PlayerPrefs.SetInt ("ach_coin", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// Raises the power-up target by 5 while it is below 26. It runs 5, 10, …, 25, then 30, and 30
	/// is the highest it reaches.
	/// </summary>
	private IEnumerator updatePowerup()
	{
		if (PlayerPrefs.GetInt ("ach_power",5) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_power",5);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_power", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// Raises the score target by 2500 while it is below 20000. It runs 5000, 7500, …, 17500, then
	/// 20000, and it stops there because the check is strict. Each increase also stores the
	/// multiplier from ScoreMultiplier.
	/// </summary>
	private IEnumerator updateScore()
	{
		if (PlayerPrefs.GetInt ("ach_score",5000) < 20000) {
			missionValue = PlayerPrefs.GetInt ("ach_score",5000);
			missionValue += 2500;
			PlayerPrefs.SetInt ("ach_score", missionValue);
			PlayerPrefs.SetFloat ("scoreMultiplier", ScoreMultiplier*1.2f);
			Debug.Log ("Score multiplier after 3 missions completion " + PlayerPrefs.GetFloat ("scoreMultiplier", 1));
		}
		yield return null;
	}
	/// <summary>
	/// Raises the jump target by 40 while it is below 301. It runs 40, 80, …, 280, then 320, the
	/// ceiling.
	/// </summary>
	private IEnumerator updateJump()
	{
		if (PlayerPrefs.GetInt ("ach_jump",40) < 301) {
			missionValue = PlayerPrefs.GetInt ("ach_jump",40);
			missionValue += 40;
			PlayerPrefs.SetInt ("ach_jump", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// The slide target uses the same steps and the same ceiling of 320 as jumps.
	/// </summary>
	private IEnumerator updateSlide()
	{
		if (PlayerPrefs.GetInt ("ach_slide",40) < 301) {
			missionValue = PlayerPrefs.GetInt ("ach_slide",40);
			missionValue += 40;
			PlayerPrefs.SetInt ("ach_slide", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// The burger target goes up by 5 from 5 and stops at 30.
	/// </summary>
	private IEnumerator updateBurger()
	{
		if (PlayerPrefs.GetInt ("ach_burger",5) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_burger",5);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_burger", missionValue);

		}
		yield return null;
	}
	/// <summary>
	/// The samosa target goes up by 5 from 5 and stops at 30.
	/// </summary>
	private IEnumerator updateSamosa()
	{
		if (PlayerPrefs.GetInt ("ach_samosa",5) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_samosa",5);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_samosa", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// The fly target starts at 2 but steps by 5. It runs 2, 7, 12, 17, 22, then 27; since 27 is
	/// not below 26, it ends at 27.
	/// </summary>
	private IEnumerator updateFly()
	{
		if (PlayerPrefs.GetInt ("ach_fly",2) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_fly",2);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_fly", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// The shield target goes up by 5 from 5 and stops at 30.
	/// </summary>
	private IEnumerator updateShield()
	{
		if (PlayerPrefs.GetInt ("ach_shield",5) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_shield",5);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_shield", missionValue);
		}
		yield return null;
	}
	/// <summary>
	/// The heart target goes up by 5 from 5 and stops at 30. As with the other update coroutines,
	/// the write finishes before the single yield.
	/// </summary>
	private IEnumerator updateHeart()
	{
		if (PlayerPrefs.GetInt ("ach_heart",5) < 26) {
			missionValue = PlayerPrefs.GetInt ("ach_heart",5);
			missionValue += 5;
			PlayerPrefs.SetInt ("ach_heart", missionValue);
		}
		yield return null;
	}
}
