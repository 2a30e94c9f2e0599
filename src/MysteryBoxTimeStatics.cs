/*
 * On enable, decides whether a daily mystery box is available again. It downloads a date/time
 * string, converts the time to seconds since midnight, and compares date and time with values in
 * PlayerPrefs. When a new box is allowed it sets BoxFlag to 0. The stored box date, month, year
 * and Totalsec are only read here.
 */
using System.Collections;
using UnityEngine;

public class MysteryBoxTimeStatics : MonoBehaviour
{
	private string fetchedDate;

	private string fetchedTime;

	private string[] mydate;

	private string[] mytime;

	private int timeDiff;

	private int totalSec;

	private string _timeData;

	private string _url = "http://time.example/datetime.php";

	private void OnEnable()
	{
		StartCoroutine(getTime());
	}

	public IEnumerator getTime()
	{
		yield return new WaitForEndOfFrame();
		WWW www = new WWW(_url);
		yield return www;
		_timeData = www.text;
		// No answer from the time server: BoxFlag stays as it is.
		if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(_timeData))
			yield break;
		// Date and time must be separated by '/'. A reply without it, or with non-numeric parts,
		// throws and ends the coroutine before BoxFlag changes.
		string[] words = _timeData.Split('/');
		fetchedDate = words[0];
		fetchedTime = words[1];
		mydate = fetchedDate.Split('-');
		mytime = fetchedTime.Split(':');
		Debug.Log("date:" + words[0]);
		Debug.Log("time:" + words[1]);
		// For example, "12:30:05" gives 45005 seconds. When "Totalsec" is missing, the default
		// makes timeDiff 0.
		totalSec = int.Parse(mytime[0]) * 3600 + int.Parse(mytime[1]) * 60 + int.Parse(mytime[2]);
		timeDiff = totalSec - PlayerPrefs.GetInt("Totalsec", totalSec);
		Debug.LogError("timediff" + timeDiff);
		CheckTimeCondition();
	}

	private void CheckTimeCondition()
	{
		Debug.Log("curr date:" + int.Parse(mydate[1]));
		Debug.Log("curr Month:" + int.Parse(mydate[0]));
		Debug.Log("curr Year:" + int.Parse(mydate[2]));
		Debug.Log(" Box date:" + PlayerPrefs.GetInt("GetBoxDate", 0));
		Debug.Log(" Box Month:" + PlayerPrefs.GetInt("BoxMonth", 0));
		Debug.Log(" Box Year:" + PlayerPrefs.GetInt("BoxYear", 0));
		// Index 1 is compared with the stored day, 0 with the month and 2 with the year. A missing
		// stored day counts as no gap. A missing month or year reads as 0, which allows the box
		// for any positive current value.
		if (int.Parse(mydate[1]) - PlayerPrefs.GetInt("GetBoxDate", int.Parse(mydate[1])) > 1 || int.Parse(mydate[0]) - PlayerPrefs.GetInt("BoxMonth", 0) >= 1 || int.Parse(mydate[2]) - PlayerPrefs.GetInt("BoxYear", 0) >= 1)
		{
			Debug.Log("welcome again for getting mystrybox");
			PlayerPrefs.SetInt("BoxFlag", 0);
		}
		else if (int.Parse(mydate[1]) - PlayerPrefs.GetInt("GetBoxDate", 0) == 1 && timeDiff >= 0)
		{
			Debug.Log("welcome again for getting mystrybox");
			PlayerPrefs.SetInt("BoxFlag", 0);
		}
		else
		{
			Debug.Log("you already have  mysterybox for a day");
			Debug.Log("COME BACK AFTER 24 HOURS");
		}
	}
}
