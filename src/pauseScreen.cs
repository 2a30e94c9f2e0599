/*
 * Fills the pause panel from saved PlayerPrefs each time it is shown: score and high score, the
 * heart, diamond and coin totals, and the progress of three mission slots. Each slot holds a
 * mission type number that picks a line of text, using the shared missions instance, whose
 * MissionList gives the target for each type. While the panel is open, Update keeps the music and
 * sound icons in step with their saved flags, which the two toggle handlers flip. Resuming sets
 * time scale back to 1 and hides the mission message; the home button does the same for time and
 * reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class pauseScreen : UIPanel {

	public Text score;
	public Text highscore;
	public Text life;
	public Text diamond;
	public Text totalCoins;
	/// <summary>
	/// Mission text slots one to three, written by displayMission1, displayMission2 and
	/// displayMission3 in turn.
	/// </summary>
	public Text Mis1;
	public Text Mis2;
	public Text Mis3;
	/// <summary>
	/// Mission type numbers for the three slots, read in OnEnable; each one indexes MissionList and
	/// selects a switch case.
	/// </summary>
	int mission1;
	int mission2;
	int mission3;
	/// <summary>
	/// Buttons whose sprites Update swaps to match the saved music and volume flags.
	/// </summary>
	public Button musicButton;
	public Button volumeButton;
	public Sprite musicOnImg;
	public Sprite musicOffImg;
	public Sprite volOnImg;
	public Sprite volOffImg;
	/// <summary>
	/// Every value is re-read from storage when the panel is enabled; apart from the icons, nothing
	/// refreshes them while it stays open.
	/// </summary>
	public override void OnEnable ()
	{
		// Joining with an empty string turns the int into text; a high score that was never saved
		// reads as 0.
		highscore.text=string.Empty+ PlayerPrefs.GetInt(Constants.HIGH_SCORE);
		// The cast drops any fractional part, so a score of 1234.9 shows as 1234.
		score.text=string.Empty+(int)PlayerController.instance.Score;

		
		// The defaults of 3 hearts, 3 diamonds and 0 coins are shown only when a key has never
		// been saved. They must match the defaults used where these totals are written, or a new
		// player sees different numbers here than elsewhere.
		life.text=PlayerPrefs.GetInt(Constants.TOTAL_HEARTS,3).ToString ();
		diamond.text=PlayerPrefs.GetInt(Constants.TOTAL_DIAMONDS,3).ToString ();
		totalCoins.text=PlayerPrefs.GetInt(Constants.TOTAL_COINS,0).ToString ();

		// The defaults 0, 1 and 2 give a new player three different mission types, one per slot.
		mission1 = PlayerPrefs.GetInt ("mission1", 0);
		mission2 = PlayerPrefs.GetInt ("mission2", 1);
		mission3 = PlayerPrefs.GetInt ("mission3", 2);

		// A stored type outside 0 to 10 matches no case, so that slot keeps whatever text it had
		// before.
		displayMission1 (mission1);
		displayMission2 (mission2);
		displayMission3 (mission3);
	}

	/// <summary>
	/// Update still runs while Time.timeScale is 0, so the icons refresh during a pause; a missing
	/// key counts as on.
	/// </summary>
	void Update()
	{
		if (PlayerPrefs.GetInt ("music", 1) == 1)
			musicButton.image.sprite = musicOnImg;
		else
			musicButton.image.sprite = musicOffImg;
		if (PlayerPrefs.GetInt ("volume", 1) == 1)
			volumeButton.image.sprite = volOnImg;
		else
			volumeButton.image.sprite = volOffImg;
	}


	/// <summary>
	/// While the saved counter is below the target in MissionList, the line shows progress as
	/// count/target; once the target is met or passed, it shows only the target. For example, 37
	/// coins against a target of 50 reads "collect 37/50 coins", and 60 coins reads "collect 50
	/// coins".
	/// </summary>
	public void displayMission1(int missionType){
		switch (missionType) {
		case 0:
			// A counter that was never saved reads as 0, so a new player sees 0/target.
			if (PlayerPrefs.GetInt ("mis_Coin") < missions.MisInstancse.MissionList [0])
				Mis1.text = "collect " + PlayerPrefs.GetInt ("mis_Coin") + "/" + missions.MisInstancse.MissionList [0].ToString () + " coins";
			else
				Mis1.text = "collect " + missions.MisInstancse.MissionList [0].ToString () + " coins";
			break;
		case 1:
			if (PlayerPrefs.GetInt ("mis_power") < missions.MisInstancse.MissionList [1])
				Mis1.text = "PickUP " + PlayerPrefs.GetInt ("mis_power") + "/" + missions.MisInstancse.MissionList [1] + " Powerups";
			else
				Mis1.text = "PickUP " + missions.MisInstancse.MissionList [1].ToString () + " Powerups";
			break;
		case 2:
			// The score counter is stored as a float and rounded only for display, so 1234.6 shows
			// as 1235; the comparison uses the unrounded value.
			if (PlayerPrefs.GetFloat ("mis_score") < missions.MisInstancse.MissionList [2])
				Mis1.text = "Score " + Mathf.RoundToInt (PlayerPrefs.GetFloat ("mis_score")) + "/" + missions.MisInstancse.MissionList [2] + " points in total";
			else
				Mis1.text = "Score " + missions.MisInstancse.MissionList [2].ToString () + " Points";
			break;
		case 3:
			if (PlayerPrefs.GetInt ("mis_jump") < missions.MisInstancse.MissionList [3])
				Mis1.text = "Jump " + PlayerPrefs.GetInt ("mis_jump") + "/" + missions.MisInstancse.MissionList [3] + " times in total";
			else
				Mis1.text = "Jump " + missions.MisInstancse.MissionList [3].ToString () + " times in total ";
			break;
		case 4:
			if (PlayerPrefs.GetInt ("mis_slide") < missions.MisInstancse.MissionList [4])
				Mis1.text = "Slide " + PlayerPrefs.GetInt ("mis_slide") + "/" + missions.MisInstancse.MissionList [4] + " times in total";
			else
				Mis1.text = "Slide " + missions.MisInstancse.MissionList [4].ToString () + " times in total ";
			break;
		case 5:
			if (PlayerPrefs.GetInt ("mis_burger") < missions.MisInstancse.MissionList [5])
				Mis1.text = "Eat " + PlayerPrefs.GetInt ("mis_burger") + "/" + missions.MisInstancse.MissionList [5] + " Burgers in total";
			else
				Mis1.text = "Eat " + missions.MisInstancse.MissionList [5].ToString () + " Burgers in total ";
			break;
		case 6:
			if (PlayerPrefs.GetInt ("mis_samosa") < missions.MisInstancse.MissionList [6])
				Mis1.text = "Eat " + PlayerPrefs.GetInt ("mis_samosa") + "/" + missions.MisInstancse.MissionList [6] + " Samosa in total";
			else
				Mis1.text = "Eat " + missions.MisInstancse.MissionList [6].ToString () + " Samosa in total ";
			break;
		case 7:
			if (PlayerPrefs.GetInt ("mis_fly") < missions.MisInstancse.MissionList [7])
				Mis1.text = "Fly " + PlayerPrefs.GetInt ("mis_fly") + "/" + missions.MisInstancse.MissionList [7] + " times in total";
			else
				Mis1.text = "Fly " + missions.MisInstancse.MissionList [7].ToString () + " times in total ";
			break;
		case 8:
			if (PlayerPrefs.GetInt ("mis_shield") < missions.MisInstancse.MissionList [8])
				Mis1.text = " collect " + PlayerPrefs.GetInt ("mis_shield") + "/" + missions.MisInstancse.MissionList [8] + " shields in total ";
			else
				Mis1.text = " collect " + missions.MisInstancse.MissionList [8] + " shields in total ";
			break;
		case 9:
			if (PlayerPrefs.GetInt ("mis_heart") < missions.MisInstancse.MissionList [9])
				Mis1.text = " collect " + PlayerPrefs.GetInt ("mis_heart") + "/" + missions.MisInstancse.MissionList [9] + " Hearts in total ";
			else
				Mis1.text = " collect " + missions.MisInstancse.MissionList [9] + " Hearts in total ";
			break;
		// Type 10 has no counter or target here, so its text is fixed.
		case 10:
			Mis1.text = "Hit 1 obstacle with Shield On";
			break;
		}
	}

	/// <summary>
	/// Uses the same mapping from type to text as displayMission1 but writes into Mis2. Any change
	/// to a mission's wording or key has to be made in all three methods, or the slots will
	/// disagree.
	/// </summary>
	public void displayMission2(int missionType){
		switch (missionType)
		{
		case 0:
			if (PlayerPrefs.GetInt ("mis_Coin") < missions.MisInstancse.MissionList [0])
				Mis2.text = "collect " + PlayerPrefs.GetInt ("mis_Coin") + "/" + missions.MisInstancse.MissionList [0].ToString () + " coins";
			else
				Mis2.text = "collect " + missions.MisInstancse.MissionList [0].ToString () + " coins";
			break;
		case 1:
			if (PlayerPrefs.GetInt ("mis_power") < missions.MisInstancse.MissionList [1])
				Mis2.text = "PickUP " + PlayerPrefs.GetInt ("mis_power") + "/" + missions.MisInstancse.MissionList [1] + " Powerups";
			else
				Mis2.text = "PickUP " + missions.MisInstancse.MissionList [1].ToString () + " Powerups";
			break;
		case 2:
			// As in slot one, the float score is compared unrounded and rounded only for the text.
			if (PlayerPrefs.GetFloat ("mis_score") < missions.MisInstancse.MissionList [2])
				Mis2.text = "Score " + Mathf.RoundToInt (PlayerPrefs.GetFloat ("mis_score")) + "/" + missions.MisInstancse.MissionList [2] + " points in total";
			else
				Mis2.text = "Score " + missions.MisInstancse.MissionList [2].ToString () + " Points";
			break;
		case 3:
			if (PlayerPrefs.GetInt ("mis_jump") < missions.MisInstancse.MissionList [3])
				Mis2.text = "Jump " + PlayerPrefs.GetInt ("mis_jump") + "/" + missions.MisInstancse.MissionList [3] + " times in total";
			else
				Mis2.text = "Jump " + missions.MisInstancse.MissionList [3].ToString () + " times in total ";
			break;
		case 4:
			if (PlayerPrefs.GetInt ("mis_slide") < missions.MisInstancse.MissionList [4])
				Mis2.text = "Slide " + PlayerPrefs.GetInt ("mis_slide") + "/" + missions.MisInstancse.MissionList [4] + " times in total";
			else
				Mis2.text = "Slide "+missions.MisInstancse.MissionList[4].ToString()+" times in total ";
			break;
		case 5:
			if (PlayerPrefs.GetInt ("mis_burger") < missions.MisInstancse.MissionList [5])
				Mis2.text = "Eat " + PlayerPrefs.GetInt ("mis_burger") + "/" + missions.MisInstancse.MissionList [5] + " Burgers in total";
			else
				Mis2.text = "Eat "+missions.MisInstancse.MissionList[5].ToString()+" Burgers in total ";
			break;
		case 6:
			if (PlayerPrefs.GetInt ("mis_samosa") < missions.MisInstancse.MissionList [6])
				Mis2.text = "Eat " + PlayerPrefs.GetInt ("mis_samosa") + "/" + missions.MisInstancse.MissionList [6] + " Samosa in total";
			else
				Mis2.text="Eat " + missions.MisInstancse.MissionList[6].ToString()+" Samosa in total ";
			break;
		case 7:
			if (PlayerPrefs.GetInt ("mis_fly") < missions.MisInstancse.MissionList [7])
				Mis2.text="Fly "+PlayerPrefs.GetInt("mis_fly")+"/"+missions.MisInstancse.MissionList[7]+" times in total";
			else
				Mis2.text="Fly "+missions.MisInstancse.MissionList[7].ToString()+" times in total ";
			break;
		case 8:
			if (PlayerPrefs.GetInt ("mis_shield") < missions.MisInstancse.MissionList [8])
				Mis2.text = " collect " + PlayerPrefs.GetInt ("mis_shield") + "/" + missions.MisInstancse.MissionList [8] + " shields in total ";
			else
				Mis2.text=" collect "+missions.MisInstancse.MissionList[8]+" shields in total ";
			break;
		case 9:
			if (PlayerPrefs.GetInt ("mis_heart") < missions.MisInstancse.MissionList [9])
				Mis2.text = " collect " + PlayerPrefs.GetInt ("mis_heart") + "/" + missions.MisInstancse.MissionList [9] + " Hearts in total ";
			else
				Mis2.text=" collect "+missions.MisInstancse.MissionList[9]+" Hearts in total ";
			break;
		case 10:
			Mis2.text="Hit 1 obstacle with Shield On";
			break;

		}
	}

	/// <summary>
	/// Uses the same mapping as the other two slots but writes into Mis3, so edits must be kept in
	/// step with them.
	/// </summary>
	public void displayMission3(int missionType){
		switch (missionType)
		{
		case 0:
			if (PlayerPrefs.GetInt ("mis_Coin") < missions.MisInstancse.MissionList [0])
				Mis3.text = "collect " + PlayerPrefs.GetInt ("mis_Coin") + "/" + missions.MisInstancse.MissionList [0].ToString () + " coins";
			else
				Mis3.text = "collect " + missions.MisInstancse.MissionList [0].ToString () + " coins";
			break;
		case 1:
			if (PlayerPrefs.GetInt ("mis_power") < missions.MisInstancse.MissionList [1])
				Mis3.text = "PickUP " + PlayerPrefs.GetInt ("mis_power") + "/" + missions.MisInstancse.MissionList [1] + " Powerups";
			else
				Mis3.text = "PickUP " + missions.MisInstancse.MissionList [1].ToString () + " Powerups";
			break;
		case 2:
			// The score counter is read as a float here as well, unlike every other counter, which
			// is read as an int.
			if (PlayerPrefs.GetFloat ("mis_score") < missions.MisInstancse.MissionList [2])
				Mis3.text = "Score " + Mathf.RoundToInt (PlayerPrefs.GetFloat ("mis_score")) + "/" + missions.MisInstancse.MissionList [2] + " points in total";
			else
				Mis3.text = "Score " + missions.MisInstancse.MissionList [2].ToString () + " Points";
			break;
		case 3:
			if (PlayerPrefs.GetInt ("mis_jump") < missions.MisInstancse.MissionList [3])
				Mis3.text = "Jump " + PlayerPrefs.GetInt ("mis_jump") + "/" + missions.MisInstancse.MissionList [3] + " times in total";
			else
				Mis3.text = "Jump " + missions.MisInstancse.MissionList [3].ToString () + " times in total ";
			break;
		case 4:
			if (PlayerPrefs.GetInt ("mis_slide") < missions.MisInstancse.MissionList [4])
				Mis3.text = "Slide " + PlayerPrefs.GetInt ("mis_slide") + "/" + missions.MisInstancse.MissionList [4] + " times in total";
			else
				Mis3.text = "Slide "+missions.MisInstancse.MissionList[4].ToString()+" times in total ";
			break;
		case 5:
			if (PlayerPrefs.GetInt ("mis_burger") < missions.MisInstancse.MissionList [5])
				Mis3.text = "Eat " + PlayerPrefs.GetInt ("mis_burger") + "/" + missions.MisInstancse.MissionList [5] + " Burgers in total";
			else
				Mis3.text = "Eat "+missions.MisInstancse.MissionList[5].ToString()+" Burgers in total ";
			break;
		case 6:
			if (PlayerPrefs.GetInt ("mis_samosa") < missions.MisInstancse.MissionList [6])
				Mis3.text = "Eat " + PlayerPrefs.GetInt ("mis_samosa") + "/" + missions.MisInstancse.MissionList [6] + " Samosa in total";
			else
				Mis3.text="Eat " + missions.MisInstancse.MissionList[6].ToString()+" Samosa in total ";
			break;
		case 7:
			if (PlayerPrefs.GetInt ("mis_fly") < missions.MisInstancse.MissionList [7])
				Mis3.text="Fly "+PlayerPrefs.GetInt("mis_fly")+"/"+missions.MisInstancse.MissionList[7]+" times in total";
			else
				Mis3.text="Fly "+missions.MisInstancse.MissionList[7].ToString()+" times in total ";
			break;
		case 8:
			if (PlayerPrefs.GetInt ("mis_shield") < missions.MisInstancse.MissionList [8])
				Mis3.text = " collect " + PlayerPrefs.GetInt ("mis_shield") + "/" + missions.MisInstancse.MissionList [8] + " shields in total ";
			else
				Mis3.text=" collect "+missions.MisInstancse.MissionList[8]+" shields in total ";
			break;
		case 9:
			if (PlayerPrefs.GetInt ("mis_heart") < missions.MisInstancse.MissionList [9])
				Mis3.text = " collect " + PlayerPrefs.GetInt ("mis_heart") + "/" + missions.MisInstancse.MissionList [9] + " Hearts in total ";
			else
				Mis3.text=" collect "+missions.MisInstancse.MissionList[9]+" Hearts in total ";
			break;
		case 10:
			Mis3.text="Hit 1 obstacle with Shield On";
			break;

		}
	}

	/// <summary>
	/// Closes the panel and sets time scale back to 1. It then moves the mission message back to
	/// its starting position and hides it, so the message begins from its initial state the next
	/// time it is shown.
	/// </summary>
	public void OnResumePressed()
	{
		ClosePanel();
		Time.timeScale = 1f;
		missions.MisInstancse.missionMsg.transform.position = missions.MisInstancse.MsgInitPos.position;
		missions.MisInstancse.missionMsg.gameObject.SetActive (false);
	}

	/// <summary>
	/// The Music and Volume buttons each turn their setting between 1 (on) and 0 (off); Update
	/// then shows the matching icon.
	/// </summary>
	public void OnClickMusic()
	{
		// A missing key reads as 1, so the first press stores 0 and Update then shows the off
		// icon.
		PlayerPrefs.SetInt ("music", PlayerPrefs.GetInt ("music", 1) == 1 ? 0 : 1);
	}

	public void OnClickVolume()
	{
		// Flips between 1 and 0 in the same way as the music flag, under its own key.
		PlayerPrefs.SetInt ("volume", PlayerPrefs.GetInt ("volume", 1) == 1 ? 0 : 1);
	}

	public void OnClickHomeButton()
	{
		// Time.timeScale is global and carries over a scene load, so it is set back to 1 before
		// reloading; otherwise the reloaded scene would stay paused.
		Time.timeScale = 1.0f;
		// Reloads the active scene by name, which discards the current run's objects and their
		// state.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
