/*
 * Keeps a pool of inactive copies of ten track-piece prefabs and scrolls a chain of up to five
 * active pieces along their local z axis each frame. Other scripts set the static addmain or
 * addtransition flag. The next Update then activates two pooled pieces of one kind, snaps each to
 * the previous piece's End child, and passes the last two pieces to ObstaclePooler through its
 * static fields. The world bend is eased deeper while the upcoming piece is an underpass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class EnvPooler : MonoBehaviour
{
    public GameObject sardar;
    /// <summary>
    /// Rows are piece kinds (0 to 5 main kinds, 6 to 9 transitions), and columns are the
    /// num_eachEnv copies of each kind.
    /// </summary>
    GameObject[,] all_envs;
    [Header("Env variables")]
    public int typesEnvs;
    public int num_eachEnv;
    [Header("Environment Prefabs")]
    public GameObject market;
    public GameObject residence;
    public GameObject highway;
    public GameObject sea;
    public GameObject park;
    public GameObject fieldprefab;
    public GameObject bridge;
    public GameObject underpassprefab;
    public GameObject underredprefab;
    public GameObject undergreenprefab;

    /// <summary>
    /// Row chosen by the latest ManageMain or ManageTransition call.
    /// </summary>
    int randenv;
    int savedenvtype; //for saving the environment type being displayed continously
    int savedtransenv; //for saving the transition type being displayed continously
    [Header("Initial Env for cinematic sq")]
    public GameObject Initcurr;
    public GameObject Initnext;
    public GameObject Initnext2;
    public GameObject Initnext3;

    /// <summary>
    /// The chain runs prevenv, currenv, nextenv, nextenv2, nextenv3 from back to front; being
    /// static, these fields are reachable from other scripts.
    /// </summary>
    public static GameObject currenv;
    public static GameObject prevenv;
    public static GameObject nextenv;
    public static GameObject nextenv2;
    public static GameObject nextenv3;
    /// <summary>
    /// Each flag set true starts one ManageMain or ManageTransition call on the next unpaused
    /// frame, and that call clears it; addmain wins if both are set.
    /// </summary>
    public static bool addmain;
    public static bool addtransition;
    public static float speed;

    [Header("Dyanamic Curve changer")]
    public GameObject curvectrl;
    CurvedWorld_Controller curvechanger;


    GameObject piece;


    private void Awake()
    {
        // A coroutine runs up to its first yield at once, so the pool and the first chain exist
        // before Start and the first Update.
        StartCoroutine(Init_forpooling());
    }
    // Start is called before the first frame update
    void Start()
    {
        addmain = false;
        addtransition = false;
        prevenv = null;
        savedenvtype = 0;
        // Gives the saved transition a valid row (6 to 9, upper bound excluded) even before one
        // has been drawn.
        savedtransenv = Random.Range(6, 10);
        curvechanger = curvectrl.GetComponent<CurvedWorld_Controller>();
        speed = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // While the pause panel is shown, nothing moves and no request is served; the flags stay
        // set until play resumes.
        if (GamePlayUIController.instance.pausePanelScreen.gameObject.activeInHierarchy)
            return;


        if (addmain)
        {
            StartCoroutine(ManageMain());
        }
        else if (addtransition)
        {
            StartCoroutine(ManageTransition());
        }
        // prevenv, nextenv2 and nextenv3 may be null, so they are checked; currenv and nextenv are
        // set in Awake.
        if (prevenv != null)
            prevenv.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));
        currenv.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));
        nextenv.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));
        if (nextenv2 != null)
            nextenv2.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));
        if (nextenv3 != null)
            nextenv3.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));

        // Lerping by Time.deltaTime closes that share of the gap each frame; at 60 fps, for
        // example, about 1/60 of the distance to the target.
        if (nextenv.tag == "underpass" || nextenv.tag == "underpassred" || nextenv.tag == "underpassgreen")
        {
            curvechanger._V_CW_Bend_X = Mathf.Lerp(curvechanger._V_CW_Bend_X, -2f, Time.deltaTime);   //sink env             
        }
        else
        {
            curvechanger._V_CW_Bend_X = Mathf.Lerp(curvechanger._V_CW_Bend_X, -1, Time.deltaTime);  //uplifted env
        }
    }

    IEnumerator ManageMain()
    {
        // Cleared first so one request starts only one coroutine.
        addmain = false;

        // A count of 1 draws and saves a new main kind (0 to 5); any other count reuses the saved
        // kind, so consecutive main pieces keep one look.
        if (PlayerCollisions.mainadded_num == 1)
        {
            randenv = Random.Range(0, 6);
            savedenvtype = randenv;
        }
        else
            randenv = savedenvtype;


        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < num_eachEnv; j++)
            {
                if (!all_envs[randenv, j].activeInHierarchy)
                {
                    piece = all_envs[randenv, j];
                    break;
                }
            }
            if (i == 0)
            {
                nextenv2 = piece;
                // Each new piece starts at the End child of the piece before it; Find needs that
                // child on every prefab, or this line throws.
                nextenv2.transform.position = nextenv.transform.Find("End").position;
            }
            else if (i == 1)
            {
                nextenv3 = piece;
                nextenv3.transform.position = nextenv2.transform.Find("End").position;
            }
        piece.SetActive(true);
        }

        // ObstaclePooler receives the two new pieces and a flag asking it to add obstacles.
        ObstaclePooler.env = nextenv3;
        ObstaclePooler.currenv = nextenv2;
        ObstaclePooler.addobstacle = true;

        yield return null;
    }

    IEnumerator ManageTransition()
    {
        addtransition = false;
        if (PlayerCollisions.transadded_num == 1)
        {
            // Transition rows are 6 bridge, 7 underpass, 8 green underpass, 9 red underpass.
            randenv = Random.Range(6, 10);
            savedtransenv = randenv;
        }
        else
            randenv = savedtransenv;


        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < num_eachEnv; j++)
            {
                if (!all_envs[randenv, j].activeInHierarchy)
                {
                    piece = all_envs[randenv, j];
                    break;
                }
            }
            if (i == 0)
            {
                nextenv2 = piece;
                nextenv2.transform.position = nextenv.transform.Find("End").position;
            }
            else if (i == 1)
            {
                nextenv3 = piece;
                nextenv3.transform.position = nextenv2.transform.Find("End").position;
            }
            piece.SetActive(true);
        }

        ObstaclePooler.env = nextenv3;
        ObstaclePooler.currenv = nextenv2;
        ObstaclePooler.addobstacle = true;
        yield return null;

    }

    IEnumerator Init_forpooling()
    {
        // typesEnvs must be at least 10, since rows 0 to 9 are filled below.
        all_envs = new GameObject[typesEnvs, num_eachEnv];  //Will eventually be filled up with all the enviroments

        for (int i = 0; i < num_eachEnv; i++)
        {
            all_envs[0, i] = Instantiate(market);
            all_envs[0, i].SetActive(false);
            all_envs[1, i] = Instantiate(residence);
            all_envs[1, i].SetActive(false);
            all_envs[2, i] = Instantiate(highway);
            all_envs[2, i].SetActive(false);
            all_envs[3, i] = Instantiate(sea);
            all_envs[3, i].SetActive(false);
            all_envs[4, i] = Instantiate(park);
            all_envs[4, i].SetActive(false);
            all_envs[5, i] = Instantiate(fieldprefab);
            all_envs[5, i].SetActive(false);
            all_envs[6, i] = Instantiate(bridge);
            all_envs[6, i].SetActive(false);
            all_envs[7, i] = Instantiate(underpassprefab);
            all_envs[7, i].SetActive(false);
            all_envs[8, i] = Instantiate(undergreenprefab);
            all_envs[8, i].SetActive(false);
            all_envs[9, i] = Instantiate(underredprefab);
            all_envs[9, i].SetActive(false);
        }
        // The hand-placed scene pieces form the first chain; pooled copies come in only from the
        // first request on.
        currenv = Initcurr;
        nextenv = Initnext;
        nextenv2 = Initnext2;
        nextenv3 = Initnext3;

        ObstaclePooler.currenv = nextenv2;
        ObstaclePooler.env = nextenv3;
        ObstaclePooler.addobstacle = true;
        yield return null;


    }

}
