/*
 * A pooled track piece that slides along +z while TrackManager's shouldMove is set. Enabling it
 * re-shows its bricks, records where bricks and vehicles sit and, when the player controller
 * allows obstacles, shows one random level-1 obstacle and may spawn mystery boxes. Disabling it
 * moves bricks and vehicles back to the recorded spots, destroys its boxes and hides all
 * obstacles, so the piece can be enabled again in a clean state. The static instance holds
 * whichever Track woke last.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Track : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    public Transform pivot;
    public bool isOldTrack;
    GameObject box;
    /// <summary>
    /// Boxes this track has spawned since its last enable; OnDisable destroys them and clears the
    /// list.
    /// </summary>
    List<GameObject> boxes = new List<GameObject>();
    
    public List<GameObject> bricks = new List<GameObject>();
    public List<GameObject> vehicles = new List<GameObject>();
    
    /// <summary>
    /// Local positions recorded on enable and restored by index on disable.
    /// </summary>
    public List<Vector3> bricksPos = new List<Vector3>();
    public List<Vector3> vehiclePos = new List<Vector3>();
    
    public List<GameObject> Level1Obstacles = new List<GameObject>();
    public List<GameObject> Level2Obstacles = new List<GameObject>();
    public List<GameObject> Level3Obstacles = new List<GameObject>();
    public List<GameObject> Level4Obstacles = new List<GameObject>();
    
    /// <summary>
    /// Each entry marks a box spawn point: the box is placed under that entry's parent, at that
    /// entry's local position.
    /// </summary>
    public List<GameObject> TransformPositions= new List<GameObject>();
   
    public static bool isboxcollected = false;

    public static Track instance;
    private void Awake()
    {
        // Every track's Awake overwrites this, so it points at the last track to wake.
        instance = this;
    }

    void OnEnable()
    {
        for (int i = 0; i < bricks.Count; i++)
        {
            bricks[i].GetComponent<MeshRenderer>().enabled = true;
            bricks[i].GetComponent<BoxCollider>().enabled = true;
        }
        
        bricksPos.Clear();
        for (int i = 0; i < bricks.Count; i++)
        {
            bricksPos.Add(bricks[i].transform.localPosition);
        }
        
        vehiclePos.Clear();
        for (int i = 0; i < vehicles.Count; i++)
        {
            // The parent's position is stored because OnDisable moves the parent, not the vehicle
            // itself, back.
            vehiclePos.Add(vehicles[i].transform.parent.localPosition);
        }

        if(PlayerController.instance == null)
            return;
        
        // Returning here also skips the mystery box spawn below.
        if(!PlayerController.instance.shouldShowObstacles)
            return;
        
        if (PlayerController.instance.shouldShowObstacles)
        {
            Level1Obstacles.ForEach(x => x.SetActive(false));
            Level2Obstacles.ForEach(x => x.SetActive(false));
            Level3Obstacles.ForEach(x => x.SetActive(false));
            Level4Obstacles.ForEach(x => x.SetActive(false));
            // This is the only call to SpawnObstacles, so only level-1 obstacles are ever shown.
            SpawnObstacles(1);
        }

        // Boxes may spawn only when the stored BoxFlag is 0, which is also the default when the
        // key is unset.
        if (PlayerPrefs.GetInt("BoxFlag",0) == 0)
        {
            float randomSpawn = Random.value;
            // Random.value lies in [0, 1], so on about 30% of enables a box appears at every spawn
            // point.
            if (randomSpawn < 0.3f)
            {
                 for (int i = 0; i < TransformPositions.Count; i++)
                {
                    GameObject spawnParent = TransformPositions[i].transform.parent.gameObject;
                    Debug.Log(spawnParent.name);
                    box = Instantiate(TrackManager.instance.mysterbox_prefab);
                    boxes.Add(box);
                    box.transform.localPosition = box.transform.localPosition + new Vector3(1000f,0,0);
                    Debug.Log("boxpos before "+ box.transform.localPosition);  
                    // Setting parent keeps the world position, so the local position is assigned
                    // afterwards to put the box exactly on the spawn point.
                    box.transform.parent = spawnParent.transform;
                    box.transform.localPosition = TransformPositions[i].transform.localPosition;
                    Debug.Log("boxpos after "+ box.transform.localPosition);  
                }
            }                   
        }        
    }

    private void SpawnObstacles(int level)
    {
        switch (level)
        {
            case 1:
                    if (Level1Obstacles.Count > 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so it picks an
                        // index from 0 to Count-1.
                        Level1Obstacles[Random.Range(0, Level1Obstacles.Count)].SetActive(true);
                    }
                    break;
            case 2:
                Level2Obstacles[Random.Range(0, Level2Obstacles.Count)].SetActive(true);
                break;
            case 3:
                Level3Obstacles[Random.Range(0, Level3Obstacles.Count)].SetActive(true);
                break;
            case 4:
                Level4Obstacles[Random.Range(0, Level4Obstacles.Count)].SetActive(true);
                break;
        }
    }

    public float getTrackLength()
    {
        // Measured along world z: a start at z=10 and an end at z=40 give 30. The result is
        // negative if the end lies behind the start.
        return endPoint.position.z - startPoint.position.z;
    }

    void Update()
    {
        if (TrackManager.instance.shouldMove)
        {
            // Subtracting -forward moves the track along +z by TrackSpeed units per second.
            transform.position -= (-Vector3.forward) * Time.deltaTime * TrackManager.instance.TrackSpeed;
        }
    }

    /// <summary>
    /// Bricks and vehicles are restored by index, so the lists must not change size between enable
    /// and disable. Every box spawned since the last enable is destroyed.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < bricks.Count; i++)
        {
            bricks[i].transform.localPosition = bricksPos[i];
        }

        for (int i = 0; i < vehicles.Count; i++)
        {
            vehicles[i].transform.parent.localPosition = vehiclePos[i];
        }
        boxes.ForEach(Destroy);
        boxes.Clear();
        // Hiding every level leaves no obstacle showing if the piece is later enabled with
        // obstacles turned off.
        Level1Obstacles.ForEach(x => x.SetActive(false));
        Level2Obstacles.ForEach(x => x.SetActive(false));
        Level3Obstacles.ForEach(x => x.SetActive(false));
        Level4Obstacles.ForEach(x => x.SetActive(false));

    }
    
}
