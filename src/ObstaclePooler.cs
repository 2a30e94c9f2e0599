/*
 * Keeps pre-built pools of obstacles, bricks and power-ups and places them in the level.
 * Init_obspooling fills the pools in Awake, and Start sets the shared difficulty values. Update
 * then checks public static flags in a fixed order and handles at most one per frame: recycling
 * objects behind the player, laying out new rows of obstacles, launching fly bricks, or pulling
 * nearby bricks toward the player. Reuse means taking the first inactive entry of a pool and
 * parenting it to currenv or env.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstaclePooler : MonoBehaviour
{
	/// <summary>
	/// Obstacle pool indexed [type, copy]. Type numbers follow the order in Init_obspooling, from 0
	/// to 28.
	/// </summary>
	private GameObject[,] all_obs;

	/// <summary>
	/// types_obstacles must be at least 29, the number of obstacle rows Init_obspooling fills.
	/// num_each_obs is the number of copies per type.
	/// </summary>
	[Header("Obstacle Variables")]
	public int types_obstacles;

	public int num_each_obs;

	/// <summary>
	/// Exclusive upper bound of the type roll in sea, bridge, park, underpass and highway
	/// stretches. The value 3 limits the roll to types 0 to 2.
	/// </summary>
	public static int difficulty;

	[Header("Obstacle Prefabs")]
	public GameObject barrierA;

	public GameObject barrierB;

	public GameObject barrierC;

	public GameObject barA_lc;

	public GameObject barA_cr;

	public GameObject barA_lr;

	public GameObject barB_lc;

	public GameObject barB_cr;

	public GameObject barB_lr;

	public GameObject barC_lc;

	public GameObject barC_cr;

	public GameObject barC_lr;

	public GameObject barABA;

	public GameObject barBAB;

	public GameObject barA_all;

	public GameObject barB_all;

	public GameObject barC_all;

	public GameObject barACA;

	public GameObject barBCB;

	public GameObject barCAC;

	public GameObject barCBC;

	public GameObject box_up;

	public GameObject box_stack;

	public GameObject stall_cr;

	public GameObject stall_lc;

	public GameObject box_lc;

	public GameObject box_cr;

	public GameObject jeep;

	public GameObject auto;

	public GameObject brick;

	/// <summary>
	/// Launched whole by Putflybricks each time, not pooled.
	/// </summary>
	public GameObject bricksflyprefab;

	/// <summary>
	/// Power-up pool rows, in Init_obspooling order: 0 fly, 1 heart, 2 shield, 3 samosa, 4 burger.
	/// </summary>
	[Header("Power Ups")]
	public GameObject flyprefab;

	public GameObject heartprefab;

	public GameObject shieldprefab;

	public GameObject samosaprefab;

	public GameObject burgerprefab;

	/// <summary>
	/// Power-up pool indexed [type, copy]. types_powers must be at least 5.
	/// </summary>
	private GameObject[,] all_powers;

	/// <summary>
	/// Fixed pool of 60 bricks shared by both passes of Putobstacle. Magnetcollect and Collectpool
	/// scan all of it.
	/// </summary>
	private List<GameObject> brickpool = new List<GameObject>();

	/// <summary>
	/// When true, Collectpool runs on the next frame, and the flag is cleared as soon as it starts.
	/// </summary>
	public static bool collectprev;

	[Header("Variables of powerups")]
	public int types_powers;

	public int num_each_power;

	private GameObject powerup;

	private float powerupX;

	private float powerupZ;

	private int powerupSlot;

	/// <summary>
	/// When true, one set of fly bricks is launched on the next frame, and the flag is then
	/// cleared.
	/// </summary>
	public static bool isflying;

	private int powerupType;

	private int powerupRoll;

	/// <summary>
	/// env and currenv are the parents for the second and first pass of Putobstacle. currenv's tag
	/// also picks the spacing and obstacle types.
	/// </summary>
	public static GameObject env;

	public static GameObject currenv;

	private int obschoice;

	private int poschoice;

	/// <summary>
	/// When true, Putobstacle lays out new rows on the next frame and clears this flag.
	/// </summary>
	public static bool addobstacle;

	private float xpos;

	private float ypos;

	private float zpos;

	private float zspacing;

	private int num_to_add;

	/// <summary>
	/// Row spacing and row count for sea, park, underpass and highway stretches. Start sets them to
	/// 22 and 3.
	/// </summary>
	public static float zdifficulty;

	public static int diff_num;

	private int brickLane;

	private float brickx;

	private float bricky;

	private float brickz;

	/// <summary>
	/// Player object. Its world z is the line behind which Collectpool recycles objects and around
	/// which Magnetcollect pulls bricks.
	/// </summary>
	public static GameObject sardar;

	/// <summary>
	/// Last picks from the pools. If every entry of a pool is active, the search leaves the earlier
	/// pick in this field.
	/// </summary>
	private GameObject obstacle;

	private GameObject pooledBrick;

	private void Awake()
	{
		// StartCoroutine runs Init_obspooling up to its first yield at once, so the pools are
		// filled when Awake returns.
		StartCoroutine(Init_obspooling());
	}

	private void Start()
	{
		isflying = false;
		collectprev = false;
		ypos = 0f;
		bricky = 1.5f;
		difficulty = 3;
		zdifficulty = 22f;
		diff_num = 3;
	}

	private void Update()
	{
		// Else-if chain: when several flags are set on the same frame, only the first one found
		// runs, and the rest wait for later frames.
		if (collectprev)
		{
			StartCoroutine(Collectpool());
		}
		else if (addobstacle)
		{
			StartCoroutine(Putobstacle());
		}
		else if (isflying)
		{
			Putflybricks();
		}
		else if (PlayerCollisions.issamosaactive)
		{
			Magnetcollect();
		}
	}

	private IEnumerator Putobstacle()
	{
		// The flag is cleared first so Update does not start this again on the next frame.
		addobstacle = false;
		// Market, bridge and field keep three rows. A tag that matches no branch keeps the
		// previous zspacing.
		num_to_add = 3;
		if (currenv.tag == "sea" || currenv.tag == "park" || currenv.tag == "underpass" || currenv.tag == "underpassred" || currenv.tag == "highway")
		{
			zspacing = zdifficulty;
			num_to_add = diff_num;
		}
		else if (currenv.tag == "market" || currenv.tag == "bridge")
		{
			zspacing = 30f;
		}
		else if (currenv.tag == "field")
		{
			zspacing = 25f;
		}
		// Two passes lay out the same kind of pattern. Pass 0 goes under currenv and pass 1 under
		// env, each starting at local z 15.
		for (int i = 0; i < 2; i++)
		{
			// A roll of 1 out of 1 to 4 adds one power-up to this pass, in a random row.
			powerupRoll = Random.Range(1, 5);
			if (powerupRoll == 1)
			{
				poschoice = Random.Range(1, 5);
				if (poschoice == 1)
				{
					powerupX = -3.5f;
				}
				else if (poschoice == 2)
				{
					powerupX = 0f;
				}
				else
				{
					powerupX = 3.5f;
				}
				// Fly (type 0) is picked only on the first pass when
				// PlayerCollisions.mainadded_num is 1. Otherwise the type is 1 to 4.
				if (PlayerCollisions.mainadded_num == 1 && i == 0)
				{
					powerupType = 0;
				}
				else
				{
					powerupType = Random.Range(1, 5);
				}
				for (int j = 0; j < num_each_power; j++)
				{
					if (!all_powers[powerupType, j].activeInHierarchy)
					{
						powerup = all_powers[powerupType, j];
						break;
					}
				}
				if (i == 0)
				{
					powerup.transform.SetParent(currenv.transform);
				}
				else if (i == 1)
				{
					powerup.transform.SetParent(env.transform);
				}
				// Picks a row index from 0 to num_to_add minus 1.
				powerupSlot = Random.Range(0, num_to_add);
			}
			zpos = 15f;
			for (int k = 0; k < num_to_add; k++)
			{
				if (k == powerupSlot && powerupRoll == 1)
				{
					// The power-up sits 10 units before that row's obstacle.
					powerupZ = zpos - 10f;
					powerup.transform.localPosition = new Vector3(powerupX, 1.5f, powerupZ);
					powerup.SetActive(true);
				}
				// Each row gets three bricks in one random lane, 2 units apart, starting 7 past
				// the obstacle (10 in a market). A row at z 15 puts bricks at 22, 24 and 26.
				if (currenv.tag == "market")
				{
					brickz = zpos + 10f;
				}
				else
				{
					brickz = zpos + 7f;
				}
				brickLane = Random.Range(1, 4);
				if (brickLane == 1)
				{
					brickx = -3.5f;
				}
				else if (brickLane == 2)
				{
					brickx = 0f;
				}
				else
				{
					brickx = 3.5f;
				}
				for (int l = 0; l < 3; l++)
				{
					for (int n = 0; n < brickpool.Count; n++)
					{
						if (!brickpool[n].activeInHierarchy)
						{
							pooledBrick = brickpool[n];
							break;
						}
					}
					if (i == 0)
					{
						pooledBrick.transform.SetParent(currenv.transform);
					}
					else if (i == 1)
					{
						pooledBrick.transform.SetParent(env.transform);
					}
					pooledBrick.transform.localPosition = new Vector3(brickx, bricky, brickz);
					pooledBrick.SetActive(true);
					brickz += 2f;
				}
				poschoice = Random.Range(1, 4);
				if (poschoice == 1)
				{
					xpos = -3.5f;
				}
				else if (poschoice == 2)
				{
					xpos = 0f;
				}
				else
				{
					xpos = 3.5f;
				}
				if (currenv.tag == "sea" || currenv.tag == "bridge" || currenv.tag == "park" || currenv.tag == "underpass" || currenv.tag == "underpassred" || currenv.tag == "highway")
				{
					// Picks types 0 to difficulty minus 1. Types above 2 are moved to the centre
					// (x 0), while single barriers 0 to 2 keep the random lane.
					obschoice = Random.Range(0, difficulty);
					if (obschoice > 2)
					{
						xpos = 0f;
					}
				}
				else if (currenv.tag == "market")
				{
					// Market uses types 21 to 26 and centres those from 23 up. Field uses 27 or 28
					// in a random lane.
					obschoice = Random.Range(21, 27);
					if (obschoice > 22)
					{
						xpos = 0f;
					}
				}
				else if (currenv.tag == "field")
				{
					obschoice = Random.Range(27, 29);
				}
				for (int m = 0; m < num_each_obs; m++)
				{
					if (!all_obs[obschoice, m].activeInHierarchy)
					{
						obstacle = all_obs[obschoice, m];
						break;
					}
				}
				if (i == 0)
				{
					obstacle.transform.SetParent(currenv.transform);
				}
				else if (i == 1)
				{
					obstacle.transform.SetParent(env.transform);
				}
				obstacle.transform.localPosition = new Vector3(xpos, ypos, zpos);
				obstacle.SetActive(true);
				// With zspacing 22 and three rows, obstacles land at local z 15, 37 and 59.
				zpos += zspacing;
			}
		}
		// All placement finishes before this single yield, within one frame.
		yield return null;
	}

	private void Putflybricks()
	{
		isflying = false;
		// Each call creates a new instance moving along -z at 20 units per second. It is destroyed
		// after the stored flyTime (default 5) plus 1 seconds.
		GameObject flyBricks = Object.Instantiate(bricksflyprefab);
		flyBricks.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -20f);
		Object.Destroy(flyBricks, PlayerPrefs.GetInt("flyTime", 5) + 1);
	}

	private void Magnetcollect()
	{
		for (int i = 0; i < brickpool.Count; i++)
		{
			// Only bricks between 3 units behind and 5 units ahead of the player in world z are
			// pulled.
			if (!(brickpool[i].transform.position.z > sardar.transform.position.z + 5f) && !(brickpool[i].transform.position.z < sardar.transform.position.z - 3f))
			{
				// Lerp with t = deltaTime times 15 moves each brick that fraction of the way, per
				// frame, toward a point 1 above and 1 ahead of the player.
				brickpool[i].transform.position = Vector3.Lerp(brickpool[i].transform.position, new Vector3(sardar.transform.position.x, sardar.transform.position.y + 1f, sardar.transform.position.z + 1f), Time.deltaTime * 15f);
			}
		}
	}

	private IEnumerator Collectpool()
	{
		// Puts back into their pools every power-up, obstacle and brick whose world z is behind
		// the player, then hides the previous environment.
		collectprev = false;
		for (int i = 0; i < types_powers; i++)
		{
			for (int j = 0; j < num_each_power; j++)
			{
				if (all_powers[i, j].transform.position.z < sardar.transform.position.z)
				{
					all_powers[i, j].SetActive(false);
				}
			}
		}
		for (int k = 0; k < types_obstacles; k++)
		{
			for (int l = 0; l < num_each_obs; l++)
			{
				if (all_obs[k, l].transform.position.z < sardar.transform.position.z)
				{
					all_obs[k, l].SetActive(false);
				}
			}
		}
		for (int m = 0; m < brickpool.Count; m++)
		{
			if (brickpool[m].transform.position.z < sardar.transform.position.z)
			{
				brickpool[m].SetActive(false);
			}
		}
		// EnvPooler.prevenv must be set whenever collectprev is raised.
		EnvPooler.prevenv.SetActive(false);
		EnvPooler.prevenv = null;
		yield return null;
	}

	private IEnumerator Init_obspooling()
	{
		// Sizes come from the inspector. Rows 0 to 28 and 0 to 4 are filled below, so smaller
		// sizes throw here.
		all_obs = new GameObject[types_obstacles, num_each_obs];
		all_powers = new GameObject[types_powers, num_each_power];
		for (int i = 0; i < num_each_obs; i++)
		{
			all_obs[0, i] = Object.Instantiate(barrierA);
			all_obs[0, i].SetActive(false);
			all_obs[1, i] = Object.Instantiate(barrierB);
			all_obs[1, i].SetActive(false);
			all_obs[2, i] = Object.Instantiate(barrierC);
			all_obs[2, i].SetActive(false);
			all_obs[3, i] = Object.Instantiate(barA_lc);
			all_obs[3, i].SetActive(false);
			all_obs[4, i] = Object.Instantiate(barA_cr);
			all_obs[4, i].SetActive(false);
			all_obs[5, i] = Object.Instantiate(barA_lr);
			all_obs[5, i].SetActive(false);
			all_obs[6, i] = Object.Instantiate(barB_lc);
			all_obs[6, i].SetActive(false);
			all_obs[7, i] = Object.Instantiate(barB_cr);
			all_obs[7, i].SetActive(false);
			all_obs[8, i] = Object.Instantiate(barB_lr);
			all_obs[8, i].SetActive(false);
			all_obs[9, i] = Object.Instantiate(barC_lc);
			all_obs[9, i].SetActive(false);
			all_obs[10, i] = Object.Instantiate(barC_cr);
			all_obs[10, i].SetActive(false);
			all_obs[11, i] = Object.Instantiate(barC_lr);
			all_obs[11, i].SetActive(false);
			all_obs[12, i] = Object.Instantiate(barABA);
			all_obs[12, i].SetActive(false);
			all_obs[13, i] = Object.Instantiate(barBAB);
			all_obs[13, i].SetActive(false);
			all_obs[14, i] = Object.Instantiate(barA_all);
			all_obs[14, i].SetActive(false);
			all_obs[15, i] = Object.Instantiate(barB_all);
			all_obs[15, i].SetActive(false);
			all_obs[16, i] = Object.Instantiate(barC_all);
			all_obs[16, i].SetActive(false);
			all_obs[17, i] = Object.Instantiate(barACA);
			all_obs[17, i].SetActive(false);
			all_obs[18, i] = Object.Instantiate(barBCB);
			all_obs[18, i].SetActive(false);
			all_obs[19, i] = Object.Instantiate(barCAC);
			all_obs[19, i].SetActive(false);
			all_obs[20, i] = Object.Instantiate(barCBC);
			all_obs[20, i].SetActive(false);
			all_obs[21, i] = Object.Instantiate(box_up);
			all_obs[21, i].SetActive(false);
			all_obs[22, i] = Object.Instantiate(box_stack);
			all_obs[22, i].SetActive(false);
			all_obs[23, i] = Object.Instantiate(stall_cr);
			all_obs[23, i].SetActive(false);
			all_obs[24, i] = Object.Instantiate(stall_lc);
			all_obs[24, i].SetActive(false);
			all_obs[25, i] = Object.Instantiate(box_lc);
			all_obs[25, i].SetActive(false);
			all_obs[26, i] = Object.Instantiate(box_cr);
			all_obs[26, i].SetActive(false);
			all_obs[27, i] = Object.Instantiate(jeep);
			all_obs[27, i].SetActive(false);
			all_obs[28, i] = Object.Instantiate(auto);
			all_obs[28, i].SetActive(false);
		}
		// The brick count is fixed at 60, whatever the inspector values are.
		for (int j = 0; j < 60; j++)
		{
			pooledBrick = Object.Instantiate(brick);
			pooledBrick.SetActive(false);
			brickpool.Add(pooledBrick);
		}
		for (int k = 0; k < num_each_power; k++)
		{
			all_powers[0, k] = Object.Instantiate(flyprefab);
			all_powers[0, k].SetActive(false);
			all_powers[1, k] = Object.Instantiate(heartprefab);
			all_powers[1, k].SetActive(false);
			all_powers[2, k] = Object.Instantiate(shieldprefab);
			all_powers[2, k].SetActive(false);
			all_powers[3, k] = Object.Instantiate(samosaprefab);
			all_powers[3, k].SetActive(false);
			all_powers[4, k] = Object.Instantiate(burgerprefab);
			all_powers[4, k].SetActive(false);
		}
		yield return null;
	}
}
