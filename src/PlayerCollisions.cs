/*
 * Handles every trigger collider the player runs into in a lane-based runner: bricks, power-ups,
 * obstacles, tutorial prompts, track changes and a jump cinematic. OnTriggerEnter picks a branch
 * from the collider's tag. On an obstacle, an active shield absorbs the hit. Otherwise a first
 * glancing bump knocks the player into a neighbouring lane and brings the buffalo closer for a
 * while. A second bump, or any head-on hit, ends the run. Timed effects run as coroutines whose
 * handles are kept, so a repeated pickup restarts the timer. Many fields are static and shared
 * with Playerctrl, EnvPooler and other classes, and Start resets them for each run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EZCameraShake;
using DG.Tweening;

/// <summary>
/// Start reads the static sardar before assigning anything else, so sardar must already be set when
/// this component starts; the AudioSource on this same object becomes the pickup sound.
/// </summary>
public class PlayerCollisions : MonoBehaviour {

    /// <summary>
    /// Moved only along Z while chasing, and along X/Z for the horn hit; its Animation is cached in
    /// buffanims.
    /// </summary>
    public GameObject buffalo;
    /// <summary>
    /// Static alias of buffalo, assigned in Start so other classes can reach the same object.
    /// </summary>
    public static GameObject buff_stop;
    Animation buffanims;
    /// <summary>
    /// Lane checks here use sardar's world X, with lanes at -3.5, 0 and 3.5 matching
    /// Playerctrl.lane values 1, 2 and 3.
    /// </summary>
    public static GameObject sardar;
    Animation anims;
    /// <summary>
    /// Its Image is flashed with DOFade on shield hits and on landing; Start also hands it to
    /// BuffaloCollisions.fadingCanvas.
    /// </summary>
    public GameObject gameplayPanel;
    /// <summary>
    /// Cached from coineffect and hiteffect in Start; hitpart is played only by the fallback danger
    /// death.
    /// </summary>
    ParticleSystem brickpart, hitpart;


    /// <summary>
    /// shield_effect is also given to Playerctrl.effect_shield; the shield, samosa and burger
    /// effects are switched on at pickup and off by their timers.
    /// </summary>
    [Header("Particle Effects")]
    //For particleeffects
    public GameObject hiteffect;
    public GameObject coineffect;
    public GameObject shield_effect;
    public GameObject samosaeffect;
    public GameObject burgereffect;


   
    //for managing the coins and powers from the beginning
    public static int collected;
    //_____________

    //for Missions update
    int count;
    //___________________

    //for Shield
    public static bool isshieldactive;
    //________________

    //For healthpoints(hearts)
    int heart_num;
    //__________________________

    //For Magnet
    public static bool issamosaactive;
    //_____


    //For speedPower
    bool isburgeractive;
    //_______________

    //For Env_change
    int mainenvtriggers, transitionenv;
    //________________

    //For tutorials

    public GameObject mainCanvas, tutCanvas;
    /// <summary>
    /// Filled in by the tutorial triggers while the game is paused and shown on tutCanvas.
    /// </summary>
    public Text currTutmsg;

    //_____________________________________________
   

    //For the environment
    public static int mainadded_num, transadded_num;
    //__________________________


    //For Sounds of environment
    AudioSource pickupsound;
    /// <summary>
    /// Volumes are set in Start from the "volume" pref; most gameplay sounds play through
    /// AudioManager, and deathsound and hitsound are also played directly on death.
    /// </summary>
    [Header("Sound Effects")]
    public AudioSource deathsound;
    public AudioSource flyupsound, flydownsound, powergetsound, hitsound, stumblesound;
    //________________________
	//for managing the shield until its been used
    Coroutine currsamosa;
    /// <summary>
    /// Handle of the running shield timer, kept so a second pickup or a shield hit can stop it.
    /// </summary>
    Coroutine currshield;
    /// <summary>
    /// Handle of the running burger timer, stopped when a new burger restarts the boost.
    /// </summary>
    Coroutine currburger;
    //_________________
    //when danger objects appears give some condition for the player to prepare
    public static bool isDanger;
    //___
    //Bump detection
    public static int num_bumps;
    /// <summary>
    /// Holds the Buffalo_out coroutine started by Buffalo_in; death paths stop it together with
    /// DOKill so no pending retreat moves the buffalo during the death sequence.
    /// </summary>
    public static Coroutine co_movbuffout;
    // Use this for initialization
    public static Collider currObstacle;
    /// <summary>
    /// Resets all static counters and flags, because C# statics keep their values across scene
    /// reloads; also starts the entry tweens, moving the player to Z 0 over 5 s and the buffalo to
    /// Z -5 over 4 s.
    /// </summary>
    void Start () {
        
        sardar.transform.DOMoveZ(0, 5f);
        buffalo.transform.DOMoveZ(-5f, 4f);
        anims=sardar.GetComponent<Animation>();
        buffanims=buffalo.GetComponent<Animation>();
        BuffaloCollisions.fadingCanvas = gameplayPanel;
        Playerctrl.effect_shield=shield_effect;
        buff_stop=buffalo;
        collected =0;
        num_bumps=0;
        isDanger=false;
        mainadded_num=0;
        transadded_num=0;
        brickpart=coineffect.GetComponent<ParticleSystem>();
        hitpart=hiteffect.GetComponent<ParticleSystem>();
        pickupsound=GetComponent<AudioSource>();
        // The fly take-off and landing clips play at 1.5x so they fit the 0.5 s vertical tweens.
        anims["To_fly"].speed=1.5f;
        anims["From_fly"].speed=1.5f;
        isshieldactive=false;
   
        issamosaactive=false;
        isburgeractive=false;
        heart_num=0;
        mainenvtriggers=0;
        transitionenv=0;


        // A stored 0 mutes all seven sources; any other value, including the default 1 when the
        // pref is unset, applies the fixed mix levels below.
        if(PlayerPrefs.GetInt("volume",1)==0)
        {
            pickupsound.volume=0;
            deathsound.volume=0;
            flyupsound.volume=0;
            flydownsound.volume=0;
            powergetsound.volume=0;
            hitsound.volume=0;
            stumblesound.volume=0;
        }
        else
        {
            pickupsound.volume=0.5f;
            deathsound.volume=0.2f;
            flyupsound.volume=0.8f;
            flydownsound.volume=0.8f;
            powergetsound.volume=1f;
            hitsound.volume=1f;
            stumblesound.volume=1f;
        }

	}

    /// <summary>
    /// jump_trig and envchange are tested on every hit; after them, the tutorial branch and the
    /// gameplay branch exclude each other, so pickups and obstacles are ignored while
    /// Playerctrl.inTutorial is true.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "jump_trig")
        {
            // Deactivating the trigger makes the cinematic fire only once per trigger object.
            col.gameObject.SetActive(false);
            anims.Play("Jump_flip");
            // Jump_flip plays now and Run is queued after it; Cinematic then slows both animations
            // on a realtime clock.
            StartCoroutine(Cinematic());
            anims.PlayQueued("Run");
        }
        if (col.gameObject.tag == "envchange")
        {
            TrackManager.instance.ChangeTrack();    
        }
        // Each tutorial trigger pauses scaled time and stores the expected swipe in tutTocom (0
        // left, 1 right, 2 jump, 3 slide); nothing in this class sets timeScale back.
        if(Playerctrl.inTutorial==true)
        {
            if(col.gameObject.tag=="lefttut")
            {
                Time.timeScale = 0;
                Playerctrl.tutTocom = 0;
                currTutmsg.text = "Swipe left to move left";
                tutCanvas.SetActive(true);
            }
            else if(col.gameObject.tag=="righttut")
            {
                Time.timeScale = 0;
                Playerctrl.tutTocom = 1;
                currTutmsg.text = "Swipe right to move right";
                tutCanvas.SetActive(true);
            }
            else if(col.gameObject.tag=="jumptut")
            {
                Time.timeScale = 0;
                Playerctrl.tutTocom = 2;
                currTutmsg.text = "Swipe up to Jump over obstacles";
                tutCanvas.SetActive(true);
            }
            else if (col.gameObject.tag == "slidetut")
            {
                Time.timeScale = 0;
                Playerctrl.tutTocom = 3;
                 currTutmsg.text = "Swipe down to slide under obstacles";
                tutCanvas.SetActive(true);
            }
        }
        else
        {

            // collected counts bricks for this run, while mis_Coin is a lasting mission counter
            // that is read, incremented and written back on every brick.
            if (col.gameObject.tag == "bricks" && !Playerctrl.isGameOver)
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.brickSound, 1f);
                collected += 1;
                count = PlayerPrefs.GetInt("mis_Coin", 0);
                count++;
                PlayerPrefs.SetInt("mis_Coin", count);

                col.gameObject.SetActive(false);

            }
            else if (col.gameObject.tag == "obs_left" && !Playerctrl.isRidingbuff && !Playerctrl.isGameOver)
            {
                
                // The shield absorbs the hit whatever the player's lane or position.
                if (isshieldactive)
                {
                    StartCoroutine(HitwithShield(col));

                }
                else
                {
                    // A glancing hit: the player is in the middle lane but already right of
                    // centre, so they are knocked into the right lane instead of dying; any other
                    // position is a head-on death.
                    if (sardar.transform.position.x > 0 && Playerctrl.lane == 2)
                    {
                        Playerctrl.isBuffallowed = false;
                        // num_bumps counts bumps inside the 4 s DangerSpan window; for example, a
                        // bump at t=0 sets 1 and survives, a second bump at t=2 makes 2 and is
                        // fatal, but a bump after t=4 finds the count reset to 0.
                        num_bumps++;
                        if (num_bumps == 1)
                        {
                            isDanger = true;
                            StartCoroutine(DangerSpan());
                            StartCoroutine(Buffalo_in());
                            // Knocks the player to X 3.5; lane is raised at once, so it matches
                            // the tween's target before the move finishes.
                            sardar.transform.DOMoveX(3.5f, 0.5f);
                            Playerctrl.lane += 1;
                            // Temporary +2 boost that Afterbumpingspeeder removes after 3 s; for
                            // example, speed 10 becomes 12 and then 10 again.
                            EnvPooler.speed += 2;
                            StartCoroutine(Afterbumpingspeeder());
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            anims.Play("Bump_left");
                            // Blends back to the running cycle over 1.2 s after the bump clip.
                            anims.CrossFade("Run", 1.2f);
                        }

                        else
                        {

                            // Second bump: swiping stops, and every buffalo tween and both retreat
                            // coroutines are cancelled, so the buffalo can be placed for the horn
                            // hit.
                            Playerctrl.m_IsSwiping = false;
                            buffalo.transform.DOKill();
                            if (co_movbuffout != null)
                                StopCoroutine(co_movbuffout);
                            Playerctrl.buff_copy.transform.DOKill();
                            if (Playerctrl.co_buffout != null)
                                StopCoroutine(Playerctrl.co_buffout);
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);

                            currObstacle = col;

                            anims.Play("Bump_left");
                            // Chained sequence: the player slides to X 3.5 in 0.5 s, then the
                            // buffalo moves to (3.5, 0, -6) in 0.2 s and plays Horn_hit. The
                            // player is then thrown to (0, 6, -9) and turned 180° about Y. When
                            // the turn ends, the camera shakes, Vehicle_hit plays, and after 2 s
                            // the player drops to Y 0 over 4 s.
                            sardar.transform.DOMoveX(3.5f, 0.5f).OnComplete(() =>
                                {
                                    buffalo.transform.DOMove(new Vector3(3.5f, 0, -6f), 0.2f).OnComplete(() =>

                                    {
                                        buffanims.Play("Horn_hit");
                                        sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);
                                        sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                        {
                                            CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                            anims.Play("Vehicle_hit");
                                            sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                        });

                                    });
                                });
                            Playerctrl.lane += 1;
                            // The world halts at once here, unlike the head-on death, which first
                            // slows to 2.5.
                            EnvPooler.speed = 0;
                            Playerctrl.isGameOver = true;


                            // Lets readers of Playerctrl.isBumpdeath tell this death apart from a
                            // head-on hit.
                            Playerctrl.isBumpdeath = true;
                            StartCoroutine(Stopondoublebump());
                        }





                    }
                    else
                    {
                        // Head-on death: the world slows to 2.5 and Stoppage zeroes it 1 s later
                        // in scaled time; Hit_die plays, the death sound follows after 0.8 s, and
                        // the obstacle is kept in currObstacle.
                        Playerctrl.m_IsSwiping = false;
                        buffalo.transform.DOKill();
                        if (co_movbuffout != null)
                            StopCoroutine(co_movbuffout);
                        Playerctrl.buff_copy.transform.DOKill();
                        if (Playerctrl.co_buffout != null)
                            StopCoroutine(Playerctrl.co_buffout);
                        Playerctrl.isGameOver = true;
                        AudioManager.Instance.playAudio(AudioManager.Instance.hitsound, 1f);
                        EnvPooler.speed = 2.5f;
                        anims.Stop();
                        anims.Play("Hit_die");
                        deathsound.PlayDelayed(0.8f);

                        currObstacle = col;
						StartCoroutine(Stoppage());
                    }


                }
            }

            else if (col.gameObject.tag == "obs_right" && !Playerctrl.isRidingbuff && !Playerctrl.isGameOver)
            {
                if (isshieldactive)
                {
                    StartCoroutine(HitwithShield(col));

                }
                else
                {
                    // Mirror of obs_left: a player left of centre in the middle lane is knocked to
                    // X -3.5 (lane 1) instead of dying.
                    if (sardar.transform.position.x < 0 && Playerctrl.lane == 2)
                    {
                        Playerctrl.isBuffallowed = false;
                        num_bumps++;

                        if (num_bumps == 1)
                        {
                            isDanger = true;
                            StartCoroutine(DangerSpan());
                            StartCoroutine(Buffalo_in());

                            sardar.transform.DOMoveX(-3.5f, 0.5f);

                            Playerctrl.lane -= 1;
                            EnvPooler.speed += 2;
                            StartCoroutine(Afterbumpingspeeder());
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            anims.Play("Bump_right");
                            anims.CrossFade("Run", 1.2f);
                        }

                        else
                        {
                            Playerctrl.m_IsSwiping = false;
                            buffalo.transform.DOKill();
                            Playerctrl.buff_copy.transform.DOKill();
                            if (Playerctrl.co_buffout != null)
                                StopCoroutine(Playerctrl.co_buffout);
                            if (co_movbuffout != null)
                                StopCoroutine(co_movbuffout);
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            currObstacle = col;

                            anims.Play("Bump_right");
                            sardar.transform.DOMoveX(-3.5f, 0.5f).OnComplete(() =>
                                {
                                    // Same horn-hit chain as the left case, placed on the left
                                    // lane.
                                    buffalo.transform.DOMove(new Vector3(-3.5f, 0, -6f), 0.2f).OnComplete(() =>

                                    {
                                        buffanims.Play("Horn_hit");
                                        sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);
                                        sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                        {
                                            CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                            anims.Play("Vehicle_hit");
                                            sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                        });

                                    });
                                });

                            Playerctrl.lane -= 1;
                            EnvPooler.speed = 0;
                            Playerctrl.isGameOver = true;

                            Playerctrl.isBumpdeath = true;
                            StartCoroutine(Stopondoublebump());
                        }




                    }
                    else
                    {
                        Playerctrl.m_IsSwiping = false;
                        buffalo.transform.DOKill();
                        if (co_movbuffout != null)
                            StopCoroutine(co_movbuffout);
                        Playerctrl.buff_copy.transform.DOKill();
                        if (Playerctrl.co_buffout != null)
                            StopCoroutine(Playerctrl.co_buffout);
                        Playerctrl.isGameOver = true;
                        AudioManager.Instance.playAudio(AudioManager.Instance.hitsound, 1f);
                        EnvPooler.speed = 2.5f;
                        anims.Stop();
                        anims.Play("Hit_die");
                        deathsound.PlayDelayed(0.8f);
                        currObstacle = col;
                        StartCoroutine(Stoppage());
                    }

                }
            }

            else if (col.gameObject.tag == "combo_obs" && !Playerctrl.isRidingbuff && !Playerctrl.isGameOver)
            {

                // combo_obs has no glancing case: the shield takes the hit, otherwise the run
                // ends.
                if (!isshieldactive)
                {
                    Playerctrl.m_IsSwiping = false;
                    buffalo.transform.DOKill();
                    if (co_movbuffout != null)
                        StopCoroutine(co_movbuffout);
                    Playerctrl.buff_copy.transform.DOKill();
                    if (Playerctrl.co_buffout != null)
                        StopCoroutine(Playerctrl.co_buffout);
                    Playerctrl.isGameOver = true;
                    AudioManager.Instance.playAudio(AudioManager.Instance.hitsound, 1f);
                    EnvPooler.speed = 2.5f;
                    anims.Stop();
                    anims.Play("Hit_die");
                    deathsound.PlayDelayed(0.8f);
                    currObstacle = col;
                    StartCoroutine(Stoppage());
                }
                else
                {
                    StartCoroutine(HitwithShield(col));
                }



            }
            else if (col.gameObject.tag == "danger" && !Playerctrl.isRidingbuff && !Playerctrl.isGameOver)
            {
                // The obstacle's X must be exactly 0 or 3.5 for a match. First case: a centred
                // obstacle hit from left of centre in lane 2, or an obstacle at 3.5 hit from lane
                // 3 while left of 3.5. The player is pushed one lane left; for example, lane 3 at
                // X 2.8 moves to X 0 and lane 2.
                if ((col.gameObject.transform.localPosition.x == 0 && sardar.transform.position.x < 0 && Playerctrl.lane == 2) || (sardar.transform.position.x < 3.5f && (col.gameObject.transform.localPosition.x == 3.5f && Playerctrl.lane == 3)))
                {
                    if (isshieldactive)
                    {
                        StartCoroutine(HitwithShield(col));

                    }
                    else
                    {
                        Playerctrl.isBuffallowed = false;
                        num_bumps++;

                        if (num_bumps == 1)
                        {
                            isDanger = true;
                            StartCoroutine(DangerSpan());
                            StartCoroutine(Buffalo_in());
                            // The destination follows the player's side: left of centre goes to
                            // -3.5, right of centre goes to the middle lane.
                            if (sardar.transform.position.x < 0)
                            {
                                sardar.transform.DOMoveX(-3.5f, 0.5f);
                            }
                            else if (sardar.transform.position.x > 0)
                            {
                                sardar.transform.DOMoveX(0, 0.5f);
                            }

                            Playerctrl.lane -= 1;
                            EnvPooler.speed += 2;
                            StartCoroutine(Afterbumpingspeeder());
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            anims.Play("Bump_right");
                            anims.CrossFade("Run", 1.2f);
                        }

                        else
                        {

                            // Fatal second bump against a danger object: the horn-hit chain plays
                            // in the lane the player is pushed into.
                            Playerctrl.m_IsSwiping = false;
                            buffalo.transform.DOKill();
                            Playerctrl.buff_copy.transform.DOKill();
                            if (Playerctrl.co_buffout != null)
                                StopCoroutine(Playerctrl.co_buffout);
                            if (co_movbuffout != null)
                                StopCoroutine(co_movbuffout);
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            currObstacle = col;
                            anims.Play("Bump_right");
                            if (sardar.transform.position.x < 0)
                            {
                                sardar.transform.DOMoveX(-3.5f, 0.5f).OnComplete(() =>

                                {
                                    buffalo.transform.DOMove(new Vector3(-3.5f, 0, -6f), 0.2f).OnComplete(() =>
                                        {
                                            buffanims.Play("Horn_hit");
                                            sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);

                                            sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                            {
                                                CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                                anims.Play("Vehicle_hit");
                                                sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                            });
                                        });
                                });
                            }
                            else if (sardar.transform.position.x > 0)
                            {
                                sardar.transform.DOMoveX(0, 0.5f).OnComplete(() =>
                                    {
                                        buffalo.transform.DOMove(new Vector3(0, 0, -6f), 0.2f).OnComplete(() =>

                                        {
                                            buffanims.Play("Horn_hit");
                                            sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);

                                            sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                            {
                                                CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                                anims.Play("Vehicle_hit");
                                                sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                            });

                                        });
                                    });
                            }

                            Playerctrl.lane -= 1;
                            EnvPooler.speed = 0;
                            Playerctrl.isGameOver = true;

                            Playerctrl.isBumpdeath = true;
                            StartCoroutine(Stopondoublebump());
                        }
                    }
                }
                else if ((col.gameObject.transform.localPosition.x == 0 && sardar.transform.position.x > 0 && Playerctrl.lane == 2) || (sardar.transform.position.x > -3.5f && (col.gameObject.transform.position.x == -3.5f && Playerctrl.lane == 1)))
                {

                    if (isshieldactive)
                    {
                        StartCoroutine(HitwithShield(col));

                    }
                    else
                    {
                        Playerctrl.isBuffallowed = false;
                        num_bumps++;

                        if (num_bumps == 1)
                        {
                            isDanger = true;
                            StartCoroutine(DangerSpan());
                            StartCoroutine(Buffalo_in());
                            if (sardar.transform.position.x < 0)
                            {
                                sardar.transform.DOMoveX(0, 0.5f);
                            }
                            else if (sardar.transform.position.x > 0)
                            {
                                sardar.transform.DOMoveX(3.5f, 0.5f);

                            }

                            Playerctrl.lane += 1;
                            EnvPooler.speed += 2;
                            StartCoroutine(Afterbumpingspeeder());
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            anims.Play("Bump_left");
                            anims.CrossFade("Run", 1.2f);
                        }

                        else
                        {

                            Playerctrl.m_IsSwiping = false;
                            buffalo.transform.DOKill();
                            Playerctrl.buff_copy.transform.DOKill();
                            if (Playerctrl.co_buffout != null)
                                StopCoroutine(Playerctrl.co_buffout);
                            if (co_movbuffout != null)
                                StopCoroutine(co_movbuffout);
                            AudioManager.Instance.playAudio(AudioManager.Instance.stumblesound, 1f);
                            currObstacle = col;
                            anims.Play("Bump_left");
                            if (sardar.transform.position.x < 0)
                            {
                                sardar.transform.DOMoveX(0, 0.5f).OnComplete(() =>

                                {
                                    buffalo.transform.DOMove(new Vector3(0, 0, -6f), 0.2f).OnComplete(() =>
                                    {
                                        buffanims.Play("Horn_hit");
                                        sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);

                                        sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                        {
                                            CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                            anims.Play("Vehicle_hit");
                                            sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                        });
                                    });
                                });
                            }
                            else if (sardar.transform.position.x > 0)
                            {
                                sardar.transform.DOMoveX(3.5f, 0.5f).OnComplete(() =>
                                    {
                                        buffalo.transform.DOMove(new Vector3(3.5f, 0, -6f), 0.2f).OnComplete(() =>

                                        {
                                            buffanims.Play("Horn_hit");
                                            sardar.transform.DOMove(new Vector3(0, 6f, -9f), 0.2f).SetDelay(0.2f);

                                            sardar.transform.DORotate(new Vector3(0, 180, 0), 0.2f).SetDelay(0.1f).SetRelative().OnComplete(() =>
                                            {
                                                CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
                                                anims.Play("Vehicle_hit");
                                                sardar.transform.DOMoveY(0, 4f).SetDelay(2f);
                                            });
                                        });

                                    });
                            }

                            Playerctrl.lane += 1;
                            EnvPooler.speed = 0;
                            Playerctrl.isGameOver = true;

                            Playerctrl.isBumpdeath = true;
                            StartCoroutine(Stopondoublebump());
                        }
                    }

                }
                else
                {
                    if (!isshieldactive)
                    {
						Playerctrl.m_IsSwiping = false;
                        buffalo.transform.DOKill();
                        if (co_movbuffout != null)
                            StopCoroutine(co_movbuffout);
                        Playerctrl.buff_copy.transform.DOKill();
                        if (Playerctrl.co_buffout != null)
                            StopCoroutine(Playerctrl.co_buffout);
                        Playerctrl.isGameOver = true;
                        hitpart.Play();
                        hitsound.Play();
                        EnvPooler.speed = 2.5f;
                        anims.Stop();
                        anims.Play("Hit_die");
                        deathsound.PlayDelayed(0.8f);

                        currObstacle = col;
                        StartCoroutine(Stoppage());
                    }else
                    {
                        StartCoroutine(HitwithShield(col));
                    }
                }

            }


            else if (col.gameObject.tag == "flypower")
            {
                // Sets the shared isflying flag and counts both the mis_power and mis_fly mission
                // counters before the lift.
                AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);
                ObstaclePooler.isflying = true;
                anims.Play("To_fly");

                count = PlayerPrefs.GetInt("mis_power", 0);
                count++;
                PlayerPrefs.SetInt("mis_power", count);
                count = PlayerPrefs.GetInt("mis_fly", 0);
                count++;
                PlayerPrefs.SetInt("mis_fly", count);

                // Flydelay lands the player after flyTime seconds.
                StartCoroutine(Flydelay());
                col.gameObject.SetActive(false);

                AudioManager.Instance.playAudio(AudioManager.Instance.flyupsound, 1f);
                sardar.transform.DOMoveY(15f, 0.5f);
                // The camera's parent is lifted relative to its current height, so the landing can
                // lower it by the same 15 units.
                Camera.main.transform.parent.DOMoveY(Camera.main.transform.parent.position.y + 15f, 0.5f);
                anims.CrossFadeQueued("Fly_Idle");


            }

            else if (col.gameObject.tag == "heartpower")
            {


                // heart_num counts hearts for this run; totalHeart defaults to 3 when unset, so
                // the first pickup ever stores 4.
                heart_num++;
                AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);

                count = PlayerPrefs.GetInt("totalHeart", 3);
                count++;
                PlayerPrefs.SetInt("totalHeart", count);

                count = PlayerPrefs.GetInt("mis_power", 0);
                count++;
                PlayerPrefs.SetInt("mis_power", count);
                count = PlayerPrefs.GetInt("mis_heart", 0);
                count++;
                PlayerPrefs.SetInt("mis_heart", count);

                col.gameObject.SetActive(false);

            }

            else if (col.gameObject.tag == "shieldpower")
            {
                AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);

                shield_effect.SetActive(true);

                count = PlayerPrefs.GetInt("mis_shield", 0);
                count++;
                PlayerPrefs.SetInt("mis_shield", count);
                count = PlayerPrefs.GetInt("mis_power", 0);
                count++;
                PlayerPrefs.SetInt("mis_power", count);

                col.gameObject.SetActive(false);


                // A repeat pickup stops the running timer and starts a new one, so the duration
                // restarts rather than stacks; with shieldTime 5, pickups at t=0 and t=3 end the
                // shield at t=8.
                if (isshieldactive)
                {
                    StopCoroutine(currshield);
                }
                else
                {
                    isshieldactive = true;

                }
                currshield = StartCoroutine(Stopshieldpower());


            }
            else if (col.gameObject.tag == "samosapower")
            {
                col.gameObject.SetActive(false);

                AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);
                samosaeffect.SetActive(true);

                count = PlayerPrefs.GetInt("mis_power", 0);
                count++;
                PlayerPrefs.SetInt("mis_power", count);
                count = PlayerPrefs.GetInt("mis_samosa", 0);
                count++;
                PlayerPrefs.SetInt("mis_samosa", count);

                // Same restart rule as the shield; the flag is only set when no samosa timer is
                // running.
                if (issamosaactive)
                {
                    StopCoroutine(currsamosa);
                }
                else
                {
                    issamosaactive = true;

                }
                currsamosa = StartCoroutine(Stopsamosapower());

            }
            else if (col.gameObject.tag == "burgerpower")
            {
                AudioManager.Instance.playAudio(AudioManager.Instance.powergetsound, 1f);

                burgereffect.SetActive(true);

                count = PlayerPrefs.GetInt("mis_power", 0);
                count++;
                PlayerPrefs.SetInt("mis_power", count);
                count = PlayerPrefs.GetInt("mis_burger", 0);
                count++;
                PlayerPrefs.SetInt("mis_burger", count);
                col.gameObject.SetActive(false);



                // On a repeat pickup, the old +4 is removed before adding it again, so the boost
                // never stacks; for example, speed 14 becomes 10 and then 14, and the timer
                // restarts.
                if (isburgeractive)
                {
                    EnvPooler.speed -= 4;
                    StopCoroutine(currburger);
                }

                EnvPooler.speed += 4;
                isburgeractive = true;
                currburger = StartCoroutine(Stopburgerpower());

            }
        }
    }
    /// <summary>
    /// Uses realtime waits, so it keeps running even if timeScale is 0. After 1 s it slows
    /// Jump_flip and Buff_run to 0.1x and shows mainCanvas; after another second both animations
    /// are frozen at speed 0.
    /// </summary>
    IEnumerator Cinematic()
    {
        yield return new WaitForSecondsRealtime(1f);
        anims["Jump_flip"].speed = 0.1f;
        buffanims["Buff_run"].speed = 0.1f;
        mainCanvas.SetActive(true);
        yield return new WaitForSecondsRealtime(1f);
        anims["Jump_flip"].speed = 0f;
        buffanims["Buff_run"].speed = 0f;
    }
	/// <summary>
	/// Ends the head-on death slide: after 1 s of scaled time, the world speed is set to 0.
	/// </summary>
	IEnumerator Stoppage()
	{
		yield return new WaitForSeconds (1f);
		EnvPooler.speed = 0f;
	}
    IEnumerator Stopondoublebump()
    {
        yield return new WaitForSeconds(3f);
		
    }
    /// <summary>
    /// Closes the bump window started by a first bump: clears isDanger and resets num_bumps, so the
    /// next bump is survivable again.
    /// </summary>
    IEnumerator DangerSpan()
    {
        yield return new WaitForSeconds(4f);
        isDanger = false;
        num_bumps = 0;
    }
    /// <summary>
    /// Removes the bump boost after 3 s, but leaves a speed of 0 alone, so a world stopped by death
    /// is not pushed below zero.
    /// </summary>
    IEnumerator Afterbumpingspeeder()
    {
        yield return new WaitForSeconds(3f);
        if (EnvPooler.speed != 0)
        {
            EnvPooler.speed -= 2f;
        }

    }

    /// <summary>
    /// Waits flyTime seconds, default 5, before landing.
    /// </summary>
    IEnumerator Flydelay()
    {
        yield return new WaitForSeconds((PlayerPrefs.GetInt("flyTime", 5)));

        // Only direct children of the environment roots are checked. In the current environment,
        // every obstacle-tagged child is hidden so the player does not land onto one.
        int num_child = EnvPooler.currenv.transform.childCount;

        for (int a = 0; a < num_child; a++)
        {
            Transform curr_child = EnvPooler.currenv.transform.GetChild(a);
            if (curr_child.tag == "danger" || curr_child.tag == "combo_obs" || curr_child.tag == "obs_left" || curr_child.tag == "obs_right")
            {
                curr_child.gameObject.SetActive(false);
            }
        }
        num_child = EnvPooler.nextenv.transform.childCount;
        for (int a = 0; a < num_child; a++)
        {
            Transform curr_child = EnvPooler.nextenv.transform.GetChild(a);
            if (curr_child.tag == "danger" || curr_child.tag == "combo_obs" || curr_child.tag == "obs_left" || curr_child.tag == "obs_right")
            {
                // In the next environment, only obstacles up to 30 units ahead of the player in Z
                // are hidden; farther ones stay.
                if (curr_child.position.z <= sardar.transform.position.z+30)
                {
                    curr_child.gameObject.SetActive(false);
                }

            }
        }



        AudioManager.Instance.playAudio(AudioManager.Instance.flydownsound, 1f);

        sardar.transform.DOMoveY(0f, 0.5f);
        // Lowers the camera's parent by the same 15 units that the take-off added.
        Camera.main.transform.parent.DOMoveY(Camera.main.transform.parent.position.y - 15, 0.5f);

        anims.Play("From_fly");
        anims.CrossFadeQueued("Run");
        // After landing, the panel flashes to 0.8 alpha in 0.1 s, then fades out over 2 s.
        gameplayPanel.GetComponent<Image>().DOFade(0.8f, 0.1f).OnComplete(() =>
            {
                gameplayPanel.GetComponent<Image>().DOFade(0,2f);

            });



    }

    /// <summary>
    /// After burgerTime seconds, default 5, the effect and flag are cleared and the +4 is removed,
    /// unless death has already set the speed to 0.
    /// </summary>
    IEnumerator Stopburgerpower()
    {
        yield return new WaitForSeconds((PlayerPrefs.GetInt("burgerTime", 5)));
        burgereffect.SetActive(false);
        isburgeractive = false;
        if (EnvPooler.speed != 0)
        {
            EnvPooler.speed -= 4;
        }
    }
    /// <summary>
    /// After shieldTime seconds, default 5, the shield flag and its effect are cleared; a repeat
    /// pickup or HitwithShield stops this timer first.
    /// </summary>
    IEnumerator Stopshieldpower()
    {
        yield return new WaitForSeconds((PlayerPrefs.GetInt("shieldTime", 5)));
        isshieldactive = false;
        shield_effect.SetActive(false);


    }
    /// <summary>
    /// The shield is used up at once: the flag goes off, the effect is hidden and the timer is
    /// stopped. The obstacle itself is hidden only when the 0.1 s flash completes. It also sets the
    /// missions hitWithShield flag; the single yield only makes this a coroutine.
    /// </summary>
    IEnumerator HitwithShield(Collider obstacle)
    {
        
        gameplayPanel.GetComponent<Image>().DOFade(0.8f, 0.1f).OnComplete(() =>
           {
               obstacle.gameObject.SetActive(false);
               gameplayPanel.GetComponent<Image>().DOFade(0, 0.3f);

           });
        isshieldactive=false;
        shield_effect.SetActive(false);
        CameraShaker.Instance.Shake(CameraShakePresets.Explosion);
        StopCoroutine(currshield);
        //Missions
        missions.MisInstancse.hitWithShield=true;
        yield return null;
    }

    /// <summary>
    /// After magnetTime seconds, default 5, the samosa flag and its effect are cleared.
    /// </summary>
    IEnumerator Stopsamosapower()
    {
        yield return new WaitForSeconds((PlayerPrefs.GetInt("magnetTime", 5)));
        issamosaactive = false;
        samosaeffect.SetActive(false);

    }
    /// <summary>
    /// 4 s after the buffalo moves closer, it retreats to Z -11 over 1 s; buffalo riding is allowed
    /// again only when that tween completes, which undoes the isBuffallowed = false set by a bump.
    /// </summary>
    IEnumerator Buffalo_out()
    {
        yield return new WaitForSeconds(4f);
        buffalo.transform.DOMoveZ(-11f, 1f).OnComplete(() =>
            {
                Playerctrl.isBuffallowed = true;

            });
    }
    /// <summary>
    /// 0.5 s after a first bump, the buffalo moves up to Z -8 over 1 s. The retreat coroutine is
    /// started and stored in the static handle so the death paths can cancel it.
    /// </summary>
    IEnumerator Buffalo_in()
    {
        yield return new WaitForSeconds(0.5f);

        buffalo.transform.DOMoveZ(-8f, 1f);
        co_movbuffout = StartCoroutine(Buffalo_out());

    }
}
