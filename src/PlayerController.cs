/*
 * Runs one character along a three-lane endless track, turning arrow keys, mouse or touch drags
 * and taps into lane shifts, jumps, slides and a double-tap buffalo ride, each shown through
 * Animation clips and DOTween moves. Input handlers, collision callbacks and tween completion
 * callbacks all read and write one set of state flags. Start plays the intro path, and StartGame
 * restores time scale and starts the track. The Die methods kill every tween and start
 * ActivateReviveMode, which OnRevive can cut short. playercontrAwake and playercontrStart reset
 * the same state for a new run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Signature shared by OnGameStarted and OnGameEnded; it passes no arguments, so listeners read
/// whatever state they need from the instance.
/// </summary>
public delegate void GamePlayEvent();

public class PlayerController : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake; other scripts reach this controller through it.
	/// </summary>
	public static PlayerController instance;
	/// <summary>
	/// Taken from the same GameObject in Awake; its OnLevelProgressed event raises levelCounter and
	/// animationSpeed.
	/// </summary>
	private LevelProgressionController _levelProgressor;
	/// <summary>
	/// Intro path the player is parented to in Start and played forward; OnStartSequenceComplete
	/// and StartGame detach the player again.
	/// </summary>
	public DOTweenPath startingPath;

	[Tooltip("This gets set at runtime")]
	public Animation m_Animation;
	public Transform ExplosionPoint;
	public Transform StartRotatorPivot;
	public Transform CameraObject;

	/// <summary>
	/// Shapes the 20-second drop of Time.timeScale in StartDroppingTimeScale.
	/// </summary>
	public AnimationCurve brickExplosionCurve;

	/// <summary>
	/// True only while a run is live; Update skips score and normal input while it is false, and
	/// each Die method clears it so later hits are ignored.
	/// </summary>
	private bool isGameStarted;

	//Input
	private Vector2 touchStartPosition;
	private Vector2 currentTouchPosition;
	private Vector2 firstTapPosition;
	private Vector2 secondTapPosition;
	/// <summary>
	/// Also cleared once a drag crosses a threshold, so one drag yields one move until the pointer
	/// is released.
	/// </summary>
	private bool m_SwipeEnabled = true; // Used to enble and disable swipes when rolling.
	/// <summary>
	/// Thresholds in viewport units, where 1 is the full screen width or height; with 0.1, a drag
	/// across a tenth of the screen counts as a swipe.
	/// </summary>
	public float deltaTouchToMoveX = 0.1f;
	public float deltaTouchToMoveY = 0.1f;
	/// <summary>
	/// A press released sooner than this many seconds counts as a tap.
	/// </summary>
	public float deltaTimeToRegisterATap = 0.4f;
	private float tapStartTime;

    /// <summary>
    /// Seconds allowed between the first tap's release and the second tap's release for a double
    /// tap.
    /// </summary>
    public float maxTimeInBetweenTaps = 0.4f;
	private float firstTapTime;
	/// <summary>
	/// 0 before a first tap is counted and 1 after; ResetTaps returns it to 0.
	/// </summary>
	private int tapCount;
    /// <summary>
    /// Clip speed for both Animation components and the divisor for move durations, so tweens stay
    /// in step with clips; each level adds 0.2.
    /// </summary>
    public float animationSpeed = 1f;
    public int currentDifficultyLevel = 1;

	/// <summary>
	/// Local X targets for the right and left lanes; the middle lane is X 0.
	/// </summary>
	public float positiveXLane;
	public float negativeXLane;

	//lane state
	private int flyCoinIndex;
    public PlayerPosition currentLane;

	public enum PlayerPosition
	{
		MIDDLE,
		LEFT_LANE,
		RIGHT_LANE
	};

	private bool isJumping;
	private bool isSliding;
	public bool shouldShowObstacles;

	//buffalo
	public float timeForBuffaloToRetreat = 2f;
    /// <summary>
    /// Duration of the buffalo's return to SafePosition; its approach to DangerPosition after a
    /// bump takes half of this.
    /// </summary>
    public float BuffaloRetreatSpan = 2f;
	/// <summary>
	/// Extra seconds after the HIT_DIE clip before Die starts the revive countdown.
	/// </summary>
	public float gameOverPauseTime;

	public bool isPlayerRidingBuffalo;
	/// <summary>
	/// Latched by the first fatal hit so only one death sequence runs; resetTransfom clears it.
	/// </summary>
	private bool alreadyhit;
	public bool isFlying;
    public bool isSamosaActive;
    public bool isShieldActive;
    public bool isBurgerActive;

    public GameObject shieldEffect;
    public GameObject samosaEffect;
    public GameObject burgerEffect;


    public GameObject gameplayPanel;



	//animatation
	public Animation Buffalo;

	/// <summary>
	/// Buffalo local positions: DangerPosition is where it closes in after a bump, SafePosition
	/// where it trails, HitPosition where the horn-hit death ends.
	/// </summary>
	public Vector3 DangerPosition;
	public Vector3 SafePosition;
    public Vector3 HitPosition;


    /// <summary>
    /// Relative launch in SpecialDeathAnim: up hitHeight and back hitRangeUp over flightTimeUp / 4,
    /// then down hitHeight and back hitRangeDown over flightTimeDown / 2.
    /// </summary>
    public float hitHeight = 10f;
    public float hitRangeUp = 8f;
    public float hitRangeDown = 8f;
	public float flightTimeUp = 3f;
    public float flightTimeDown = 3f;
    public Ease upEase;
    public Ease downEase;

	public float Score = 0;
	/// <summary>
	/// Multiplies the level term in UpdateScore; this class leaves it at 1.
	/// </summary>
	private int scoreMultiplier = 1;
	public int levelCounter = 1;
	/// <summary>
	/// Set by OnRevive so a finishing revive countdown skips game over; the countdown clears it
	/// again.
	/// </summary>
	private bool reviveUsed = false;
	// The running ActivateReviveMode, so that a revive or an ad can stop it.
	public Coroutine reviveModeRoutine;

	/// <summary>
	/// Obstacle last touched; GetOffBuffalo hides it for one second.
	/// </summary>
	public GameObject lastColObject;

	public ParticleSystem goldCollector;

	/// <summary>
	/// Best score loaded in Awake and playercontrAwake; UpdateScore writes HighScore whenever the
	/// current score passes this loaded value.
	/// </summary>
	private int highscore;
	/// <summary>
	/// Raised when a run goes live: by StartGame outside the tutorial, by the tutorial's final
	/// double tap and by playercontrStart.
	/// </summary>
	public event GamePlayEvent OnGameStarted;

	//PowerUps
	private bool allowleftright = true;
	public bool IsHomescreen = true;
	/// <summary>
	/// Set when a double tap starts a ride and cleared by the buffalo's retreat or by
	/// DelayedAllowTap, so double taps in between are dropped.
	/// </summary>
	private bool isBuffaloTapDetect = false;
	/// <summary>
	/// Coin groups for flight; AcquireFly shows one of the first three.
	/// </summary>
	public GameObject[] flyCoins;

	//FadingCanvas
	public Image fadingCanvas;
    private float LastKnownSpeed;


    public GoogleAnalyticsV4 googleanalytics;

	/// <summary>
	/// Raised when the revive countdown ends with no revive.
	/// </summary>
	public event GamePlayEvent OnGameEnded;

    /// <summary>
    /// Face mesh whose blend shapes 0, 1 and 4 SpecialDeathAnim raises and resetTransfom zeroes.
    /// </summary>
    public SkinnedMeshRenderer sardarexpression;

    //tutorial
	public bool inTutorial = true;
    [UnityEngine.Space]
	[UnityEngine.Header("Tutorial Related")]
	public GameObject tutorialPanel;
	/// <summary>
	/// Gesture the tutorial waits for: 1 right, 2 left, 3 up, 4 down, 5 double tap. A matching
	/// gesture sets it to 0, restores time scale to 1, hides tutorialPanel and performs the move;
	/// other gestures do nothing.
	/// </summary>
	public int tutTocom = 0;
	/// <summary>
	/// playercontrStart moves it back to the origin.
	/// </summary>
	public GameObject Tutobstacles;

	/// <summary>
	/// The level handler bumps levelCounter, upgrades the track and adds 0.2 to animationSpeed
	/// before applying it. After playercontrAwake sets 1.5, the next level plays clips at 1.7.
	/// </summary>
	void Awake()
	{
		instance = this;
		m_Animation = GetComponent<Animation>();
		_levelProgressor = GetComponent<LevelProgressionController>();
		_levelProgressor.OnLevelProgressed += (int level) =>
		{
			Debug.Log("New level incremented " + level);
			levelCounter++;
			TrackManager.instance.UpgradeLevel();

			animationSpeed += 0.2f;
            SetAnimationSpeeds(animationSpeed);
		};


        Application.targetFrameRate = 100;
		highscore = PlayerPrefs.GetInt("HighScore");

	}

	// Use this for initialization
	IEnumerator Start()
	{
		// Unity runs an IEnumerator Start as a coroutine, so this waits frame by frame until
		// loading and the splash screen finish.
		while (Application.isLoadingLevel || Application.isShowingSplashScreen)
			yield return null;

		// A saved "prizeValue" of 1 is reset to 0 at each launch.
		if (PlayerPrefs.GetInt("prizeValue", 0) == 1)
		{
			PlayerPrefs.SetInt("prizeValue", 0);//to check prize
		}

		// "Tutorial" defaults to 1, so a first launch enters the tutorial, where the buffalo
		// retreats after 1 second instead of 4.
		if (PlayerPrefs.GetInt("Tutorial", 1) == 0) 
		{
			inTutorial = false;
			timeForBuffaloToRetreat = 4f;
		}
		else 
		{
			inTutorial = true;
			timeForBuffaloToRetreat = 1f;
		}
		// Turns off power-up effects and clears every flag so the home screen starts from a known
		// state.
		shieldEffect.SetActive(false);
        samosaEffect.SetActive(false);
        burgerEffect.SetActive(false);
        isPlayerRidingBuffalo = false;
		isFlying = false;
		isSamosaActive = false;
		isShieldActive = false;
		isBurgerActive = false;
		allowleftright = true;
		isBuffaloTapDetect = false;
		alreadyhit = false;
		tutTocom = 0;

		IsHomescreen = true;

		// SetUpdate(true) runs the fade on unscaled time, so it finishes even after
		// StartDroppingTimeScale brings the time scale to 0.
		fadingCanvas.DOFade(0, 2f).SetDelay(0.3f).SetUpdate(true).SetAutoKill(true);

		// While parented, the path tween carries the player.
		transform.parent = startingPath.transform;
		m_Animation.Play(Constants.RUN);
		Camera.main.DOFieldOfView(60f, 0.5f).SetUpdate(true).SetEase(Ease.OutQuad);

        startingPath.DOPlayForward();
        SetAnimationSpeeds();

    }
   
    /// <summary>
    /// Writes animationSpeed to every clip of the player and buffalo directly, and also starts a
    /// one-second OutQuad tween per clip toward the same value.
    /// </summary>
    public void SetAnimationSpeeds()
    {
        foreach (AnimationState state in m_Animation)
        {
            DOTween.To(() => m_Animation[state.name].speed, x => m_Animation[state.name].speed = x, animationSpeed, 1f).SetEase(Ease.OutQuad);
            m_Animation[state.name].speed = animationSpeed;
        }
        foreach (AnimationState state in Buffalo)
        {
            DOTween.To(() => Buffalo[state.name].speed, x => Buffalo[state.name].speed = x, animationSpeed, 1f).SetEase(Ease.OutQuad);
            Buffalo[state.name].speed = animationSpeed;
        }

    }
    /// <summary>
    /// Sets every clip on both components to the given speed at once without changing
    /// animationSpeed, which lets the burger power-up halve speeds and EndBurgerPowerUp restore
    /// them.
    /// </summary>
    public void SetAnimationSpeeds(float speed)
    {
        foreach (AnimationState state in m_Animation)
        {
            m_Animation[state.name].speed = speed;
        }
        foreach (AnimationState state in Buffalo)
        {
            Buffalo[state.name].speed = speed;
        }

    }
	/// <summary>
	/// Plays the flip clip whose speed StartDroppingTimeScale later brings to 0, freezing the flip.
	/// </summary>
	public void JumpToBreakWall()
	{
		m_Animation.CrossFade(Constants.JUMP_FLIP);
	}

	/// <summary>
	/// Detaches the player so later moves are not driven by startingPath.
	/// </summary>
	public void OnStartSequenceComplete()
	{
		transform.parent = null;
	}

	/// <summary>
	/// Puts the camera under the pivot and spins it 360 degrees over 15 unscaled seconds with
	/// InSine, then repeats a linear 15-second spin forever. StartGame stops it with
	/// StartRotatorPivot.DOKill.
	/// </summary>
	public void StartRotatingCameraAroundPivot()
	{
		CameraObject.parent = StartRotatorPivot;
		StartRotatorPivot.DOLocalRotate(new Vector3(0, 360, 0), 15f, RotateMode.FastBeyond360)
		                 .SetUpdate(true)
		                 .SetEase(Ease.InSine)
		                 .OnComplete(() =>
		                 {
			                 StartRotatorPivot.DOLocalRotate(new Vector3(0, 360, 0), 15f, RotateMode.FastBeyond360)
			                                  .SetEase(Ease.Linear)
			                                  .SetLoops(-1, LoopType.Restart)
			                                  .SetUpdate(true);
		                 });
	}

	/// <summary>
	/// Does nothing once a run has started. Otherwise it eases Time.timeScale to 0 over 20 unscaled
	/// seconds along brickExplosionCurve, slows the flip clip to a stop over one second before
	/// showing the home UI, and blasts the wall.
	/// </summary>
	public void StartDroppingTimeScale()
	{
		Debug.Log("dropping time scale");


		if (isGameStarted) return;

		// The "TimeScaleDrop" id lets StartGame kill this tween so it stops writing
		// Time.timeScale.
		DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0f, 20f).SetEase(brickExplosionCurve)
		       .SetUpdate(true).SetId("TimeScaleDrop");

		DOTween.To(() => m_Animation[Constants.JUMP_FLIP].speed, x => m_Animation[Constants.JUMP_FLIP].speed = x, 0f, 1f)
		       .SetEase(Ease.OutExpo)
		       .SetUpdate(true)
		       .OnComplete(() =>
		       {
			       GamePlayUIController.instance.EnableHomeUI();
		       });

		DoWallExplosion();
	}

	/// <summary>
	/// Every collider within 10 units of ExplosionPoint that has a Rigidbody becomes a falling body
	/// hit by an impulse explosion of 90 with an upward modifier of 1; colliders with no Rigidbody
	/// stay as they are.
	/// </summary>
	public void DoWallExplosion()
	{

		var collidersInRange = Physics.OverlapSphere(ExplosionPoint.position, 10f).ToList();
		collidersInRange.ForEach(x =>
		{
			Rigidbody rb = x.GetComponent<Rigidbody>();

			if (rb != null)
			{
				rb.isKinematic = false;
				rb.useGravity = true;
				rb.AddExplosionForce(90f, ExplosionPoint.position, 10f, 1f, ForceMode.Impulse);
			}
		});
	}

	/// <summary>
	/// In the tutorial this starts the track and camera but leaves isGameStarted false; the
	/// tutorial's double tap sets it.
	/// </summary>
	public void StartGame()
	{
		IsHomescreen = false;
		AudioManager.Instance.playAudio(AudioManager.Instance.BullSound1, 1f);
		AudioManager.Instance.playAudio(AudioManager.Instance.BullAcquire, 1f);

		// Brings the time scale back from the home-screen slow motion to 1 over 0.3 real seconds.
		// Only after that does it kill the endless camera spin and the time-scale drop, so they
		// can no longer fight over Time.timeScale; the run's own moves go on.
		DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 1f, 0.3f)
		       .SetEase(Ease.OutQuad)
		       .SetUpdate(true)
		       .OnComplete(() =>
		       {
			       StartRotatorPivot.DOKill();
			       DOTween.Kill("TimeScaleDrop");
			       // After the kill, the buffalo waits timeForBuffaloToRetreat, moves back to
			       // SafePosition over BuffaloRetreatSpan and then allows double taps again.
			       Buffalo.transform.DOLocalMove(SafePosition, BuffaloRetreatSpan, false)
                .SetUpdate(true)
                .SetDelay(timeForBuffaloToRetreat)
			          .SetEase(Ease.InOutSine)
                     .OnComplete(() =>
                         isBuffaloTapDetect = false);

           });


		if (!inTutorial)
		{
			isGameStarted = true;
			if (OnGameStarted != null)
				OnGameStarted.Invoke();
			GamePlayUIController.instance.gameplay.gameObject.SetActive(true);

		}
		googleanalytics.LogEvent(Constants.START_EVENT, "Users_count", "START", 1);

		// Restores the flip clip speed that StartDroppingTimeScale had brought to 0.
		DOTween.To(() => m_Animation[Constants.JUMP_FLIP].speed, x => m_Animation[Constants.JUMP_FLIP].speed = x, 1f, 2f).SetEase(Ease.OutQuad)
		       .SetUpdate(true);


		m_Animation.CrossFade(Constants.RUN);


		// Starts the scrolling track and camera follow; the parent links are then cleared so
		// player and camera move in world space.
		TrackManager.instance.shouldMove = true;
		CameraObject.GetComponent<SmoothFollow>().canFollow = true;

		transform.parent = null;
		CameraObject.parent = null;

        // Each run begins in the middle lane at X 0.
        currentLane = PlayerPosition.MIDDLE;

        GamePlayUIController.instance.CacheAdsafterPlay();

    }

	private void OnLevelProgressed(int newLevel)
	{
		
	}



    // Update is called once per frame
    void Update()
    {
		#region Tutorial

        // In the tutorial, drags and taps are read even before isGameStarted is set. Every gesture
        // ends the drag and clears taps, but only the one matching tutTocom resumes time and
        // performs its move.
        if(inTutorial)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Viewport coordinates keep the thresholds the same fraction of the screen at any
                // resolution.
                touchStartPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                tapStartTime = Time.time;
            }
            if (Input.GetMouseButton(0) && m_SwipeEnabled)
            {
                currentTouchPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);

                // While no tap is counted, the held position is stored as the first tap, and after
                // that as the second; release compares the two.
                if (tapCount == 0)
                {
                    firstTapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                }
                else
                {
                    secondTapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                }

                // Example: a drag from x 0.40 to 0.55 gives dif_x 0.15, above 0.1, so it is a
                // right swipe. The four checks are independent, so a drag past both thresholds in
                // one frame fires two of them.
                float dif_x = currentTouchPosition.x - touchStartPosition.x;
                float dif_y = currentTouchPosition.y - touchStartPosition.y;

                if (dif_x > deltaTouchToMoveX)
                {
                    m_SwipeEnabled = false;

					if (tutTocom ==1)
					{
						
						tutTocom = 0;
						Time.timeScale = 1f;
						tutorialPanel.SetActive(false);
                        OnRightSwipe();
					}

					ResetTaps();

                }
                if (dif_x < -deltaTouchToMoveX)
                {
                    m_SwipeEnabled = false;
					
                    if (tutTocom == 2)
                    {
                        tutTocom = 0;
                        Time.timeScale = 1f;
                        tutorialPanel.SetActive(false);
                        OnLeftSwipe();
                    }
					
					ResetTaps();
                }


                if (dif_y < -deltaTouchToMoveY)
                {
                    m_SwipeEnabled = false;

                    if (tutTocom == 4)
                    {
                        tutTocom = 0;
                        Time.timeScale = 1f;
                        tutorialPanel.SetActive(false);
                        OnDownSwipe();
                    }
					
					ResetTaps();
                }

                if (dif_y > deltaTouchToMoveY)
                {
                    m_SwipeEnabled = false;

                    if (tutTocom == 3)
                    {
                        tutTocom = 0;
                        Time.timeScale = 1f;
                        tutorialPanel.SetActive(false);
                        OnUpSwipe();
                    }
					ResetTaps();

                }
            }

            // Releases are ignored while the pause panel is showing; a quick first release counts
            // one tap, and a slow one clears the count.
            if (Input.GetMouseButtonUp(0) && !GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy)
            {
                m_SwipeEnabled = true;
                if (tapCount == 0)
                {
                    if (Time.time - tapStartTime < deltaTimeToRegisterATap)
                    {
                        tapCount++;
                        Debug.Log("Tap count " + tapCount);

                        firstTapTime = Time.time;
                    }
                    else
                    {
                        ResetTaps();
                    }
                }
                else
                {
                    // Rejects a double tap whose two taps were far apart.
                    if ((firstTapPosition - secondTapPosition).magnitude > 0.2f)
                    {
                        ResetTaps();
                        return;
                    }
                    // Example: first tap released at 10.00, second pressed at 10.15 and released
                    // at 10.25; deltaTap is 0.10 and deltaInBetweenTap 0.25, both under 0.4, so it
                    // is a double tap.
                    float deltaTap = Time.time - tapStartTime;
                    float deltaInBetweenTap = Time.time - firstTapTime;

                  

                        if (deltaTap < deltaTimeToRegisterATap && deltaInBetweenTap < maxTimeInBetweenTaps && tutTocom == 5)
                        {

                            // isGameStarted is set before OnDoubleTap because OnDoubleTap returns
                            // without a ride while it is false.
                            if (isFlying || isBuffaloTapDetect)
                            {
                                ResetTaps();
                                return;
                            }
                            isBuffaloTapDetect = true;
						tutTocom = 0;
						Time.timeScale = 1f;
						tutorialPanel.SetActive(false);
						isGameStarted = true;
							OnDoubleTap();
							// Finishing the tutorial switches to the normal 4-second retreat delay
							// and saves 0 under "Tutorial" so Start skips it on later launches.
							timeForBuffaloToRetreat = 4f;
							inTutorial = false;
							PlayerPrefs.SetInt("Tutorial", 0);

                            if (OnGameStarted != null)
                                OnGameStarted.Invoke();
                            GamePlayUIController.instance.gameplay.gameObject.SetActive(true);

                        }
                        ResetTaps();
                   


                }
			}
        }
		#endregion
		// Everything below needs a live run with the pause panel hidden.
		if (!isGameStarted || GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy) return;
		UpdateScore();

		// Check for Keyboard input first then Touch to override only on mobiles.
		#region KeyboardInput
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			// Arrow keys call the same handlers as swipes; ResetTaps stops a key press from
			// completing a pending double tap.
			OnUpSwipe();
			ResetTaps();

		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			OnDownSwipe();
			ResetTaps();
		}

		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			OnLeftSwipe();
			ResetTaps();

		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			OnRightSwipe();
            ResetTaps();
		}
		#endregion KeyboardInput
		// While the magnet power-up is off, the coinCollider child is switched off every frame;
		// CollectMagnetPowerUp switches it on.
		if (!isSamosaActive)
		{
            transform.Find("coinCollider").gameObject.SetActive(false);
		}

		#region TouchInput
		// Same drag tracking as the tutorial block, but each swipe performs its move with no
		// tutTocom gate.
		if (Input.GetMouseButtonDown(0))
		{
			touchStartPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            tapStartTime = Time.time;
		}

		if (Input.GetMouseButton(0) && m_SwipeEnabled)
		{ 
			currentTouchPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);

                if (tapCount == 0)
                {
                    firstTapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                }
                else
                {
                    secondTapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                }

			float dif_x = currentTouchPosition.x - touchStartPosition.x;
			float dif_y = currentTouchPosition.y - touchStartPosition.y;

			if (dif_x > deltaTouchToMoveX)
			{
				m_SwipeEnabled = false;
				OnRightSwipe();
                ResetTaps();
			}

			if (dif_x < -deltaTouchToMoveX)
			{
				m_SwipeEnabled = false;
				OnLeftSwipe();
                ResetTaps();
			}


			if (dif_y < -deltaTouchToMoveY)
			{
				m_SwipeEnabled = false;
				OnDownSwipe();
                ResetTaps();
			}

			if (dif_y > deltaTouchToMoveY)
			{
				m_SwipeEnabled = false;
				OnUpSwipe();
                ResetTaps();

			}

            
		}
		if(Input.GetMouseButtonUp(0) && !GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy)
		{
	        m_SwipeEnabled = true;
            if (tapCount == 0)
            {
                if (Time.time - tapStartTime < deltaTimeToRegisterATap)
                {
                    tapCount++;
                    Debug.Log("Tap count " + tapCount);

                    firstTapTime = Time.time;
                }
                else
                {
                    ResetTaps();
                }
            }
            else
            {
                // Two taps more than 0.2 of the screen apart do not form a double tap.
                if ((firstTapPosition - secondTapPosition).magnitude > 0.2f)
                {
                    Debug.LogError("Far touch detected");
                    ResetTaps();
                    return;
                }
                float deltaTap = Time.time - tapStartTime;
                float deltaInBetweenTap = Time.time - firstTapTime;
                Debug.LogFormat("deltatap : {0}, deltaInBetween : {1}", deltaTap, deltaInBetweenTap);
                if (deltaTap < deltaTimeToRegisterATap && deltaInBetweenTap < maxTimeInBetweenTaps)
                {


                    // A double tap is dropped while flying, while a ride or its cooldown is in
                    // progress, or while isSamosaActive is set; the tutorial path does not check
                    // isSamosaActive.
                    if (isFlying || isBuffaloTapDetect || isSamosaActive)
                    {
                        ResetTaps();
                        return;
                    }
                    isBuffaloTapDetect = true;
                    OnDoubleTap();
                    Debug.LogError("Double tap!!!");
				
                }

                ResetTaps();

            }

		}
		#endregion TouchInput
    }
    /// <summary>
    /// Re-allows double taps one scaled second after GetOffBuffalo starts it.
    /// </summary>
    private IEnumerator DelayedAllowTap()
	{
        yield return new WaitForSeconds(1f);
		isBuffaloTapDetect = false;
	}

    /// <summary>
    /// Clears all double-tap state; swipes, key moves and every double-tap attempt call it so
    /// separate gestures never combine.
    /// </summary>
    public void ResetTaps()
    {
		tapCount = 0;
        firstTapTime = 0;
		tapStartTime = 0;
    }

	#region Swipe functions

	/// <summary>
	/// Moves one lane right: middle to positiveXLane, left to middle. In the right lane nothing
	/// moves, but the swipe sound still plays. The move takes the RIGHT_MOVE clip length over
	/// animationSpeed, so a 0.5 s clip at speed 2 gives 0.25 s. currentLane changes at once, so a
	/// quick second swipe reads the new lane.
	/// </summary>
	public void OnRightSwipe()
	{
        if (!allowleftright) {
            
        return;
        }

		isSliding = false;

		// Check our position before shifting the 3 lane system.
		if (currentLane == PlayerPosition.MIDDLE)
		{
            
            // Player was on middle, shift him to the right lane.
            transform.DOLocalMoveX(positiveXLane, m_Animation[Constants.RIGHT_MOVE].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					// When the move ends, running resumes only if no jump, slide, ride or flight
					// has taken over the animation.
					if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
						m_Animation.CrossFade(Constants.RUN, -0.5f);
				});
			currentLane = PlayerPosition.RIGHT_LANE;

			if (!isJumping && !isPlayerRidingBuffalo && !isFlying)
				m_Animation.CrossFade(Constants.RIGHT_MOVE);
		}
		else if (currentLane == PlayerPosition.LEFT_LANE)
		{
			transform.DOLocalMoveX(0, m_Animation[Constants.RIGHT_MOVE].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
						m_Animation.CrossFade(Constants.RUN, -0.5f);
				});
			currentLane = PlayerPosition.MIDDLE;

			if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
				m_Animation.CrossFade(Constants.RIGHT_MOVE);
		}

		AudioManager.Instance.playAudio(AudioManager.Instance.SwipeSound, 1f);
	}

	/// <summary>
	/// Mirror of OnRightSwipe toward negativeXLane; its finishing callbacks restart RUN with Play
	/// rather than CrossFade.
	/// </summary>
	public void OnLeftSwipe()
	{
        if (!allowleftright) {
           
        return;
        }

		isSliding = false;

		// Check our position before shifting the 3 lane system.
		if (currentLane == PlayerPosition.MIDDLE)
		{
			// Player was on middle, shift him to the left lane.
			transform.DOLocalMoveX(negativeXLane, m_Animation[Constants.LEFT_MOVE].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
						m_Animation.Play(Constants.RUN);
				});
			currentLane = PlayerPosition.LEFT_LANE;

			if (!isJumping && !isPlayerRidingBuffalo && !isFlying)
				m_Animation.CrossFade(Constants.LEFT_MOVE);
		}
		else if (currentLane == PlayerPosition.RIGHT_LANE)
		{
			transform.DOLocalMoveX(0, m_Animation[Constants.LEFT_MOVE].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
						m_Animation.Play(Constants.RUN);
				});
			currentLane = PlayerPosition.MIDDLE;

			if (!isJumping && !isSliding && !isPlayerRidingBuffalo && !isFlying)
				m_Animation.CrossFade(Constants.LEFT_MOVE);

		}

		AudioManager.Instance.playAudio(AudioManager.Instance.SwipeSound, 1f);
	}

	/// <summary>
	/// Ignored while riding, flying or already jumping. Each jump adds one to "mis_jump". A 0-to-1
	/// dummy tween lasting the clip length over animationSpeed acts as an unscaled timer; when it
	/// ends, isJumping clears and RUN resumes unless a slide or ride is on.
	/// </summary>
	public void OnUpSwipe()
	{
		if (isPlayerRidingBuffalo || isFlying)
			return;

		if (!isJumping)
		{
			AudioManager.Instance.playAudio(AudioManager.Instance.JumpSound, 1f);
			m_Animation.CrossFade(Constants.JUMP_HURDLE);
			isJumping = true;
			PlayerPrefs.SetInt("mis_jump", PlayerPrefs.GetInt("mis_jump") + 1);
            float timer = 0;
			DOTween.To(() => timer, x => timer = x, 1f, m_Animation[Constants.JUMP_HURDLE].length / animationSpeed)
                .SetUpdate(true)
                .OnComplete(() =>
			{
				if (!isSliding && !isPlayerRidingBuffalo) m_Animation.CrossFade(Constants.RUN);

				isJumping = false;
			});

		}
	}

    /// <summary>
    /// Ignored while riding or flying. Mid-jump the slide blends in; otherwise the previous slide
    /// timer (id "Swipe") is killed and SLIDE restarts from its first frame. The new timer clears
    /// isSliding after the clip length over animationSpeed, and each slide adds one to "mis_slide".
    /// </summary>
    public void OnDownSwipe()
	{
		if (isPlayerRidingBuffalo || isFlying)
			return;
		if (m_Animation.IsPlaying(Constants.JUMP_HURDLE))
			m_Animation.CrossFade(Constants.SLIDE);
		else
		{
			DOTween.Kill("Swipe");

			m_Animation.Stop();
			m_Animation.Play(Constants.SLIDE);
		}
		AudioManager.Instance.playAudio(AudioManager.Instance.DownSwipeSound, 1f);
		isSliding = true;
		PlayerPrefs.SetInt("mis_slide", PlayerPrefs.GetInt("mis_slide") + 1);
        float timer = 0;

		DOTween.To(() => timer, x => timer = x, 1f, m_Animation[Constants.SLIDE].length/animationSpeed).SetUpdate(true)
		       .SetId("Swipe")
		       .OnComplete(() =>
		       {
			       if (!isJumping && !isPlayerRidingBuffalo)
				       m_Animation.CrossFade(Constants.RUN);

			       isSliding = false;
		       });
	}

	/// <summary>
	/// Does nothing if saved "totalBuffalo" (default 10) is 0 or less, a ride is on, the game is
	/// paused or no run is live. Outside the tutorial it spends one, so 10 becomes 9 and the UI
	/// shows 9. The buffalo moves to local Z 0 over its mount clip, then both switch to riding
	/// clips and the buffalo gets a PlayerCollisionsNew component.
	/// </summary>
	public void OnDoubleTap()
	{
		if(PlayerPrefs.GetInt("totalBuffalo", 10) <= 0)
		{
			return;
		}
		if (isPlayerRidingBuffalo || GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy)
			return;

        if (!isGameStarted) return;

		isPlayerRidingBuffalo = true;

		AudioManager.Instance.playAudio(AudioManager.Instance.BullAcquire, 1f);
		if (!inTutorial)
		{
			PlayerPrefs.SetInt("totalBuffalo", PlayerPrefs.GetInt("totalBuffalo", 10) - 1);
		}
		GamePlayUIController.instance.GPbuffalotext.text = string.Empty + PlayerPrefs.GetInt("totalBuffalo", 10);
        
		Buffalo.CrossFade(Constants.TO_RIDE_BUFFALO);
		// Stops any retreat or approach tween so it cannot pull the buffalo away during the mount.
		Buffalo.transform.DOKill();
		Buffalo.transform.DOLocalMoveZ(0, Buffalo[Constants.TO_RIDE_BUFFALO].length/animationSpeed).SetUpdate(true).SetEase(Ease.InOutSine)
		       .OnComplete(() =>
		       {
			       Buffalo.CrossFade(Constants.BUFF_WITH_SARDAAR);
			       m_Animation.CrossFade(Constants.SARDAAR_ON_BUFFALO);
			       AudioManager.Instance.playAudio(AudioManager.Instance.SardaarLaughSound1, 1f);

			       Buffalo.gameObject.AddComponent<PlayerCollisionsNew>();

            });


		m_Animation.CrossFade(Constants.TO_RIDE_SARDAAR);

	}

	/// <summary>
	/// Replaces a death while riding: shakes the camera, hides the last obstacle for one second,
	/// plays the dismount at double speed followed by RUN, sends the buffalo to SafePosition and
	/// removes its PlayerCollisionsNew. Double taps return after DelayedAllowTap's one second.
	/// </summary>
	public void GetOffBuffalo()
	{
		Camera.main.DOShakeRotation(0.5f, 20f, 50, 90f);
		lastColObject.SetActive(false);
		StartCoroutine(DelayedObjectActivated(lastColObject));


		isPlayerRidingBuffalo = false;


		m_Animation[Constants.FROM_RIDE_SARDAR].speed = 2;
		m_Animation.Play(Constants.FROM_RIDE_SARDAR);
		m_Animation.PlayQueued(Constants.RUN);

		Buffalo.transform.DOKill();

        StartCoroutine(DelayedAllowTap());

		Buffalo.transform.DOLocalMove(SafePosition, Buffalo[Constants.FROM_RIDE_BUFFALO].length / animationSpeed).SetUpdate(true).SetEase(Ease.InOutSine)
		       .OnComplete(() =>
		       {
			       Buffalo.CrossFade(Constants.BUFF_RUN);
			       
                              
		       });
		

		if (Buffalo.GetComponent<PlayerCollisionsNew>() != null)
			Destroy(Buffalo.GetComponent<PlayerCollisionsNew>());
		ResetTaps();
	}

    /// <summary>
    /// Waits one scaled second before showing the object again.
    /// </summary>
    IEnumerator DelayedObjectActivated(GameObject objectToReactivate)
	{
        yield return new WaitForSeconds(1f);
		objectToReactivate.SetActive(true);
	}
	/// <summary>
	/// Hides the buffalo and kills every tween without completing them, then moves the buffalo's Z
	/// to SafePosition.z. It passes Utilities.ScaleTime the dismount clip length over
	/// animationSpeed with a callback that clears isPlayerRidingBuffalo.
	/// </summary>
	public void GetOfBuffaloWhenFly()
	{
        //This is used to get off of buffalo when player is flying
		Buffalo.gameObject.SetActive(false);
		DOTween.KillAll(false);

		Buffalo.transform.DOLocalMoveZ(SafePosition.z, Buffalo[Constants.FROM_RIDE_BUFFALO].length / animationSpeed).SetEase(Ease.InOutSine)
		       .OnComplete(() =>
		       {
		       });

		Utilities.ScaleTime(m_Animation[Constants.FROM_RIDE_SARDAR].length / animationSpeed, () => 
		{
			isPlayerRidingBuffalo = false;
		},false, "Scaler");
	}

	#endregion Swipe functions

	#region power up related

	/// <summary>
	/// Casting Random.Range(0.1f, 2.4f) to int truncates to 0, 1 or 2; a draw of 1.7 picks index 1.
	/// The chosen coins are parented to the first track so they scroll with it. The player rises to
	/// local Y 10 over the TO_FLY clip length over animationSpeed, then idles in flight while the
	/// camera follows Y.
	/// </summary>
	public void AcquireFly()
	{
		m_Animation.Play(Constants.TO_FLY);
		isFlying = true;
		AudioManager.Instance.playAudio(AudioManager.Instance.flyupsound, 1f);
		CameraObject.GetComponent<SmoothFollow>().shouldFollowY = true;

		flyCoinIndex = (int)Random.Range(0.1f, 2.4f);

		Debug.Log("flycoins: " + flyCoinIndex);

		flyCoins[flyCoinIndex].transform.position = new Vector3(0, transform.position.y + 12, transform.position.y + 30);
		flyCoins[flyCoinIndex].SetActive(true);
		flyCoins[flyCoinIndex].transform.parent = TrackManager.instance.getFirstTrack().transform;

        transform.DOLocalMoveY(10f, m_Animation[Constants.TO_FLY].length / animationSpeed).SetUpdate(true).SetEase(Ease.InOutSine)
		         .OnComplete(() =>
		         {
			         AudioManager.Instance.PlaySound(AudioManager.Instance.FlySound, 1f);
			         m_Animation.CrossFade(Constants.FLY_IDLE);
		         });
		
	}

	/// <summary>
	/// Lands the player: a 3-second shield replaces any pending shield end, the player returns to Y
	/// 0, and on arrival isFlying clears, the coin group is hidden and detached, and camera Y
	/// follow stops one second later. The buffalo is shown again without its collision component.
	/// </summary>
	public void LandFromSky()
	{
		m_Animation.CrossFade(Constants.FROM_FLY);
		AudioManager.Instance.playAudio(AudioManager.Instance.flydownsound, 1f);

		CancelInvoke("EndShieldPowerUp");
		isShieldActive = true;
		shieldEffect.SetActive(true);

		Invoke("EndShieldPowerUp", 3f);
				transform.DOLocalMoveY(0, m_Animation[Constants.FROM_FLY].length / animationSpeed).SetUpdate(true).SetEase(Ease.InOutSine)
				         .OnComplete(() =>
				         {
					         m_Animation.CrossFade(Constants.RUN);
					         isFlying = false;
                             StartCoroutine(DelayedCameraSet());
					         flyCoins[flyCoinIndex].SetActive(false);
					         flyCoins[flyCoinIndex].transform.parent = null;
				         });

		AudioManager.Instance.FlySound.Stop();

		Buffalo.gameObject.SetActive(true);

		Destroy(Buffalo.GetComponent<PlayerCollisionsNew>());

		ResetTaps();
	}
      /// <summary>
      /// Waits one scaled second so the camera keeps following Y while the landing settles.
      /// </summary>
      private IEnumerator DelayedCameraSet()
    {
        yield return new WaitForSeconds(1f);
        CameraObject.GetComponent<SmoothFollow>().shouldFollowY = false;
    }

	#endregion




	/// <summary>
	/// A rider dismounts and survives. Otherwise it latches alreadyhit, clears isGameStarted and
	/// kills every tween, including any jump or slide timer, so those flags keep their values until
	/// OnRevive or playercontrStart. It stops the road curve and both animations, then knocks the
	/// player back 4 units and onto the ground after a jump, or 1 unit otherwise.
	/// </summary>
	public void Die(bool vehicleHit = false)
    {
		if (!isGameStarted || alreadyhit) return;
		
		if(isPlayerRidingBuffalo)
		{
			GetOffBuffalo();
			return;
		}
		alreadyhit = true;
		isGameStarted = false;

		DOTween.KillAll(false);
        
        CurveRoadAnimator.instance.CancelInvoke("Randomize");
		GamePlayUIController.instance.gameplay.ClosePanel();
		m_Animation.Stop();
		Buffalo.Stop();

		if (isJumping)
		{
			transform.DOMove(new Vector3(transform.position.x, 0, transform.position.z - 4f), 0.1f)
			         .SetUpdate(true).SetDelay(0.01f).SetEase(Ease.InSine);
			m_Animation.Play(Constants.HIT_DIE);
		}
		else
		{
			m_Animation.Play(Constants.HIT_DIE);
			transform.DOMove(new Vector3(transform.position.x, 0, transform.position.z - 1f), 0.1f)
                .SetUpdate(true).SetEase(Ease.InSine);
		}
		

		AudioManager.Instance.playAudio(AudioManager.Instance.deathsound, 1f);
		TrackManager.instance.shouldMove = false;

		var timer = 0;

		// After the HIT_DIE clip plus gameOverPauseTime, in unscaled time, the countdown starts;
		// its handle is kept so OnRevive can stop it.
		DOTween.To(() => timer, x => timer = x, 1, m_Animation[Constants.HIT_DIE].length + gameOverPauseTime).SetUpdate(true)
		       .OnComplete(() =>
		       {
			       reviveModeRoutine = StartCoroutine(ActivateReviveMode());
		       });
      
	}




	/// <summary>
	/// Shows the heart count and lets PowerUps check lives, then after 0.1 real seconds drains
	/// hearttimerFiller to 0 over 5 unscaled seconds. If no revive came, the game-over count goes
	/// up, game over shows, the end event is logged and OnGameEnded fires. Either way reviveUsed
	/// clears and the filler refills.
	/// </summary>
	public IEnumerator ActivateReviveMode()
	{
      
        GamePlayUIController.instance.TotalLife.text = string.Empty + PlayerPrefs.GetInt("totalHeart", 3);

		PowerUps.instance.checkLifeAvailablity();
		

		yield return new WaitForSecondsRealtime(0.1f);
         GamePlayUIController.instance.hearttimerFiller.DOFillAmount(0, 5).SetUpdate(true).OnComplete(() =>
		{
			GamePlayUIController.instance.revivingPopupScreen.gameObject.SetActive(false);
			if (!reviveUsed)
			{
				checkGameOverCount();

				GamePlayUIController.instance.gameOver.gameObject.SetActive(true);
				GamePlayUIController.instance.gameplay.gameObject.SetActive(false);

				googleanalytics.LogEvent(Constants.END_EVENT, "Users_count", "END", 1);
				if (OnGameEnded != null)
					OnGameEnded.Invoke();
			}
			reviveUsed = false;
			GamePlayUIController.instance.hearttimerFiller.fillAmount = 1f;
		});
	}

	/// <summary>
	/// Buffalo death, with the same guards and shutdown as Die. It turns off the BoxCollider on the
	/// first PlayerCollisionsNew found and plays the horn hit, moving the buffalo to HitPosition
	/// over 7/23 of that clip, so a 2.3 s clip gives 0.7 s. On arrival it hides and detaches the
	/// buffalo, stops the track and the animations and launches the player.
	/// </summary>
	public void DieWithBuffalo()
	{

        if (!isGameStarted || alreadyhit) return;
		if (isPlayerRidingBuffalo)
		{
			GetOffBuffalo();
			return;
		}

		alreadyhit = true;
		isGameStarted = false;

		DOTween.KillAll(false);
		CurveRoadAnimator.instance.CancelInvoke("Randomize");

        GamePlayUIController.instance.gameplay.ClosePanel();


		FindObjectOfType<PlayerCollisionsNew>().GetComponent<BoxCollider>().enabled = false;
		Debug.Log("enter");
		Buffalo.CrossFade(Constants.BUFFALO_HORN_HIT);
		AudioManager.Instance.playAudio(AudioManager.Instance.deathsound, 1f);

		Buffalo.transform.DOLocalMove(HitPosition, Buffalo[Constants.BUFFALO_HORN_HIT].length * 7f / 23f).SetUpdate(true)
		       .SetEase(Ease.InQuad).OnComplete(() =>
		       {
			       TrackManager.instance.shouldMove = false;
			       Buffalo.gameObject.SetActive(false);
			       isGameStarted = false;
			       Buffalo.Stop();
			       Buffalo.transform.parent = null;
			       m_Animation.Stop();
			       m_Animation.Play(Constants.BUFF_HIT);

			       SpecialDeathAnim();
		       });
	}

	/// <summary>
	/// Vehicle death, with the same guards as Die: it removes the buffalo's ride component,
	/// detaches the buffalo, stops the track and both animations, plays VEHICLE_HIT and launches at
	/// once.
	/// </summary>
	public void DieWithMovingVehicle()
	{

        if (!isGameStarted || alreadyhit) return;
		if (isPlayerRidingBuffalo)
		{
			GetOffBuffalo();
			return;
		}

		alreadyhit = true;
		isGameStarted = false;

		DOTween.KillAll(false);
		CurveRoadAnimator.instance.CancelInvoke("Randomize");


		GamePlayUIController.instance.gameplay.ClosePanel();

		
		Destroy(Buffalo.GetComponent<PlayerCollisionsNew>());
		TrackManager.instance.shouldMove = false;
		Buffalo.transform.parent = null;
		Buffalo.Stop();
		m_Animation.Stop();
		m_Animation.Play(Constants.VEHICLE_HIT);
		AudioManager.Instance.playAudio(AudioManager.Instance.deathsound, 1f);
		SpecialDeathAnim();
	}
	/// <summary>
	/// Sets the death face, then moves relative: up hitHeight and back hitRangeUp over flightTimeUp
	/// / 4 (3 s gives 0.75 s). On start it stops camera follow and turns the player 180 degrees
	/// over flightTimeUp / 3. The fall undoes the height, so the net Y change is 0, and its end
	/// starts the countdown. These tweens run on scaled time.
	/// </summary>
	private void SpecialDeathAnim()
	{
        sardarexpression.SetBlendShapeWeight(0, 100);
		sardarexpression.SetBlendShapeWeight(1, 50);
		sardarexpression.SetBlendShapeWeight(4, 50);
        transform.DOLocalMove(new Vector3(0, hitHeight, -hitRangeUp), flightTimeUp / 4f).SetEase(Ease.Linear)
		         .SetRelative()
		         .OnComplete(() =>
		         {
			         transform.Find("SardarShadow").GetComponent<MeshRenderer>().enabled = false;
			         Camera.main.DOShakeRotation(0.2f, 5f, 50, 90f);
			         transform.DOLocalMove(new Vector3(0, -hitHeight, -hitRangeDown), flightTimeDown / 2f).SetEase(downEase).SetRelative()
			                  .OnComplete(() =>
			                  {
				                  m_Animation.Stop();
				                  reviveModeRoutine = StartCoroutine(ActivateReviveMode());
			                  });
		         }).OnStart(() =>
		{
			CameraObject.GetComponent<SmoothFollow>().canFollow = false;
			transform.DORotate(new Vector3(0, -180, 0), flightTimeUp / 3f).SetEase(upEase).SetRelative();
		});
	}

	/// <summary>
	/// Side hit that ignores allowleftright and the ride and flight flags: it shifts one lane left,
	/// or stumbles in place from the left lane. z_diff compares the buffalo to DangerPosition; a
	/// buffalo 3 units behind gives -3, below -0.5, so it closes in over BuffaloRetreatSpan / 2 and
	/// later retreats. Within 0.5 or closer, this bump calls DieWithBuffalo.
	/// </summary>
	public void BumpLeft()
	{
		if (alreadyhit) return;
		if (currentLane == PlayerPosition.MIDDLE)
		{
			transform.DOLocalMoveX(negativeXLane, m_Animation[Constants.BUMP_LEFT].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding)
						m_Animation.CrossFade(Constants.RUN);
				});
			currentLane = PlayerPosition.LEFT_LANE;
			m_Animation.CrossFade(Constants.BUMP_LEFT);

		}
		else if (currentLane == PlayerPosition.RIGHT_LANE)
		{
			transform.DOLocalMoveX(0, m_Animation[Constants.BUMP_LEFT].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding)
						m_Animation.CrossFade(Constants.RUN);
				});
			currentLane = PlayerPosition.MIDDLE;
			m_Animation.CrossFade(Constants.BUMP_LEFT);


		}
		else
		{
			m_Animation.CrossFade(Constants.BUMP_LEFT);
			var timer = 0;
			DOTween.To(() => timer, x => timer = x, 1, m_Animation[Constants.BUMP_LEFT].length / animationSpeed).SetUpdate(true).OnComplete(() =>
			{
				if (!isJumping && !isSliding)
					m_Animation.CrossFade(Constants.RUN);
			});
		}
		AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);

		float z_diff = Buffalo.transform.localPosition.z - DangerPosition.z;
		Debug.LogError(z_diff);

		if (z_diff < -0.5f)
		{
            Buffalo.transform.DOKill();
			Buffalo.transform.DOLocalMove(DangerPosition, BuffaloRetreatSpan/2f).SetUpdate(true).SetEase(Ease.InOutSine).OnComplete(()=>
			{
				isBuffaloTapDetect = false;
                Buffalo.transform.DOLocalMove(SafePosition, BuffaloRetreatSpan).SetDelay(timeForBuffaloToRetreat).SetUpdate(true).SetEase(Ease.InOutSine);
			});

			Debug.Log("Hit with buffalo");
		}
		else
		{
			Debug.Log("Die with buffalo call");
			this.DieWithBuffalo();
		}
	}

	/// <summary>
	/// Mirror of BumpLeft toward the right lane; its death branch also kills the buffalo's tweens
	/// before DieWithBuffalo.
	/// </summary>
	public void BumpRight()
	{
		if (alreadyhit) return;
		if (currentLane == PlayerPosition.MIDDLE)
		{
			transform.DOLocalMoveX(positiveXLane, m_Animation[Constants.BUMP_RIGHT].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding)
						m_Animation.CrossFade(Constants.RUN);
				});
			currentLane = PlayerPosition.RIGHT_LANE;
			m_Animation.CrossFade(Constants.BUMP_RIGHT);

		}
		else if (currentLane == PlayerPosition.LEFT_LANE)
		{
			transform.DOLocalMoveX(0, m_Animation[Constants.BUMP_RIGHT].length / animationSpeed).SetUpdate(true).SetEase(Ease.OutExpo)
				.OnComplete(() =>
				{
					if (!isJumping && !isSliding)
						m_Animation.CrossFade(Constants.RUN);
				});
			currentLane = PlayerPosition.MIDDLE;
			m_Animation.CrossFade(Constants.BUMP_RIGHT);


		}
		else
		{
			m_Animation.CrossFade(Constants.BUMP_RIGHT);
			var timer = 0;
			DOTween.To(() => timer, x => timer = x, 1, m_Animation[Constants.BUMP_RIGHT].length / animationSpeed).SetUpdate(true).OnComplete(() =>
			{
				if (!isJumping && !isSliding)
					m_Animation.CrossFade(Constants.RUN);
			});
		}
		AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);

		float z_diff = Buffalo.transform.localPosition.z - DangerPosition.z;
		Debug.LogError(z_diff);

		if (z_diff < -0.5f)
		{
            Buffalo.transform.DOKill();
			Buffalo.transform.DOLocalMove(DangerPosition, BuffaloRetreatSpan/2f).SetUpdate(true).SetEase(Ease.InOutSine).OnComplete(() =>
			{
				isBuffaloTapDetect = false;
                Buffalo.transform.DOLocalMove(SafePosition, BuffaloRetreatSpan).SetUpdate(true).SetDelay(timeForBuffaloToRetreat).SetEase(Ease.InOutSine);
			});
		}
		else
		{
            Buffalo.transform.DOKill();
			DieWithBuffalo();
		}
	}
	/// <summary>
	/// Spends the shield instead of dying: flashes the gameplayPanel image to 0.8 alpha in 0.1 s,
	/// then hides the obstacle, fades back over 0.3 s and shows the obstacle again 2 s later. It
	/// also sets the mission's hitWithShield flag.
	/// </summary>
	public void HitwithShield(Collider obstacle)
    {
        gameplayPanel.GetComponent<Image>().DOFade(0.8f, 0.1f).OnComplete(()=>
        {
            obstacle.gameObject.SetActive(false);
            StartCoroutine(ResetObstaclePrefab(obstacle.gameObject));
            gameplayPanel.GetComponent<Image>().DOFade(0, 0.3f);
        });
        isShieldActive = false;
        shieldEffect.SetActive(false);
		CameraShaker.Instance.Shake(CameraShakePresets.Explosion);
		missions.MisInstancse.hitWithShield = true;
	}

    /// <summary>
    /// Waits two scaled seconds before showing the obstacle again.
    /// </summary>
    IEnumerator ResetObstaclePrefab(GameObject obstacle)
	{
        yield return new WaitForSeconds(2f);
        obstacle.SetActive(true);
        
	}
	/// <summary>
	/// Lowers the camera's local Y to -3 over 0.5 s and sets whether side moves are allowed;
	/// RestoreCameraFromUnderpass returns Y to 0 and allows them again.
	/// </summary>
	public void UnderpassDetected(bool allowSideMoves)
	{
		Camera.main.transform.DOKill();
		Camera.main.transform.DOLocalMoveY(-3f, 0.5f).SetEase(Ease.InOutSine);
		allowleftright = allowSideMoves;
	}
	public void RestoreCameraFromUnderpass()
	{
		Camera.main.transform.DOKill();
		Camera.main.transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.InOutSine);
		allowleftright = true;
	}
	/// <summary>
	/// Score grows by 1 plus level × multiplier / 1.5 per second of scaled time. At level 3 with a
	/// multiplier of 1 that is 3 a second, whatever the frame rate.
	/// </summary>
	void UpdateScore()
	{
		if (GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy)
			return;
		Score += Time.deltaTime + (levelCounter * scoreMultiplier / 1.5f) * Time.deltaTime;
		// The running score goes to "mis_score" every frame, and to "HighScore" as a whole number
		// once it passes the loaded best.
		PlayerPrefs.SetFloat("mis_score", Score);
		GamePlayUIController.instance.score.text = string.Empty + (int)Score;
		if (highscore < (int)Score)
		{
			PlayerPrefs.SetInt("HighScore", (int)Score);//saving highscore
		}
	}

	/// <summary>
	/// Index into AudioManager.Instance.array for the next coin sound; it advances per coin and
	/// wraps to 0 at the end of the array.
	/// </summary>
	int pitchIndex;

	/// <summary>
	/// Hides the coin's mesh and collider instead of deactivating the object. Restarting the
	/// "coinTimer" means pitchIndex returns to 0 only after 3 seconds with no coin; with a
	/// five-entry array, the sixth quick coin uses index 0 again.
	/// </summary>
	public void CollectCoin(GameObject coin)
	{

		goldCollector.Play();
        coin.GetComponent<MeshRenderer>().enabled = false;
        coin.GetComponent<BoxCollider>().enabled = false;
		AudioManager.Instance.playAudio(AudioManager.Instance.brickSound.clip, AudioManager.Instance.array[pitchIndex]);
		pitchIndex++;
		if (pitchIndex == AudioManager.Instance.array.Length)
		{
			pitchIndex = 0;
		}
		DOTween.Kill("coinTimer");
        Utilities.ScaleTime(3f, () => { pitchIndex = 0; }, true, "coinTimer");

	}
	/// <summary>
	/// Cancelling the pending end first means a second pickup restarts the timer. The coin collider
	/// turns on, and the effect ends after saved "magnetTime" seconds, default 5, of scaled time.
	/// </summary>
	public void CollectMagnetPowerUp()
	{
		CancelInvoke("EndMagnetPowerUp");
		isSamosaActive = true;
        samosaEffect.SetActive(true);
		transform.Find("coinCollider").gameObject.SetActive(true);
		AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);
		Invoke("EndMagnetPowerUp", PlayerPrefs.GetInt("magnetTime", 5));

	}
	/// <summary>
	/// Update switches the coin collider off on the next frame once this flag is false.
	/// </summary>
	void EndMagnetPowerUp()
	{
		isSamosaActive = false;
        samosaEffect.SetActive(false);
        }

  
	/// <summary>
	/// Resumes after death: stops the countdown without finishing it, resets position and state,
	/// adds a 3-second shield and the road curve, fades in and restarts tweens, animations, track
	/// and time. When saved hearts (default 3) cover lifeNeeded, they are spent and lifeNeeded
	/// doubles: 3 hearts with lifeNeeded 2 leave 1, and the next revive needs 4.
	/// </summary>
	public void OnRevive()
	{
		
		// Killing by target with complete false keeps the countdown's OnComplete, and so game
		// over, from running.
		DOTween.Kill(GamePlayUIController.instance.hearttimerFiller, false);

		reviveUsed = true;
		isJumping = false;
		isSliding = false;
		isPlayerRidingBuffalo = false;
		isBuffaloTapDetect = false;

		if (reviveModeRoutine != null)
			StopCoroutine(reviveModeRoutine);
		resetTransfom();
        OnRevivePlayer();

		GamePlayUIController.instance.revivingPopupScreen.gameObject.SetActive(false);
		GamePlayUIController.instance.gameOver.gameObject.SetActive(false);
		GamePlayUIController.instance.gameplay.gameObject.SetActive(true);
        Color col = fadingCanvas.color;
        col.a = 1f;
        fadingCanvas.color = col;
        fadingCanvas.DOFade(0, 2f).SetUpdate(true).SetAutoKill(true);

		// PlayAll resumes paused tweens; those killed by the Die methods are gone and do not come
		// back.
		DOTween.PlayAll();
		m_Animation.Play();
		m_Animation.CrossFade(Constants.RUN);

		Buffalo.Play();
		Buffalo.CrossFade(Constants.BUFF_RUN);

		TrackManager.instance.shouldMove = true;
		isGameStarted = true;
		Time.timeScale = 1;
		reviveUsed = false;
		if (PlayerPrefs.GetInt("totalHeart", 3) < PowerUps.instance.lifeNeeded )
		{
			return;
		}
		PlayerPrefs.SetInt("totalHeart", PlayerPrefs.GetInt("totalHeart", 3) - PowerUps.instance.lifeNeeded);
		PowerUps.instance.lifeNeeded += PowerUps.instance.lifeNeeded;
	}

	/// <summary>
	/// Saved counts 0, 1 and 2 step up to 1, 2 and 3; at 3, the next game over resets it to 0 and
	/// shows the ad, so the ad comes every fourth game over.
	/// </summary>
	void checkGameOverCount()
	{
		if (PlayerPrefs.GetInt(Constants.GAMEOVER_COUNT, 0) > 2)
		{
			PlayerPrefs.SetInt(Constants.GAMEOVER_COUNT, 0);
			GamePlayUIController.instance.OnWatchAdsDeathScreen();
		}
		else
		{
			PlayerPrefs.SetInt(Constants.GAMEOVER_COUNT, PlayerPrefs.GetInt(Constants.GAMEOVER_COUNT, 0) + 1);
		}
	}
	/// <summary>
	/// Puts the player upright at world (0, 0, 0.5) in the middle lane, reparents the buffalo and
	/// places it at world Z -19.5, and sets camera Z to -14. It clears the face, shows the shadow,
	/// turns on the first PlayerCollisionsNew collider, hides the mission message, refills the
	/// timers and resumes music if "music" is 1. Clearing alreadyhit lets the next hit count.
	/// </summary>
	public void resetTransfom()
    {
		transform.rotation = Quaternion.identity;
        missions.MisInstancse.missionMsg.transform.position = missions.MisInstancse.MsgInitPos.position;
		missions.MisInstancse.missionMsg.gameObject.SetActive(false);
		alreadyhit = false;
		isPlayerRidingBuffalo = false;
		isBuffaloTapDetect = false;
		GamePlayUIController.instance.hearttimerFiller.fillAmount = 1f;
        GamePlayUIController.instance.videofiller.fillAmount = 1f;
        transform.position = new Vector3(0, 0, 0.5f);
		currentLane = PlayerPosition.MIDDLE;
		CameraObject.GetComponent<SmoothFollow>().canFollow = true;
		sardarexpression.SetBlendShapeWeight(0, 0f);
		sardarexpression.SetBlendShapeWeight(1, 0f);
		sardarexpression.SetBlendShapeWeight(4, 0f);
		Buffalo.gameObject.SetActive(true);
		Buffalo.transform.parent = this.gameObject.transform;
		Buffalo.transform.position = new Vector3(0, 0, -19.5f);
		CameraObject.position = new Vector3(CameraObject.position.x, CameraObject.position.y, -14f);
		FindObjectOfType<PlayerCollisionsNew>().GetComponent<BoxCollider>().enabled = true;
        if(PlayerPrefs.GetInt("music",1)==1)
        {
            AudioManager.Instance.bgmusic.Play();

        }
		transform.Find("SardarShadow").GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Reattaches the buffalo to the player and turns on the first PlayerCollisionsNew collider
	/// again.
	/// </summary>
	public void resetpoitions()
    {
		Buffalo.transform.parent = this.gameObject.transform;
		FindObjectOfType<PlayerCollisionsNew>().GetComponent<BoxCollider>().enabled = true;
    }  
    
    /// <summary>
    /// Cancelling the pending end makes a repeat pickup restart the timer; the shield lasts saved
    /// "shieldTime" seconds, default 5, and adds to "mis_shield" and "mis_power".
    /// </summary>
    public void CollectShieldPowerUp()
	{
		CancelInvoke("EndShieldPowerUp");
		isShieldActive = true;
		shieldEffect.SetActive(true);
		int misnum = PlayerPrefs.GetInt("mis_shield", 0);
		misnum++;
		PlayerPrefs.SetInt("mis_shield", misnum);
		misnum = PlayerPrefs.GetInt("mis_power", 0);
		misnum++;
		PlayerPrefs.SetInt("mis_power", misnum);
		AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);
		Invoke("EndShieldPowerUp", PlayerPrefs.GetInt("shieldTime", 5));
	}

	/// <summary>
	/// Restarts the road curve's Randomize after 1 s and every 40 s after that, since the Die
	/// methods cancel it, and gives a 3-second shield that replaces any pending shield end.
	/// </summary>
	public void OnRevivePlayer()
    {
		CurveRoadAnimator.instance.InvokeRepeating("Randomize", 1f, 40f);
		CancelInvoke("EndShieldPowerUp");
        isShieldActive = true;
		shieldEffect.SetActive(true);
		Invoke("EndShieldPowerUp", 3f);

	}
    void EndShieldPowerUp()
	{
        shieldEffect.SetActive(false);
        isShieldActive = false;
	}

	/// <summary>
	/// Halves clip speeds without changing animationSpeed, so a repeat pickup does not compound and
	/// EndBurgerPowerUp can restore the old speed. TrackSpeed eases to -15 over one unscaled
	/// second, down in magnitude from the default -22. The effect ends after saved "burgerTime"
	/// seconds, default 5.
	/// </summary>
	public void CollectBurgerPowerUp()
	{
		CancelInvoke("EndBurgerPowerUp");
        burgerEffect.SetActive(true);
        SetAnimationSpeeds(animationSpeed / 2);
		DOTween.To(() => TrackManager.instance.TrackSpeed, x => TrackManager.instance.TrackSpeed = x,
            -15f, 1f)
            .SetUpdate(true).SetEase(Ease.InOutSine);
        var misnum = PlayerPrefs.GetInt("mis_power", 0);
        misnum++;
        PlayerPrefs.SetInt("mis_power", misnum);
		misnum = PlayerPrefs.GetInt("mis_burger", 0);
        misnum++;
        PlayerPrefs.SetInt("mis_burger", misnum);
        isBurgerActive = true;
        AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);

		Invoke("EndBurgerPowerUp", PlayerPrefs.GetInt("burgerTime", 5));
	}
	/// <summary>
	/// Eases TrackSpeed back to targetSpeed over 5 unscaled seconds and restores clip speeds to
	/// animationSpeed.
	/// </summary>
	void EndBurgerPowerUp()
	{
		DOTween.To(() => TrackManager.instance.TrackSpeed, x => TrackManager.instance.TrackSpeed = x,
				   TrackManager.instance.targetSpeed, 5f).SetUpdate(true).SetEase(Ease.InOutSine);
		SetAnimationSpeeds(animationSpeed);
        burgerEffect.SetActive(false);
        isBurgerActive = false;
	}
	/// <summary>
	/// Snaps the buffalo back to SafePosition in 0.1 s, takes off and schedules landing after saved
	/// "flyTime" seconds, default 5.
	/// </summary>
	public void CollectFlyPowerUp()
	{
        Buffalo.transform.DOKill();
        Buffalo.transform.DOLocalMove(SafePosition, 0.1f).SetEase(Ease.InOutSine);
		AcquireFly();
		Invoke("EndFlyPowerUp", PlayerPrefs.GetInt("flyTime", 5));
	}
	void EndFlyPowerUp()
	{
		LandFromSky();
	}
	/// <summary>
	/// Adds one heart to saved "totalHeart"; from the default 3, the first pickup stores 4. It also
	/// counts toward "mis_power" and "mis_heart".
	/// </summary>
	public void CollectHeartPowerUp()
	{
		AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);
		int hcount = PlayerPrefs.GetInt("totalHeart", 3);
		hcount++;
		PlayerPrefs.SetInt("totalHeart", hcount);
		Debug.Log("final" + PlayerPrefs.GetInt("totalHeart", 3));

        int misnum = PlayerPrefs.GetInt("mis_power", 0);
        misnum++;
        PlayerPrefs.SetInt("mis_power", misnum);
        misnum = PlayerPrefs.GetInt("mis_heart", 0);
        misnum++;
        PlayerPrefs.SetInt("mis_heart", misnum);
	}
    /// <summary>
    /// Snaps fadingCanvas opaque, then fades it out over one second after 1.25 s on levels 1 and 2,
    /// or 0.75 s from level 3 on.
    /// </summary>
    public void FadeFunction()
    {
        Color col = fadingCanvas.color;
        col.a = 1f;
        fadingCanvas.color = col;
        float time;
		if (levelCounter < 3)
		{
			time = 1.25f;
		}
		else
		{
			time = 0.75f;
		}
		
        fadingCanvas.DOFade(0, 1f).SetDelay(time).SetUpdate(true).SetAutoKill(true);
    }
	/// <summary>
	/// Starts a new run in place: kills all tweens, resets position and every flag, sets the score
	/// to 0 and lifeNeeded to 2, restarts animations, shield and track, and raises OnGameStarted.
	/// isGameStarted is set last so Update stays idle until the reset is done. Level and speeds are
	/// left to playercontrAwake.
	/// </summary>
	public void playercontrStart()
    {
		FindObjectOfType<PlayerCollisionsNew>().GetComponent<BoxCollider>().enabled = true;
		DOTween.KillAll(false);
		Color col = fadingCanvas.color;
		col.a = 1f;
		fadingCanvas.color = col;
		fadingCanvas.DOFade(0, 2f).SetUpdate(true).SetAutoKill(true);
		resetTransfom();
		resetpoitions();
		// Zeroing the camera's local position also clears any underpass offset.
		Camera.main.transform.localPosition = Vector3.zero;
		shieldEffect.SetActive(false);
        samosaEffect.SetActive(false);
        burgerEffect.SetActive(false);

        isPlayerRidingBuffalo = false;
		isBuffaloTapDetect = false;

		allowleftright = true;

		isFlying = false;
		isJumping = false;
		isSliding = false;
		isSamosaActive = false;
		isShieldActive = false;
		isBurgerActive = false;
		reviveUsed = false;
		Score = 0;

        Destroy(Buffalo.GetComponent<PlayerCollisionsNew>());
        PowerUps.instance.lifeNeeded = 2;

        m_Animation.Play(Constants.RUN);
		Buffalo.Play(Constants.BUFF_RUN);
        OnRevivePlayer();
        TrackManager.instance.shouldMove = true;

        if (OnGameStarted != null)
				OnGameStarted.Invoke();
			GamePlayUIController.instance.gameplay.gameObject.SetActive(true);
		

        GamePlayUIController.instance.gameOver.gameObject.SetActive(false);
		CameraObject.GetComponent<SmoothFollow>().canFollow = true;

		transform.parent = null;
		CameraObject.parent = null;
        SetAnimationSpeeds();
		isGameStarted = true;
		Tutobstacles.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Refills the UI timers, zeroes the coin count, reloads the best score, and resets
	/// animationSpeed to 1.5, the level to 1 and TrackSpeed and targetSpeed to -22.
	/// </summary>
	public void playercontrAwake()
    {
		m_Animation = GetComponent<Animation>();
		GamePlayUIController.instance.hearttimerFiller.fillAmount = 1f;
		GamePlayUIController.instance.videofiller.fillAmount = 1f;
		GamePlayUIController.instance.lifefiller.fillAmount = 1f;
		GamePlayUIController.instance.coinscollected = 0;
		GamePlayUIController.instance.GPcointext.text = string.Empty + GamePlayUIController.instance.coinscollected;

		Application.targetFrameRate = 100;
		highscore = PlayerPrefs.GetInt("HighScore");

        animationSpeed = 1.5f;
        levelCounter = 1;
        currentDifficultyLevel = 1;
        TrackManager.instance.TrackSpeed = -22;
        TrackManager.instance.targetSpeed = -22;

    }

    /// <summary>
    /// Two on-screen buttons: one calls CollectMagnetPowerUp, the other ends a ride through
    /// GetOffBuffalo or ends a flight through LandFromSky.
    /// </summary>
    private void OnGUI1()
	{
		if(GUI.Button(new Rect(0, 0, 100, 100), "samosa"))
		{
			CollectMagnetPowerUp();
		}
		if(GUI.Button(new Rect(100, 0, 100, 100), "come down"))
		{
			if(isPlayerRidingBuffalo)
			{
				GetOffBuffalo();
			}
			else
			{
				LandFromSky();

			}
		}
	}
}
