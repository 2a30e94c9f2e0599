/*
 * Runs a shop and reward screen whose whole state lives in PlayerPrefs: four power-ups upgraded
 * with coins, lives and buffalo rides bought with diamonds, and a once-a-day mystery box gated by
 * a date and time read from a web time server. Start copies the stored values into the UI texts
 * and fillers. Each purchase method checks the balance, writes new values back to PlayerPrefs and
 * refreshes the labels through updateShopScreenStats. The box path runs BuyBox, MysteryBoxstats,
 * getTime and displayDailyBOX, then either displayBox or TimerCalc, passing the server's date and
 * time through the shared mydate, mytime, totalSec and timeDiff fields. Update and
 * BoxPowerSelection pay out a box reward once isBoxPanelactive is set, and checkLifeAvailablity
 * picks which revive popup GamePlayUIController shows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PowerUps : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several PowerUps in a scene other code reaches whichever
    /// one ran Awake last.
    /// </summary>
    public static PowerUps instance;
    public Button shieldButton ;
    public Image shieldFillerImg ;
    public Text shieldValue ;
    public Text shieldTime ;

    public Button magnetButton ;
    public Image magnetFillerImg ;
    public Text magnetValue ;
    public Text magnetTime ;
    
    public Button flyButton ;
    public Image flyFillerImg ;
    public Text flyValue ;
    public Text flyTime ;

	public Button p4Button ;
	public Image p4FillerImg ;
	public Text p4Value ;
	public Text p4Time ;
    
    public GameObject displayMsg ;
    public GameObject displayMsgDiamond ;

    /// <summary>
    /// Scratch value shared by the purchase methods; each one reloads it from PlayerPrefs before
    /// use, so nothing carries over between calls.
    /// </summary>
    private int amount;
    /// <summary>
    /// Scratch copy of a power-up's stored fill fraction, read, raised by 1/8 and written back
    /// within one purchase.
    /// </summary>
    private float fillerValue;

    public Sprite buttonDisable;

	/// <summary>
	/// Hearts a revive costs; checkLifeAvailablity compares it with totalHeart and shows it in
	/// heartNeeded.
	/// </summary>
	public int lifeNeeded;

	public Text SSLife;
	public Text SSCoin;
	public Text SSDiamond;
	public Text SSBuffalo;

	public GameObject buyBoxPanel;

	public GameObject coinMsgpanel;
	public GameObject diamondMsgPanel;
	public GameObject lifeMsgPanel;
	


	[ Header("Timer variables")]
	public GameObject TimerMsg;

	[Header("Timer variables")]
	public GameObject internetError;
	public Text timercount;
	private string fetchedDate;
	private string fetchedTime;
	/// <summary>
	/// Parts of the server date split on '-': index 0 is stored as the month, 1 as the day and 2 as
	/// the year; mytime holds hours, minutes and seconds split on ':'.
	/// </summary>
	public string[] mydate;
	public string[] mytime;

	private string _url="http://timeserver.example/datetime.php";
	private string _timeData;

	private string timerText;
	/// <summary>
	/// Current server time of day minus the stored clickTime, in seconds; negative when the clock
	/// now reads earlier in the day than at the last grant.
	/// </summary>
	public int timeDiff;
	/// <summary>
	/// Server time of day as seconds since midnight.
	/// </summary>
	public int totalSec;

	/// <summary>
	/// Handle of the TimerCalc loop, which is the only way to stop it.
	/// </summary>
	private Coroutine timerRoutine;

	/// <summary>
	/// Arms Update's tap check; a single press then pays out one box reward.
	/// </summary>
	public bool isBoxPanelactive=false;
	private void Awake()
	{
		instance = this;

		// These reads discard their results, so no defaults are written here; every later GetInt
		// must repeat its own default.
		PlayerPrefs.GetInt("totalCoin",0);
		PlayerPrefs.GetInt("totalDiamond",3);
		PlayerPrefs.GetInt("totalBuffalo",10);
		PlayerPrefs.GetInt("totalHeart",3);
	}
    private void Start()
    {
		Debug.Log("boxflag = "+PlayerPrefs.GetInt("BoxFlag",0) );

        // These defaults match the ones in the purchase methods (cost 200, fill 0, duration 5
        // seconds), so a fresh install shows the first tier.
        shieldValue.text = PlayerPrefs.GetInt("shieldBuyValue",200).ToString();
        shieldFillerImg.fillAmount = PlayerPrefs.GetFloat("shieldFillerValue",0);
        shieldTime.text = PlayerPrefs.GetInt("shieldTime",5).ToString() + " sec";

        magnetValue.text = PlayerPrefs.GetInt("magnetBuyValue",200).ToString();
        magnetFillerImg.fillAmount = PlayerPrefs.GetFloat("magnetFillerValue",0);
        magnetTime.text = PlayerPrefs.GetInt("magnetTime",5).ToString() + " sec";

        flyValue.text = PlayerPrefs.GetInt("flyBuyValue",200).ToString();
        flyFillerImg.fillAmount = PlayerPrefs.GetFloat("flyFillerValue",0);
        flyTime.text = PlayerPrefs.GetInt("flyTime",5).ToString() + " sec";

		p4Value.text = PlayerPrefs.GetInt("p4BuyValue",200).ToString();
		p4FillerImg.fillAmount = PlayerPrefs.GetFloat("p4FillerValue",0);
		p4Time.text = PlayerPrefs.GetInt("burgerTime",5).ToString() + " sec";

		SSLife.text = string.Empty + PlayerPrefs.GetInt("totalHeart",3).ToString();
		SSCoin.text = PlayerPrefs.GetInt("totalCoin",0).ToString();
		SSDiamond.text = string.Empty + PlayerPrefs.GetInt("totalDiamond",3).ToString();
		SSBuffalo.text = string.Empty + PlayerPrefs.GetInt("totalBuffalo",10).ToString();


        // Cost starts at 200 and doubles per purchase, so the eighth purchase makes it exactly
        // 51200 (200 × 2^8), with the filler at 8 × 1/8 = 1 and the duration at 5 + 8 = 13 sec.
        // These reads have no default; an unset key gives 0, which never matches.
        if(PlayerPrefs.GetInt("shieldBuyValue")==51200)
        {
            shieldButton.interactable = false;
            shieldButton.image.sprite = buttonDisable;
        }
        if(PlayerPrefs.GetInt("magnetBuyValue")==51200)
        {
            magnetButton.interactable = false;
            magnetButton.image.sprite = buttonDisable;
        }
        if(PlayerPrefs.GetInt("flyBuyValue")==51200)
        {
            flyButton.interactable = false;
            flyButton.image.sprite = buttonDisable;
        }
		if(PlayerPrefs.GetInt("p4BuyValue")==51200)
		{
			p4Button.interactable = false;
			p4Button.image.sprite = buttonDisable;
		}
    }

	void Update()
	{
		if(isBoxPanelactive)
		{
			// GetMouseButton is true on every frame the button is held, so the flag is cleared
			// before paying out; otherwise a held press would award again each frame.
			if(Input.GetMouseButton(0) || Input.touchCount==1)
			{
				buyBoxPanel.SetActive(false);
				isBoxPanelactive=false;
				BoxPowerSelection();
			}
		}
	}

	public void BoxPowerSelection()
	{
		// The int overload of Random.Range excludes its upper bound, so prize is 0, 1 or 2, each
		// with one chance in three.
		int prize=UnityEngine.Random.Range(0,3);

		switch(prize)
		{
		case 0:
			Debug.Log("you got 200 coins");
			coinMsgpanel.SetActive(true);
			PlayerPrefs.SetInt("totalCoin",PlayerPrefs.GetInt("totalCoin",0)+200);
			break;
		case 1:
			Debug.Log("you got 3 diamonds");
			diamondMsgPanel.SetActive(true);
			PlayerPrefs.SetInt("totalDiamond",PlayerPrefs.GetInt("totalDiamond",3)+3);
			break;
		case 2:
			Debug.Log("you got 1 Life");
			lifeMsgPanel.SetActive(true);
			PlayerPrefs.SetInt("totalHeart",PlayerPrefs.GetInt("totalHeart",3)+1);
			break;
		}
		// updateShopScreenStats sets its texts before its first yield, so lives, coins and
		// diamonds change within this call; the buffalo label is not touched, and no reward here
		// changes it.
		StartCoroutine(updateShopScreenStats());
	}
    public void updateShield()
    {
       // Equal balance is enough. Example: with 200 coins the first tier is bought, leaving 0, and
       // the next tier then costs 400.
       if(PlayerPrefs.GetInt("totalCoin",0) >= PlayerPrefs.GetInt("shieldBuyValue",200))
       {
           // update timBar
            fillerValue = PlayerPrefs.GetFloat("shieldFillerValue");
            // Each purchase adds an eighth, so eight purchases take the fill from 0 to full.
            fillerValue += 1.0f/8.0f;
            PlayerPrefs.SetFloat("shieldFillerValue",fillerValue);
            shieldFillerImg.fillAmount += 1.0f/8.0f;

            // update time
            amount = PlayerPrefs.GetInt("shieldTime",5);
            amount++;
            PlayerPrefs.SetInt("shieldTime",amount);
            shieldTime.text = PlayerPrefs.GetInt("shieldTime",5).ToString() + " sec";
            // change total coin
            amount = PlayerPrefs.GetInt("totalCoin",0);
            amount -= PlayerPrefs.GetInt("shieldBuyValue",200);
            PlayerPrefs.SetInt("totalCoin",amount);

            // update shield ui
            amount = PlayerPrefs.GetInt("shieldBuyValue",200);
            // After n purchases the cost is 200 × 2^n, reaching 51200 at n = 8, which the check
            // below uses to lock the button.
            amount *= 2;
            PlayerPrefs.SetInt("shieldBuyValue",amount);
            shieldValue.text = PlayerPrefs.GetInt("shieldBuyValue").ToString();

		    StartCoroutine(updateShopScreenStats());
            // check prefs incs and then disable load out and button

            if(PlayerPrefs.GetInt("shieldBuyValue") >= 51200)
            {
                shieldButton.interactable = false;
                shieldButton.image.sprite = buttonDisable;
            }
       }
       else
       {
           // Nothing is charged or changed when coins fall short.
           displayMsg.SetActive(true);
       }
    }

    /// <summary>
    /// Same steps as updateShield under the magnet keys; coins are deducted before the duration
    /// rises, which does not change the result because the two keys are independent.
    /// </summary>
    public void updateMagnet()
    {
       if(PlayerPrefs.GetInt("totalCoin",0) >= PlayerPrefs.GetInt("magnetBuyValue",200))
       {
            fillerValue = PlayerPrefs.GetFloat("magnetFillerValue");
            fillerValue += 1.0f/8.0f;
            PlayerPrefs.SetFloat("magnetFillerValue",fillerValue);
            magnetFillerImg.fillAmount += 1.0f/8.0f;
            amount = PlayerPrefs.GetInt("totalCoin",0);
            amount -= PlayerPrefs.GetInt("magnetBuyValue",200);
            PlayerPrefs.SetInt("totalCoin",amount);
            // update time
            amount = PlayerPrefs.GetInt("magnetTime",5);
            amount++;
            PlayerPrefs.SetInt("magnetTime",amount);
            magnetTime.text = PlayerPrefs.GetInt("magnetTime",5).ToString() + " sec";
            // update magnet ui
            amount = PlayerPrefs.GetInt("magnetBuyValue",200);
            amount *= 2;
            PlayerPrefs.SetInt("magnetBuyValue",amount);
            magnetValue.text = PlayerPrefs.GetInt("magnetBuyValue").ToString();

		    StartCoroutine(updateShopScreenStats());
            // check prefs incs and then disable load out and button
            if(PlayerPrefs.GetInt("magnetBuyValue") >= 51200)
            {
                magnetButton.interactable = false;
                magnetButton.image.sprite = buttonDisable;
            }
       }
       else
       {
           displayMsg.SetActive(true);
       }
    }

    /// <summary>
    /// Same steps as updateShield under the fly keys.
    /// </summary>
    public void updateFly()
    {
       if(PlayerPrefs.GetInt("totalCoin",0) >= PlayerPrefs.GetInt("flyBuyValue",200))
       {
            fillerValue = PlayerPrefs.GetFloat("flyFillerValue");
            fillerValue += 1.0f/8.0f;
            PlayerPrefs.SetFloat("flyFillerValue",fillerValue);
            flyFillerImg.fillAmount += 1.0f/8.0f;
            amount = PlayerPrefs.GetInt("totalCoin",0);
            amount -= PlayerPrefs.GetInt("flyBuyValue",200);
            PlayerPrefs.SetInt("totalCoin",amount);
            // update time
            amount = PlayerPrefs.GetInt("flyTime",5);
            amount++;
            PlayerPrefs.SetInt("flyTime",amount);
            flyTime.text = PlayerPrefs.GetInt("flyTime",5).ToString() + " sec";
            // update fly ui
            amount = PlayerPrefs.GetInt("flyBuyValue",200);
            amount *= 2;
            PlayerPrefs.SetInt("flyBuyValue",amount);
            flyValue.text = PlayerPrefs.GetInt("flyBuyValue").ToString();

		    StartCoroutine(updateShopScreenStats());
            // check prefs incs and then disable load out and button
            if(PlayerPrefs.GetInt("flyBuyValue") >= 51200)
            {
                flyButton.interactable = false;
                flyButton.image.sprite = buttonDisable;
            }
       }
       else
       {
           displayMsg.SetActive(true);
       }
    }
	
	/// <summary>
	/// Same steps as updateShield, but the duration is stored under burgerTime, the key Start also
	/// reads for p4Time.
	/// </summary>
	public void updateP4()
	{
		if(PlayerPrefs.GetInt("totalCoin",0) >= PlayerPrefs.GetInt("p4BuyValue",200))
		{
			fillerValue = PlayerPrefs.GetFloat("p4FillerValue");
			fillerValue += 1.0f/8.0f;
			PlayerPrefs.SetFloat("p4FillerValue",fillerValue);
			p4FillerImg.fillAmount += 1.0f/8.0f;
			amount = PlayerPrefs.GetInt("totalCoin",0);
			amount -= PlayerPrefs.GetInt("p4BuyValue",200);
			PlayerPrefs.SetInt("totalCoin",amount);
			// update time
			amount = PlayerPrefs.GetInt("burgerTime",5);
			amount++;
			PlayerPrefs.SetInt("burgerTime",amount);
			p4Time.text = PlayerPrefs.GetInt("burgerTime",5).ToString() + " sec";
			// update p4 ui
			amount = PlayerPrefs.GetInt("p4BuyValue",200);
			amount *= 2;
			PlayerPrefs.SetInt("p4BuyValue",amount);
			p4Value.text = PlayerPrefs.GetInt("p4BuyValue").ToString();

			StartCoroutine(updateShopScreenStats());
			// check prefs incs and then disable load out and button
			if(PlayerPrefs.GetInt("p4BuyValue") >= 51200)
			{
				p4Button.interactable = false;
				p4Button.image.sprite = buttonDisable;
			}
		}
		else
		{
			displayMsg.SetActive(true);
		}
	}

	/// <summary>
	/// All work comes before the single yield, so StartCoroutine applies the updates at once and
	/// the coroutine just ends a frame later.
	/// </summary>
	public IEnumerator updateShopScreenStats()
	{
		Debug.Log("Dhaniya");
		SSLife.text = string.Empty + PlayerPrefs.GetInt("totalHeart",3).ToString();
		SSCoin.text = PlayerPrefs.GetInt("totalCoin",0).ToString();
		SSDiamond.text = string.Empty + PlayerPrefs.GetInt("totalDiamond",3).ToString();

		yield return null;
	}

	public void BuyLife()
	{
		// Two diamonds buy one heart; exactly 2 is enough and leaves 0.
		if(PlayerPrefs.GetInt("totalDiamond",3)>=2)
		{
			amount = PlayerPrefs.GetInt("totalHeart",3);
			amount++;
			PlayerPrefs.SetInt("totalHeart",amount);
			// The label takes the local amount, which is the value just saved.
			SSLife.text = string.Empty+amount.ToString();

			amount=PlayerPrefs.GetInt("totalDiamond",3);
			amount-=2;
			PlayerPrefs.SetInt("totalDiamond",amount);
			SSDiamond.text = string.Empty + amount.ToString();
		}
		else
		{
			displayMsgDiamond.SetActive(true);
		}
	}

	/// <summary>
	/// Same 2-diamond price as BuyLife, adding one buffalo ride instead.
	/// </summary>
	public void BuyBuffaloRide()
	{
		if(PlayerPrefs.GetInt("totalDiamond",3)>=2)
		{
			amount = PlayerPrefs.GetInt("totalBuffalo",10);
			amount++;
			PlayerPrefs.SetInt("totalBuffalo",amount);
			SSBuffalo.text =  string.Empty + amount.ToString();

			amount=PlayerPrefs.GetInt("totalDiamond",3);
			amount-=2;
			PlayerPrefs.SetInt("totalDiamond",amount);
			SSDiamond.text = string.Empty + amount.ToString();
		}
		else
		{
			displayMsgDiamond.SetActive(true);
		}
	}

	public void BuyBox()
	{
		// The diamond check only decides whether to ask the time server; whether a box is granted
		// is decided later in displayDailyBOX.
		if(PlayerPrefs.GetInt("totalDiamond",3)>=2)
		{
			MysteryBoxstats();
		}
		else
		{
			displayMsgDiamond.SetActive(true);
		}
	}


	/// <summary>
	/// Reads the server date and time like getTime, but saves them under the box keys and computes
	/// timeDiff itself instead of running the daily check.
	/// </summary>
	public IEnumerator fetchDateandTime()
	{
		yield return new WaitForEndOfFrame();
		WWW www=new WWW(_url);
		yield return www;

		_timeData=www.text;
		Debug.Log("url date "+ www.text);
		// No answer from the time server: the box's date is not saved.
		if(!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(_timeData))
			yield break;

		// The reply is expected as a date part and a time part separated by '/'.
		string[] words = _timeData.Split('/');
		fetchedDate = words[0];
		fetchedTime = words[1];
		mydate=fetchedDate.Split('-');
		Debug.Log(" month "+mydate[0]);
		Debug.Log(" date "+mydate[1]);
		Debug.Log("get  month value:"+PlayerPrefs.GetInt("month",0));
		Debug.Log("get  date value:"+PlayerPrefs.GetInt("date",0));

		mytime=fetchedTime.Split(':');
		Debug.Log(" Hours "+mytime[0]);
		Debug.Log(" min "+mytime[1]);
		Debug.Log(" sec "+mytime[2]);

		// Seconds since midnight: 14:05:30 gives 14 × 3600 + 5 × 60 + 30 = 50730.
		totalSec= int.Parse(mytime[0])*3600+int.Parse(mytime[1])*60+int.Parse(mytime[2])*1;
		// The collected box's day, month, year and time of day, which MysteryBoxTimeStatics
		// compares on a later start.
		PlayerPrefs.SetInt("GetBoxDate", int.Parse(mydate[1]));
		PlayerPrefs.SetInt("BoxMonth", int.Parse(mydate[0]));
		PlayerPrefs.SetInt("BoxYear", int.Parse(mydate[2]));
		PlayerPrefs.SetInt("Totalsec", totalSec);

	
		// Positive when now is later in the day than the stored clickTime.
		timeDiff=totalSec-PlayerPrefs.GetInt("clickTime",0);

		Debug.Log("totalSec:"+totalSec);
		Debug.Log("timeDiff:"+timeDiff);
		Debug.Log("clicktime:"+PlayerPrefs.GetInt("clickTime",0));
	}

	
	/// <summary>
	/// Only starts getTime; the reply arrives over later frames, so this returns before any box
	/// decision.
	/// </summary>
	public void MysteryBoxstats()
	{

	  StartCoroutine(getTime());

	}
	
	/// <summary>
	/// Stores the reply's date and time strings in fetchedDate and fetchedTime for displayDailyBOX
	/// to parse.
	/// </summary>
	public IEnumerator getTime()
	{
		yield return new WaitForEndOfFrame();
		WWW www=new WWW(_url);
		yield return www;

		_timeData=www.text;
		// No answer from the time server: the internet error is shown and no box is given.
		if(!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(_timeData))
		{
			internetError.SetActive(true);
			yield break;
		}
		string[] words = _timeData.Split('/');
		fetchedDate = words[0];
		fetchedTime = words[1];
		Debug.Log("date:"+words[0]);
		Debug.Log("time:"+words[1]);
		StartCoroutine(displayDailyBOX());
	}

	private IEnumerator displayDailyBOX()
	{
		// Parses the strings getTime stored and decides whether the daily box is due.
		mydate=fetchedDate.Split('-');
		mytime=fetchedTime.Split(':');
		totalSec= int.Parse(mytime[0])*3600+int.Parse(mytime[1])*60+int.Parse(mytime[2])*1;
		timeDiff=totalSec-PlayerPrefs.GetInt("clickTime",0);

		Debug.Log(" ********* condition check for  timer *********");
		Debug.Log("month:"+mydate[0]);
		Debug.Log("mytime:"+mytime[0]);
		Debug.Log("totalSec:"+totalSec);
		Debug.Log("timeDiff:"+timeDiff);
		Debug.Log("get  total time value:"+PlayerPrefs.GetInt("clickTime",0));
		Debug.Log("mydate:"+mydate[1]);
		Debug.Log("get  month value:"+PlayerPrefs.GetInt("month",0));
		Debug.Log("get  date value:"+PlayerPrefs.GetInt("date",0));

		int datediff=int.Parse(mydate[1])-PlayerPrefs.GetInt("month",0);
		Debug.Log("datediff:"+datediff);

		Debug.Log("boxflag value before checking "+PlayerPrefs.GetInt("BoxFlag",0));
		// Due outright when the day is more than one ahead, or the month or year at least one
		// ahead, of the last grant. On a first run the stored date, month and year are 0, so the
		// year test passes and the box is given.
		if((int.Parse(mydate[1])-PlayerPrefs.GetInt("date",0)>1) ||(int.Parse(mydate[0])-PlayerPrefs.GetInt("month",0)>=1) ||(int.Parse(mydate[2])-PlayerPrefs.GetInt("year",0)>=1))
		{
			Debug.Log("welcome again for getting mystrybox");
			displayBox();
		}
		else if(int.Parse(mydate[1])-PlayerPrefs.GetInt("date",0)==1 && timeDiff>=0)
		{
			Debug.Log("welcome again for getting mystrybox");
			displayBox();
		}
		else
		{
			Debug.Log("you already have  mysterybox for a day");
			// Records the refusal in BoxFlag and starts the counting loop from the current
			// timeDiff.
			PlayerPrefs.SetInt("BoxFlag",1);
			timerRoutine = StartCoroutine(TimerCalc());
		}
		yield return null;
	}

	private IEnumerator TimerCalc()
	{
		// Integer division splits timeDiff into clock parts: 3725 gives 1 hour, r = 125, then 2
		// minutes and 5 seconds.
		int hours = Mathf.RoundToInt(timeDiff) /3600 ;
		int r = Mathf.RoundToInt(timeDiff) % 3600 ;
		int mins = r / 60 ;
		int secs = r % 60 ;

		Debug.Log("hours"+hours);
		Debug.Log("mins"+mins);
		Debug.Log("secs"+secs);

		// This loop never ends by itself; it is kept as timerRoutine so it can be stopped with
		// StopCoroutine.
		for(;;)
		{
			// Counts up one second per tick, carrying seconds into minutes and minutes into hours.
			secs++;
			if(secs==60)
			{
				if(mins==59)
				{
					if(hours==23)
					{
						Debug.Log("24 hours completed");
					}
					else
					{
						hours++;
						mins=0;
						secs=0;
					}
				}
				else
				{	
					mins++;
					secs=0;
				}
			}
			timerText=hours.ToString()+":"+mins.ToString()+":"+secs.ToString();
			Debug.Log("Timercount:"+timerText);
			// One tick a second.
			yield return new WaitForSeconds(1f);
		}
	
	}
	
	/// <summary>
	/// Relies on mydate and totalSec from the displayDailyBOX run that calls it, and sets
	/// prizeValue to 1.
	/// </summary>
	public void displayBox()
	{
		PlayerPrefs.SetInt("prizeValue",1);
		// The day the box was granted, which displayDailyBOX compares on the next BuyBox.
		PlayerPrefs.SetInt("date",int.Parse(mydate[1]));
		PlayerPrefs.SetInt("month",int.Parse(mydate[0]));
		PlayerPrefs.SetInt("year",int.Parse(mydate[2]));
		// The grant's time of day in seconds, the baseline later subtracted to get timeDiff.
		PlayerPrefs.SetInt("clickTime",totalSec);
	}

	public void checkLifeAvailablity()
	{
		Debug.Log("needed" + lifeNeeded);
		Debug.Log("actual" + PlayerPrefs.GetInt("totalHeart",3));
		
		// Fewer stored hearts than lifeNeeded leads to the ad-based revive popup; enough hearts
		// leads to the heart popup.
		if (PlayerPrefs.GetInt ("totalHeart", 3) < lifeNeeded) {
			// purchase
			GamePlayUIController.instance.revivingPopupScreen.gameObject.SetActive (true);
			GamePlayUIController.instance.revivePopup.SetActive (false);
			GamePlayUIController.instance.reviveAdsPopup.SetActive (true);
			// hearttimerFiller is pointed at the filler belonging to the popup being shown.
			GamePlayUIController.instance.hearttimerFiller = GamePlayUIController.instance.videofiller;
		} else {
			// use heart
			GamePlayUIController.instance.revivingPopupScreen.gameObject.SetActive (true);
			GamePlayUIController.instance.revivePopup.SetActive (true);
			GamePlayUIController.instance.hearttimerFiller = GamePlayUIController.instance.lifefiller;
			GamePlayUIController.instance.reviveAdsPopup.SetActive (false);
			// Shows how many hearts this revive will take.
			GamePlayUIController.instance.heartNeeded.text = string.Empty + lifeNeeded;
		}
	}
}
