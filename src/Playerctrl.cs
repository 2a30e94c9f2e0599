/*
 * Turns one-finger touch input into the runner's moves across three lanes at x -3.5, 0 and 3.5.
 * Vertical swipes jump or slide, horizontal swipes change lane or bump against the edge, and a
 * quick double tap mounts the trailing buffalo. Movement uses DOTween tweens and the legacy
 * Animation clips of the player and the buffalo. Coroutines time the buffalo's trailing distance,
 * the end of a ride, the jump and slide lockouts, and a self-restarting speed-up chain. Static
 * fields such as lane, isGameOver, isRidingbuff and isBuffallowed are shared with the pooler and
 * collision classes. Play begins in Start for build index 2, otherwise through OnPlaybutton.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using EZCameraShake;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Playerctrl : MonoBehaviour
{
    /// <summary>
    /// Legacy Animation on the player. Start fills it, so Update and every coroutine depend on
    /// Start having run first.
    /// </summary>
    private Animation anim;
    /// <summary>
    /// Duration in seconds of each lane-change tween. It starts at 0.4, and SpeedwithTime shortens
    /// it by 0.025 per step, so lane changes quicken as the world speeds up.
    /// </summary>
    float movetime;
    /// <summary>
    /// Playback speed of the Run clip. It rises by 0.1 per speed step and is reapplied each time
    /// Run is played, blended or queued.
    /// </summary>
    float runspeed;
    /// <summary>
    /// Playback speed of Jump_hurdle. It and slidespeed rise by 0.2 once, when the world speed
    /// steps to -30 from the base of -18.
    /// </summary>
    float jumpspeed;
    float slidespeed;
    /// <summary>
    /// Seconds used to blend from a lane-change or bump clip back into Run.
    /// </summary>
    float crossfadeTime;
    private AudioSource runnerAudio;

    public static bool isGameOver;
    /// <summary>
    /// Set by an up swipe and cleared by AllowJumpSlide after 0.5 s. While it is set a second jump
    /// is refused but a slide is still taken; isSlideactive works the same way for slides.
    /// </summary>
    bool isJumpactive;
    bool isSlideactive;
    public static bool isResetting;
    bool isPaused;
    /// <summary>
    /// Marks a game over caused by a second side bump. Resettingpos reads it to put lane back to 2.
    /// </summary>
    public static bool isBumpdeath;
    /// <summary>
    /// Gate for the main input block. It stays false until Start in build index 2, or
    /// Timescalecorrect after OnPlaybutton, sets it.
    /// </summary>
    public static bool controlActive;
    /// <summary>
    /// Shield effect that is hidden when an edge bump uses up the shield; this class never assigns
    /// it.
    /// </summary>
    public static GameObject effect_shield;
    int count;
    /// <summary>
    /// Pending ride-end timer, kept so that a buffalo hit in Update can cancel it and end the ride
    /// at once.
    /// </summary>
    Coroutine buffstopcoroutine;
    /// <summary>
    /// Current link of the SpeedwithTime chain. Each link starts the next one and stores it here,
    /// so stopping the stored link ends the chain.
    /// </summary>
    Coroutine Co_globalspeeder;
    /// <summary>
    /// Running AllowJumpSlide lockout. It is replaced on each jump or slide, so the 0.5 s always
    /// counts from the latest one.
    /// </summary>
    Coroutine co_jumpslide;

    public GameObject buffalo;
    private Animation buffanims;
    /// <summary>
    /// Number of touch begins in the current 0.2 s window. Fordoubletap zeroes it, and a value of 2
    /// marks a double tap.
    /// </summary>
    int clicked;
    /// <summary>
    /// True from mounting until Buffalo_out runs after the ride ends. While it is true, jumps,
    /// slides and edge bumps are ignored, and the buffalo follows lane changes with no lag.
    /// </summary>
    public static bool isRidingbuff;
    /// <summary>
    /// Becomes true only when the buffalo finishes retreating to z -11. Mounting requires it and
    /// clears it, and so does a survived bump.
    /// </summary>
    public static bool isBuffallowed;
    /// <summary>
    /// Pending Buffalo_out call. Bumps and Buffalo_in stop it, so an older retreat cannot run over
    /// a newer one.
    /// </summary>
    public static Coroutine co_buffout;
    public static GameObject buff_copy;

    /// <summary>
    /// Current lane: 1 is left, 2 is middle and 3 is right. Start sets it to 2.
    /// </summary>
    public static int lane = 0;

    /// <summary>
    /// Screen position where the current touch began; swipe distance is measured from here.
    /// </summary>
    protected Vector2 m_StartingTouch;
    /// <summary>
    /// True from a touch begin until a swipe is acted on, the touch is cancelled, the game pauses
    /// or ends, or a ride ends. Distance is measured only while it is true.
    /// </summary>
    public static bool m_IsSwiping;

    public Image loadingFadePanel;
    public GameObject tutorial;
    public static bool inTutorial;
    /// <summary>
    /// Tutorial step that decides the one gesture the tutorial block accepts: 0 left, 1 right, 2
    /// up, 3 down. Start sets it to 6, which matches none of them.
    /// </summary>
    public static int tutTocom;


    /// <summary>
    /// Hands this GameObject to ObstaclePooler and PlayerCollisions before any Start runs. It mutes
    /// the main camera's music source when the stored "music" setting is 0; the default is 1, which
    /// leaves music on.
    /// </summary>
    void Awake()
    {
        ObstaclePooler.sardar = gameObject;
        PlayerCollisions.sardar = gameObject;
        if (PlayerPrefs.GetInt("music", 1) == 0)
        {
            Camera.main.GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().volume = 1;
        }
    }
    // Use this for initialization
    void Start()
    {
        // The loading panel fades out over 2 s and is then disabled, so it no longer covers the
        // screen.
        loadingFadePanel.DOFade(0f, 2f).OnComplete(delegate {
            loadingFadePanel.gameObject.SetActive(false);
        });

        // Exposes the buffalo through a static field for other classes.
        buff_copy = buffalo;
        tutTocom = 6;
        controlActive = false;
        anim = GetComponent<Animation>();
        buffanims = buffalo.GetComponent<Animation>();
        clicked = 0;
        isPaused = false;
        isBuffallowed = false;
        isRidingbuff = false;
        isResetting = false;
        co_jumpslide = null;
        isJumpactive = false;
        isSlideactive = false;
        isBumpdeath = false;
        // Base tuning values. SpeedwithTime moves runspeed, jumpspeed, slidespeed and movetime
        // away from these as the run speeds up.
        crossfadeTime = 1f;
        runspeed = 1f;
        jumpspeed = 1.2f;
        slidespeed = 1.2f;
        movetime = 0.4f;
        // These clip speeds are set once. Jump_hurdle, Run and Slide are set again before each
        // play, because their speed fields change during the run.
        buffanims["From_ride_buff"].speed = 1f;
        anim["From_ride_sardar"].speed = 1f;
        anim["To_ride_sardar"].speed = 1.4f;
        anim["Right_move"].speed = 1.8f;
        anim["Left_move"].speed = 1.8f;
        anim["Jump_hurdle"].speed = jumpspeed;
        anim["Run"].speed = runspeed;
        anim["Slide"].speed = slidespeed;
        anim.Play("Run");
        isGameOver = false;
        lane = 2;
        runnerAudio = GetComponent<AudioSource>();
        // Build index 2 starts play at once with no tutorial: the buffalo retreats after 4 s, the
        // world moves at -18, and the speed chain begins. In other scenes, control waits for
        // OnPlaybutton.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            inTutorial = false;
            co_buffout = StartCoroutine(Buffalo_out(4f));
            EnvPooler.speed = -18;
            controlActive = true;
            Co_globalspeeder = StartCoroutine(SpeedwithTime());
        }
        // The "volume" setting mutes only the runner's own AudioSource; Awake already handled the
        // music.
        if (PlayerPrefs.GetInt("volume", 1) == 0)
        {
            runnerAudio.volume = 0;
        }
        else
        {
            runnerAudio.volume = 1;
        }
    }

    /// <summary>
    /// Tutorial obstacle set. OnPlaybutton shows it only while the stored "Tutorial" flag is still
    /// 1.
    /// </summary>
    public GameObject Tutobstacles;
    // Update is called once per frame
    void Update()
    {
        // StopCoroutine is called on every game-over frame, not once. The stored link stays the
        // same until Resettingpos starts a new one.
        if (isGameOver)
        {
            StopCoroutine(Co_globalspeeder);
        }
        // A buffalo hit ends the ride early: the 7 s ride timer is cancelled and the dismount
        // starts after 0.1 s. The flag is cleared so that each hit is handled once.
        if (BuffaloCollisions.isBuffhit)
        {
            StopCoroutine(buffstopcoroutine);
            StartCoroutine(Stopridingbuffalo(0.1f));
            BuffaloCollisions.isBuffhit = false;
        }
        // Tutorial input reads swipes and taps the same way as the main block below. Each gesture
        // is taken only at its matching tutTocom step, and a taken gesture sets Time.timeScale
        // back to 1 and hides the prompt.
        if (Input.touchCount == 1 && inTutorial == true)
        {
            if (m_IsSwiping)
            {
                Vector2 diff = Input.GetTouch(0).position - m_StartingTouch;
                // Put difference in Screen ratio, but using only width, so the ratio is the same on both
                // axes (otherwise we would have to swipe more vertically...)
                diff = new Vector2(diff.x / Screen.width, diff.y / Screen.width);
                if (diff.magnitude > 0.05f) //we set the swip distance to trigger movement to 5% of the screen width
                {
                    if (Mathf.Abs(diff.y) > Mathf.Abs(diff.x) && isRidingbuff == false)
                    {
                        clicked = 0;
                        // The slide step ends the tutorial for good. inTutorial goes false, which
                        // hands input to the main block, and "Tutorial" is stored as 0 so that
                        // OnPlaybutton skips the tutorial next time.
                        if (diff.y < 0 && tutTocom == 3)// down swipe
                        {
                            Time.timeScale = 1f;
                            tutorial.SetActive(false);
                            inTutorial = false;
                            PlayerPrefs.SetInt("Tutorial", 0);
                            anim["Slide"].speed = slidespeed;
                            anim.Play("Slide");
                            anim.CrossFadeQueued("Run").speed = runspeed;
                        }
                        else if (diff.y > 0 && tutTocom == 2) //up swipe
                        {
                            Time.timeScale = 1f;
                            tutorial.SetActive(false);
                            anim["Jump_hurdle"].speed = jumpspeed;
                            AudioManager.Instance.playAudio(AudioManager.Instance.JumpSound);
                            anim.Play("Jump_hurdle");
                            anim.CrossFadeQueued("Run").speed = runspeed;
                        }
                    }

                    else if (!anim.IsPlaying("To_ride_sardar") && !buffanims.IsPlaying("From_ride_buff") 
                        && !buffanims.IsPlaying("From_ride_sardar"))
                    {
                        if (diff.x < -0.03)// left swipe
                        {
                            // Unlike the main block, the tutorial lane steps check no lane bounds
                            // and tween to fixed x targets: -3.5 for left and 0 for right.
                            if (tutTocom == 0)
                            {
                                lane--;
                                Time.timeScale = 1f;
                                tutorial.SetActive(false);
                                transform.DOMoveX(-3.5f, movetime);
                                buffalo.transform.DOMoveX(-3.5f, movetime + 0.5f);
                                anim.Play("Left_move");
                                anim["Run"].speed = runspeed;
                                anim.CrossFade("Run", crossfadeTime);
                            }
                        }
                        else if (diff.x > 0.03 && tutTocom == 1) //right swipe
                        {
                            lane++;
                            Time.timeScale = 1f;
                            tutorial.SetActive(false);
                            transform.DOMoveX(0f, movetime);
                            buffalo.transform.DOMoveX(0f, movetime + 0.5f);
                            anim.Play("Right_move");
                            anim["Run"].speed = runspeed;
                            anim.CrossFade("Run", crossfadeTime);
                        }
                    }

                    m_IsSwiping = false; //cancel swipping combo
                }
                else if (diff.magnitude < 0.03f && isBuffallowed && clicked == 2 && isRidingbuff == false
                && !anim.IsPlaying("Fly_Idle") && !anim.IsPlaying("To_fly") && !anim.IsPlaying("From_fly")
                && !anim.IsPlaying("Jump_hurdle") && !anim.IsPlaying("Slide") && PlayerPrefs.GetInt("totalBuffalo", 10) > 0)//tap detected
                {
                    // This mount leaves the stored "totalBuffalo" count unchanged, whereas the
                    // main block spends one.
                    isRidingbuff = true;
                    isBuffallowed = false;
                    buffalo.transform.DOMoveZ(0, 1f);
                    gameObject.transform.DOMoveY(0.8f, 1f);
                    anim.Play("To_ride_sardar");
                    buffanims.Play("To_ride_buff");
                    anim.PlayQueued("Sardar_onbuff");
                    buffanims.PlayQueued("Buff_with_s");
                    buffstopcoroutine = StartCoroutine(Stopridingbuffalo(7f));
                }
            }
            // The swipe check above runs before this, so on a begin frame it still measures from
            // the previous start. A second begin within 0.2 s brings clicked to 2, and the tap
            // branch fires on a later frame while the finger stays within 3% of the screen width.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_StartingTouch = Input.GetTouch(0).position;
                m_IsSwiping = true;
                clicked++;
                StartCoroutine(Fordoubletap());
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                m_IsSwiping = false;
            }
        }
        // Main input runs only with exactly one touch, during play, unpaused, with control on and
        // outside the tutorial.
        if (Input.touchCount == 1 && isGameOver == false && !isPaused && controlActive == true && inTutorial == false)
        {
            if (m_IsSwiping)
            {
                Vector2 diff = Input.GetTouch(0).position - m_StartingTouch;
                // Put difference in Screen ratio, but using only width, so the ratio is the same on both
                // axes (otherwise we would have to swipe more vertically...)
                diff = new Vector2(diff.x / Screen.width, diff.y / Screen.width);
                // A drag between 3% and 5% of the screen width is neither a swipe nor a tap, so
                // nothing fires for it.
                if (diff.magnitude > 0.05f) //we set the swip distance to trigger movement to 5% of the screen width
                {
                    // A vertical swipe is taken only when its vertical part is larger than its
                    // horizontal part. Jumps and slides are refused while any fly clip plays or
                    // while riding.
                    if (Mathf.Abs(diff.y) > Mathf.Abs(diff.x) && !anim.IsPlaying("Fly_Idle") &&
                        !anim.IsPlaying("To_fly") && !anim.IsPlaying("From_fly") && isRidingbuff == false)
                    {
                        clicked = 0;
                        if (diff.y < 0 && !isSlideactive)// down swipe
                        {
                            // For example, an up swipe 0.2 s after a slide is still taken, because
                            // only isSlideactive is set; a second down swipe within 0.5 s is
                            // dropped.
                            isSlideactive = true;
                            isJumpactive = false;
                            if (co_jumpslide != null)
                            {
                                StopCoroutine(co_jumpslide);
                            }
                            co_jumpslide = StartCoroutine(AllowJumpSlide());
                            // Each accepted slide adds one to the stored "mis_slide" counter, and
                            // each jump adds one to "mis_jump".
                            count = PlayerPrefs.GetInt("mis_slide", 0);
                            count++;
                            anim["Slide"].speed = slidespeed;
                            PlayerPrefs.SetInt("mis_slide", count);
                            // A slide during a slide restarts the clip, and a slide during a jump
                            // blends over it. In either case Run is queued to follow.
                            if (anim.IsPlaying("Slide"))
                            {
                                anim.Stop();
                                anim.Play("Slide");
                            }
                            else if (anim.IsPlaying("Jump_hurdle"))
                            {
                                anim.CrossFade("Slide");
                            }
                            else
                            {
                                anim.Play("Slide");
                            }
                            anim.CrossFadeQueued("Run").speed = runspeed;
                        }
                        else if (diff.y > 0 && !isJumpactive) //up swipe
                        {
                            isJumpactive = true;
                            isSlideactive = false;
                            if (co_jumpslide != null)
                            {
                                StopCoroutine(co_jumpslide);
                            }
                            co_jumpslide = StartCoroutine(AllowJumpSlide());

                            count = PlayerPrefs.GetInt("mis_jump", 0);
                            count++;
                            PlayerPrefs.SetInt("mis_jump", count);
                            anim["Jump_hurdle"].speed = jumpspeed;
                            // A jump over a still-playing jump restarts the clip. The check below
                            // then plays it again, unless a slide is playing, in which case it
                            // blends from the slide.
                            if (anim.IsPlaying("Jump_hurdle"))
                            {
                                anim.Stop();
                                anim.Play("Jump_hurdle");
                            }
                            AudioManager.Instance.playAudio(AudioManager.Instance.JumpSound);
                            if (anim.IsPlaying("Slide"))
                            {
                                anim.CrossFade("Jump_hurdle");
                            }
                            else
                            {
                                anim.Play("Jump_hurdle");
                            }
                            anim.CrossFadeQueued("Run").speed = runspeed;
                        }
                    }

                    else if (!anim.IsPlaying("To_fly") && !anim.IsPlaying("From_fly") && !anim.IsPlaying("To_ride_sardar")
                        && !buffanims.IsPlaying("From_ride_buff") && !buffanims.IsPlaying("From_ride_sardar"))
                    {
                        // Both lane tests pass for lanes 1 to 3, so any horizontal swipe reaches
                        // its lane logic. A left swipe in lane 1, or a right swipe in lane 3, is a
                        // bump against the edge.
                        if (diff.x < -0.03 && lane >= 1)// left swipe
                        {
                            clicked = 0;
                            // Edge bumps are ignored while flying or riding. With a shield active,
                            // the bump only shakes the camera and uses up the shield, and the
                            // mission record notes a shielded hit.
                            if (lane == 1 && !anim.IsPlaying("Fly_Idle") && isRidingbuff == false)
                            {
                                if (PlayerCollisions.isshieldactive)
                                {
                                    CameraShaker.Instance.Shake(CameraShakePresets.Explosion);
                                    PlayerCollisions.isshieldactive = false;
                                    effect_shield.SetActive(false);
                                    missions.MisInstancse.hitWithShield = true;
                                }
                                else
                                {

                                    // Bumps are counted in PlayerCollisions.num_bumps, which
                                    // Dangertime zeroes 4 s after a survived bump. For example, a
                                    // bump at 0 s and another at 3 s make 2 and end the run, but a
                                    // second bump at 5 s counts as the first again.
                                    PlayerCollisions.num_bumps += 1;
                                    if (PlayerCollisions.num_bumps >= 2)
                                    {
                                        isBumpdeath = true;
                                        isGameOver = true;
                                        m_IsSwiping = false;
                                        // Every tween and retreat coroutine on the buffalo is
                                        // stopped first, so that no pending move works against the
                                        // death charge.
                                        PlayerCollisions.buff_stop.transform.DOKill();
                                        if (PlayerCollisions.co_movbuffout != null)
                                        {
                                            StopCoroutine(PlayerCollisions.co_movbuffout);
                                        }
                                        buffalo.transform.DOKill();
                                        if (co_buffout != null)
                                        {
                                            StopCoroutine(co_buffout);
                                        }
                                        anim.Play("Bump_left");
                                        // The buffalo charges in 0.4 s to z -6 beside the left
                                        // lane and plays its horn hit. The player is then thrown
                                        // to (0, 6, -9), spun 180 degrees about y, and dropped to
                                        // the ground over 4 s after a 2 s delay, with a camera
                                        // shake.
                                        buffalo.transform.DOMove(new Vector3(-3.5f, 0, -6), 0.4f).OnComplete(delegate
                                        {
                                            buffanims.Play("Horn_hit");
                                            gameObject.transform.DOMove(new Vector3(0, 6f, -9), 0.2f).SetDelay(0.2f);
                                            transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f)
                                            .SetRelative().OnComplete(delegate { CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                                    anim.Play("Vehicle_hit");
                                                    gameObject.transform.DOMoveY(0, 4f).SetDelay(2f);
                                            });
                                        });
                                        // A world speed of 0 halts the environment for the death
                                        // sequence.
                                        EnvPooler.speed = 0;
                                        StartCoroutine(DeathDoubleBump());
                                    }
                                    else
                                    {
                                        // On a first bump, the buffalo's pending moves are
                                        // cancelled and Buffalo_in pulls it close behind the
                                        // player, then sends it back after 4 s. isBuffallowed
                                        // stays false until it has retreated.
                                        StartCoroutine(Dangertime());
                                        buffalo.transform.DOKill();
                                        PlayerCollisions.buff_stop.transform.DOKill();
                                        if (PlayerCollisions.co_movbuffout != null)
                                        {
                                            StopCoroutine(PlayerCollisions.co_movbuffout);
                                        }
                                        if (co_buffout != null)
                                        {
                                            StopCoroutine(co_buffout);
                                        }
                                        isBuffallowed = false;
                                        anim.Play("Bump_left");
                                        StartCoroutine(Buffalo_in());
                                        anim["Run"].speed = runspeed;
                                        anim.CrossFade("Run", crossfadeTime);
                                    }
                                }

                            }
                            else if (lane > 1)
                            {
                                // A left move goes from lane 3 to lane 2 at x 0, or from lane 2 to
                                // lane 1 at x -3.5. When not riding, the buffalo's tween takes 0.5
                                // s longer, so it trails the player; when riding, it moves in step
                                // with him.
                                lane--;
                                if (lane == 2)
                                {
                                    transform.DOMoveX(0f, movetime);
                                    if (isRidingbuff == true)
                                    {
                                        buffalo.transform.DOMoveX(0f, movetime);
                                    }
                                    else
                                    {
                                        buffalo.transform.DOMoveX(0f, movetime + 0.5f);
                                    }
                                }
                                else if (lane == 1)
                                {
                                    transform.DOMoveX(-3.5f, movetime);
                                    if (isRidingbuff == true)
                                    {
                                        buffalo.transform.DOMoveX(-3.5f, movetime);
                                    }
                                    else
                                    {
                                        buffalo.transform.DOMoveX(-3.5f, movetime + 0.5f);
                                    }
                                }
                                // The lane-change clip plays only during a plain run, so a jump or
                                // slide is not cut short. Run is then blended back unless the
                                // player is flying or riding.
                                if (!anim.IsPlaying("Fly_Idle") && !isRidingbuff && !anim.IsPlaying("Jump_hurdle") && !anim.IsPlaying("Slide"))
                                {
                                    anim.Play("Left_move");
                                }
                                anim["Run"].speed = runspeed;
                                if (!anim.IsPlaying("Fly_Idle") && !isRidingbuff)
                                {
                                    anim.CrossFade("Run", crossfadeTime);
                                }
                            }
                        }
                        else if (diff.x > 0.03 && lane <= 3) //right swipe
                        {
                            clicked = 0;
                            // This mirrors the left edge: a right swipe in lane 3 is a bump, using
                            // Bump_right and a charge to x 3.5.
                            if (lane == 3 && !anim.IsPlaying("Fly_Idle") && isRidingbuff == false)
                            {
                                if (PlayerCollisions.isshieldactive)
                                {
                                    CameraShaker.Instance.Shake(CameraShakePresets.Explosion);
                                    PlayerCollisions.isshieldactive = false;
                                    effect_shield.SetActive(false);
                                    missions.MisInstancse.hitWithShield = true;
                                }
                                else
                                {

                                    PlayerCollisions.num_bumps += 1;
                                    if (PlayerCollisions.num_bumps >= 2)
                                    {
                                        isBumpdeath = true;
                                        isGameOver = true;
                                        m_IsSwiping = false;
                                        buffalo.transform.DOKill();
                                        PlayerCollisions.buff_stop.transform.DOKill();
                                        if (PlayerCollisions.co_movbuffout != null)
                                        {
                                            StopCoroutine(PlayerCollisions.co_movbuffout);
                                        }
                                        if (co_buffout != null)
                                        {
                                            StopCoroutine(co_buffout);
                                        }
                                        anim.Play("Bump_right");
                                        buffalo.transform.DOMove(new Vector3(3.5f, 0, -6), 0.4f).OnComplete(delegate
                                        {
                                            buffanims.Play("Horn_hit");
                                            gameObject.transform.DOMove(new Vector3(0, 6f, -9), 0.2f).SetDelay(0.2f);
                                            transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f)
                                            .SetRelative().OnComplete(delegate {
                                                CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                                anim.Play("Vehicle_hit");
                                                gameObject.transform.DOMoveY(0, 4f).SetDelay(2f);
                                            });
                                        });
                                        EnvPooler.speed = 0;
                                        StartCoroutine(DeathDoubleBump());
                                    }
                                    else
                                    {
                                        StartCoroutine(Dangertime());
                                        buffalo.transform.DOKill();
                                        PlayerCollisions.buff_stop.transform.DOKill();
                                        if (PlayerCollisions.co_movbuffout != null)
                                        {
                                            StopCoroutine(PlayerCollisions.co_movbuffout);
                                        }
                                        if (co_buffout != null)
                                        {
                                            StopCoroutine(co_buffout);
                                        }
                                        isBuffallowed = false;
                                        anim.Play("Bump_right");
                                        StartCoroutine(Buffalo_in());
                                        anim["Run"].speed = runspeed;
                                        anim.CrossFade("Run", crossfadeTime);
                                    }
                                }

                            }
                            else if (lane < 3)
                            {
                                // This mirrors the left move: lane 1 to lane 2 at x 0, or lane 2
                                // to lane 3 at x 3.5.
                                lane++;
                                if (lane == 2)
                                {
                                    transform.DOMoveX(0f, movetime);
                                    if (isRidingbuff == true)
                                    {
                                        buffalo.transform.DOMoveX(0f, movetime);
                                    }
                                    else
                                    {
                                        buffalo.transform.DOMoveX(0f, movetime + 0.5f);
                                    }
                                }
                                else if (lane == 3)
                                {
                                    transform.DOMoveX(3.5f, movetime);
                                    if (isRidingbuff == true)
                                    {
                                        buffalo.transform.DOMoveX(3.5f, movetime);
                                    }
                                    else
                                    {
                                        buffalo.transform.DOMoveX(3.5f, movetime + 0.5f);
                                    }
                                }
                                if (!anim.IsPlaying("Fly_Idle") && !isRidingbuff && !anim.IsPlaying("Jump_hurdle") && !anim.IsPlaying("Slide"))
                                {
                                    anim.Play("Right_move");
                                }
                                anim["Run"].speed = runspeed;
                                if (!anim.IsPlaying("Fly_Idle") && !isRidingbuff)
                                {
                                    anim.CrossFade("Run", crossfadeTime);
                                }
                            }
                        }
                    }

                    m_IsSwiping = false; //cancel swipping combo
                }
                //tap combo controls
                else if (diff.magnitude < 0.03f && isBuffallowed && clicked == 2 && isRidingbuff == false
                && !anim.IsPlaying("Fly_Idle") && !anim.IsPlaying("To_fly") && !anim.IsPlaying("From_fly")
                && !anim.IsPlaying("Jump_hurdle") && !anim.IsPlaying("Slide") && PlayerPrefs.GetInt("totalBuffalo", 10) > 0)//tap detected
                {
                    // Mounting spends one from the stored "totalBuffalo" count (default 10) and is
                    // refused at 0. The buffalo moves to z 0 and the player rises to y 0.8 over 1
                    // s, and the ride ends after 7 s unless a buffalo hit ends it sooner.
                    isRidingbuff = true;
                    isBuffallowed = false;
                    count = PlayerPrefs.GetInt("totalBuffalo", 10);
                    count--;
                    PlayerPrefs.SetInt("totalBuffalo", count);
                    buffalo.transform.DOMoveZ(0, 1f);
                    gameObject.transform.DOMoveY(0.8f, 1f);
                    anim.Play("To_ride_sardar");
                    buffanims.Play("To_ride_buff");
                    anim.PlayQueued("Sardar_onbuff");
                    buffanims.PlayQueued("Buff_with_s");
                    buffstopcoroutine = StartCoroutine(Stopridingbuffalo(7f));
                }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_StartingTouch = Input.GetTouch(0).position;
                m_IsSwiping = true;
                clicked++;
                StartCoroutine(Fordoubletap());
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                m_IsSwiping = false;
            }
        }
    }

    /// <summary>
    /// Starts a run from the menu. The tutorial obstacles show only while "Tutorial" is still 1,
    /// the world speed restarts at -18, the buffalo retreats after 2 s, and the camera rig swings
    /// into place over 2 s. Input opens 1 s later through Timescalecorrect.
    /// </summary>
    public void OnPlaybutton()
    {
        if (PlayerPrefs.GetInt("Tutorial", 1) == 1)
        {
            inTutorial = true;
            Tutobstacles.SetActive(true);
        }
        else
        {
            inTutorial = false;
            Tutobstacles.SetActive(false);
        }
        TrackManager.instance.shouldMove = true;
        StartCoroutine(Timescalecorrect());
        Camera.main.transform.parent.DOKill();
        anim["Jump_flip"].speed = 1f;
        buffanims["Buff_run"].speed = 1f;
        EnvPooler.speed = -18;
        // Starts the speed-up chain from the base speed of -18 set just above, in place of the one
        // that Start began, so the steps stay 30 s apart.
        StopCoroutine(Co_globalspeeder);
        Co_globalspeeder = StartCoroutine(SpeedwithTime());
        co_buffout = StartCoroutine(Buffalo_out(2f));
        Camera.main.transform.parent.DOMove(new Vector3(0f, 7f, -11f), 2f);
        Camera.main.transform.parent.DORotate(new Vector3(0f, 360f, 0f), 2f);
    }
    /// <summary>
    /// Waits 1 s of game time, then restores normal time and opens the main input block.
    /// </summary>
    IEnumerator Timescalecorrect()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1f;
        controlActive = true;
    }
    /// <summary>
    /// Blocks input and drops any swipe or double tap in progress, so that neither fires on resume.
    /// </summary>
    public void Pauseactive()
    {
        isPaused = true;
        m_IsSwiping = false;
        clicked = 0;
    }
    /// <summary>
    /// Unpausing goes through Delayedunpause, which waits 0.2 s of real time (this runs even when
    /// Time.timeScale is 0) and clears clicked again.
    /// </summary>
    public void ResetClicked()
    {
        StartCoroutine(Delayedunpause());
    }
    /// <summary>
    /// Ends the 4 s window in which a second side bump is fatal by zeroing the bump count.
    /// </summary>
    IEnumerator Dangertime()
    {
        yield return new WaitForSeconds(4f);
        PlayerCollisions.num_bumps = 0;
    }
    IEnumerator DeathDoubleBump()
    {
        yield return new WaitForSeconds(3f);
    }
    IEnumerator Delayedunpause()
    {
        yield return new WaitForSecondsRealtime(0.2f);
        isPaused = false;
        clicked = 0;
    }
    /// <summary>
    /// Puts the player back for a continued run. The 0.0001 s tweens snap the player to z 0 and y 0
    /// with no rotation, and the bump count and death flag are cleared. The buffalo retreats to z
    /// -11 over 2 s before a ride is allowed again, and lane resets to 2 only after a bump death.
    /// </summary>
    public void Resettingpos()
    {
        if (isBumpdeath)
        {
            lane = 2;
        }
        PlayerCollisions.num_bumps = 0;
        isBuffallowed = false;
        isBumpdeath = false;
        gameObject.transform.DOMoveZ(0, 0.0001f);
        gameObject.transform.DOMoveY(0, 0.0001f);
        transform.DORotate(Vector3.zero, 0.0001f);
        buffalo.transform.DOMoveZ(-11, 2f).OnComplete(delegate { isBuffallowed = true; });
        buffanims.Play("Buff_run");
        // The run goes on from the base speed, and the speed chain that Update stopped at game
        // over restarts.
        isGameOver = false;
        EnvPooler.speed = -18;
        Co_globalspeeder = StartCoroutine(SpeedwithTime());
    }
    /// <summary>
    /// After the delay, ends any ride and sends the buffalo back to its trailing spot at z -11 over
    /// 3 s. Only on arrival does isBuffallowed permit a new ride, so a double tap during the
    /// retreat does nothing.
    /// </summary>
    IEnumerator Buffalo_out(float buffdelay)
    {
        yield return new WaitForSeconds(buffdelay);
        isRidingbuff = false;
        buffalo.transform.DOMoveZ(-11, 3f).OnComplete(delegate { isBuffallowed = true; });
    }

    /// <summary>
    /// Half a second after a survived bump, pulls the buffalo to z -8, closer behind the player,
    /// and replaces any pending retreat with one due 4 s later.
    /// </summary>
    IEnumerator Buffalo_in()
    {
        yield return new WaitForSeconds(0.5f);
        // A second bump within the wait has ended the run: its death sequence moves the buffalo.
        if (isGameOver) yield break;
        buffalo.transform.DOMoveZ(-8, 1f);
        if (co_buffout != null)
        {
            StopCoroutine(co_buffout);
        }
        co_buffout = StartCoroutine(Buffalo_out(4f));
    }
    /// <summary>
    /// Each touch begin starts its own copy, and each copy zeroes clicked 0.2 s of real time after
    /// its own begin. For example, begins at 0.00 and 0.15 keep clicked at 2 until 0.20, when the
    /// first copy clears it.
    /// </summary>
    IEnumerator Fordoubletap()
    {
        yield return new WaitForSecondsRealtime(0.2f);
        clicked = 0;
    }

    /// <summary>
    /// Ends a ride after timer seconds. Before the dismount, it hides hazard-tagged obstacles in
    /// the current and next environment pieces that lie at most 20 units ahead of the player,
    /// including every one behind him.
    /// </summary>
    IEnumerator Stopridingbuffalo(float timer)
    {
        yield return new WaitForSeconds(timer);
        m_IsSwiping = false;
        int num_child = EnvPooler.currenv.transform.childCount;
        for (int i = 0; i < num_child; i++)
        {
            Transform child = EnvPooler.currenv.transform.GetChild(i);
            if (child.gameObject.tag == "danger" || child.gameObject.tag == "combo_obs" || child.gameObject.tag == "obs_left" || child.gameObject.tag == "obs_right")
            {
                if (child.position.z <= gameObject.transform.position.z + 20f)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        num_child = EnvPooler.nextenv.transform.childCount;
        for (int i = 0; i < num_child; i++)
        {
            Transform child = EnvPooler.nextenv.transform.GetChild(i);
            if (child.gameObject.tag == "danger" || child.gameObject.tag == "combo_obs" || child.gameObject.tag == "obs_left" || child.gameObject.tag == "obs_right")
            {
                if (child.position.z <= gameObject.transform.position.z + 20f)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        // The world stands still while the dismount plays; Hitspeedeffect later brings back the
        // speed saved here.
        float currentspeed = EnvPooler.speed;
        EnvPooler.speed = 0;
        StartCoroutine(Hitspeedeffect(currentspeed));
        buffanims.Play("From_ride_buff");
        anim.Play("From_ride_sardar");
        // The player moves forward to z 4 over 2 s, then drops to y 0 and eases back to z 0 over 4
        // s.
        gameObject.transform.DOMoveZ(4f, 2f).OnComplete(delegate { gameObject.transform.DOMoveY(0, 1f);
            gameObject.transform.DOMoveZ(0, 4f);
        });
        buffanims.PlayQueued("Buff_run");
        anim.PlayQueued("Run").speed = runspeed;
        // isRidingbuff stays true until this Buffalo_out runs 3 s later, so jumps, slides and edge
        // bumps stay blocked through the dismount.
        co_buffout = StartCoroutine(Buffalo_out(3f));
    }
    /// <summary>
    /// Clears both lockouts 0.5 s after the latest jump or slide; AllowJumpSlide is restarted on
    /// each one.
    /// </summary>
    IEnumerator AllowJumpSlide()
    {
        yield return new WaitForSeconds(0.5f);
        if (isSlideactive)
        {
            isSlideactive = false;
        }
        if (isJumpactive)
        {
            isJumpactive = false;
        }
    }
    /// <summary>
    /// After 3 s of standstill, the world restarts at -10 and gains 2 every 0.3 s until it reaches
    /// the saved speed. For example, with -21 saved the speed goes -10, -12, …, -20, -22, ending
    /// one step past the target because it moves in steps of 2. A game over stops it.
    /// </summary>
    IEnumerator Hitspeedeffect(float targetspeed)
    {
        yield return new WaitForSeconds(3f);
        if (isGameOver == false)
        {
            EnvPooler.speed = -10;
            while (EnvPooler.speed > targetspeed)
            {
                if (isGameOver == true)
                {
                    break;
                }
                yield return new WaitForSeconds(0.3f);
                EnvPooler.speed -= 2;
            }
        }
    }
    /// <summary>
    /// Every 30 s of real time, while the game is not over and the speed is above -36, the world
    /// gets 3 units faster, Run plays 0.1 faster, obstacle difficulty rises by 3, and lane tweens
    /// shorten by 0.025 s. From -18 the steps are -21, -24, -27, -30, -33 and -36, after which the
    /// test fails and the chain stops: six steps over 3 minutes.
    /// </summary>
    IEnumerator SpeedwithTime()
    {
        yield return new WaitForSecondsRealtime(30f);
        if (EnvPooler.speed > -36 && isGameOver == false)
        {
            EnvPooler.speed -= 3;
            runspeed += 0.1f;
            ObstaclePooler.difficulty += 3;
            movetime -= 0.025f;
            // Starting from -18, only the step to -30 falls strictly between -33 and -29, so the
            // harder obstacle setting and the faster jump and slide come once.
            if (EnvPooler.speed < -29 && EnvPooler.speed > -33)
            {
                ObstaclePooler.zdifficulty = 50f;
                ObstaclePooler.diff_num = 2;
                jumpspeed += 0.2f;
                slidespeed += 0.2f;
            }
            // Starts the next link and stores it, so that Update, OnPlaybutton and Resettingpos
            // can stop the chain.
            Co_globalspeeder = StartCoroutine(SpeedwithTime());
        }
    }
}
