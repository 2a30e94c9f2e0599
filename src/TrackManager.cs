/*
 * Runs an endless track by cycling pre-built track segments between a hidden pool and a visible
 * queue. Awake clones every level's prefabs into inactive copies parked far along x, and Start
 * fills trackPool from the current level and lays MinimumtracksOnScreen segments end to end from
 * bootPosition. ChangeTrack then recycles the oldest visible segment and appends a random pooled
 * one after the newest. UpgradeLevel swaps the pool to the next level's clones and tweens the
 * speed up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TrackManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever TrackManager woke last.
    /// </summary>
    public static TrackManager instance;
    public GameObject shieldObj;
    /// <summary>
    /// Prefab lists per level; only their clones in _levelTracks are ever placed, indexed by
    /// currentLevel.
    /// </summary>
    public List<TrackList> levelTracks;
    /// <summary>
    /// Filled in the same order as levelTracks, so the two lists share indexes.
    /// </summary>
    List<TrackList> _levelTracks = new List<TrackList>();

    [Serializable]
    public class TrackList
    {
        public List<Track> trackList;
    }

    /// <summary>
    /// Holds segments tagged with the restricted tag, plus the starting segments added in Start.
    /// </summary>
    public List<Track> restrictedTracks = new List<Track>();
    [SerializeField]
    public List<Track> trackPool = new List<Track>();

    [SerializeField]
    public List<Track> usedTracks = new List<Track>();

    List<Track> startingTracks = new List<Track>();

    public int MinimumtracksOnScreen = 4;

    List<Track> currentLevelTracks;
    [SerializeField]
    int currentLevel;
    public GameObject WallObject;
    public GameObject BackgroungCityObj;
    public GameObject tutorialObjects;
    public Vector3 bootPosition;
    /// <summary>
    /// Negative; UpgradeLevel subtracts 5, so -30 becomes -35 and the magnitude grows.
    /// </summary>
    public float TrackSpeed = -30;

    public float targetSpeed;
    public bool shouldMove;
    private bool isRestricted = false;
    public GameObject mysterbox_prefab;
    private void Awake()
    {
        instance = this;

        // Each level gets its own holder object; every clone is shifted 1000 on x and deactivated
        // so it stays out of view until placed.
        levelTracks.ForEach(x =>
        {
            GameObject holder = new GameObject("LevelTracks");
            holder.transform.position = Vector3.zero;
            var list = new TrackList();
            list.trackList = new List<Track>();
            x.trackList.ForEach(y =>
            {
                var copy = Instantiate(y);
                list.trackList.Add(copy);
                copy.transform.position += new Vector3(1000, 0, 0);
                copy.gameObject.SetActive(false);
                copy.transform.parent = holder.transform;
            });
            _levelTracks.Add(list);
        });

    }
    /// <summary>
    /// Same cloning as Awake, but yields after each level so a coroutine spreads the work over
    /// frames.
    /// </summary>
    IEnumerator loadTracks()
    {
        foreach (var x in levelTracks)
        {
            GameObject holder = new GameObject("LevelTracks");
            holder.transform.position = Vector3.zero;
            var list = new TrackList();
            list.trackList = new List<Track>();
            x.trackList.ForEach(y =>
            {
                var copy = Instantiate(y);
                list.trackList.Add(copy);
                copy.transform.position += new Vector3(1000, 0, 0);
                copy.gameObject.SetActive(false);
                copy.transform.parent = holder.transform;
            });
            _levelTracks.Add(list);
            yield return null;
        };
    }
    private void Start()
    {
        targetSpeed = TrackSpeed;
        Vector3 bootPos = bootPosition;

        // currentLevel must index an existing entry in _levelTracks.
        currentLevelTracks = _levelTracks[currentLevel].trackList;

        currentLevelTracks.ForEach(x =>
        {
            trackPool.Add(x);
            x.transform.position += new Vector3(1000, 0, 0);
        });

        trackPool.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });

        // Always takes trackPool[0], so the first clones in list order start on screen, and the
        // pool needs at least MinimumtracksOnScreen entries. With lengths of 50 and bootPosition z
        // 0, segments land at z 0, 50, 100 and 150.
        for (int j = 0; j < MinimumtracksOnScreen; j++)
        {

            var tmpTrack = trackPool[0];

            tmpTrack.gameObject.SetActive(true);
            tmpTrack.transform.position = bootPos;

            bootPos += new Vector3(0, 0, tmpTrack.getTrackLength());
            usedTracks.Add(tmpTrack);
            restrictedTracks.Add(tmpTrack);
            trackPool.Remove(tmpTrack);
            PlayerController.instance.shouldShowObstacles = true;

        }
        // The scenery follows the oldest segment, so ChangeTrack can hide it when that segment is
        // recycled.
        WallObject.transform.parent = usedTracks[0].transform;
        BackgroungCityObj.transform.parent = usedTracks[0].transform;
        tutorialObjects.transform.parent = usedTracks[0].transform;
    }

    public void UpgradeLevel()
    {
        Debug.LogError("Upgrade called");
        // Derived from the current, possibly mid-tween, TrackSpeed; SetUpdate(true) makes the
        // one-second tween ignore Time.timeScale.
        targetSpeed = TrackSpeed - 5;
        DOTween.To(() => TrackSpeed, x => TrackSpeed = x, targetSpeed, 1).SetUpdate(true).SetEase(Ease.OutQuad);
        PlayerPrefs.SetInt("TargetSpeedCounter", 1);
        currentLevel++;
        // Incremented first, so calling this on the last level indexes past the end of
        // _levelTracks.
        currentLevelTracks = _levelTracks[currentLevel].trackList;

        trackPool.ForEach(x =>
        {
            x.gameObject.SetActive(false);
            x.transform.position = new Vector3(1000, 0, 0);
        });

        trackPool.Clear();

        restrictedTracks.Clear();
        // Visible segments from the old level are flagged so ChangeTrack parks them instead of
        // returning them to the new pool.
        usedTracks.ForEach(x =>
        {
            x.isOldTrack = true;
        });

        currentLevelTracks.ForEach(x =>
        {
            trackPool.Add(x);
            x.transform.position += new Vector3(1000, 0, 0);
            if (x.tag.Contains(Constants.RESTRICTED_TAG))
            {
                restrictedTracks.Add(x);
            }
        });

        trackPool.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
    }
    public void ChangeTrack()
    {
        Debug.Log("Change track Called");
        // The integer overload of Random.Range excludes its upper bound, so any pool index can be
        // chosen; an empty pool throws.
        Track track = trackPool[UnityEngine.Random.Range(0, trackPool.Count)];
        Debug.Log("track  " + track.gameObject.name);

        if (track.tag.Contains(Constants.RESTRICTED_TAG))
        {
            restrictedTracks.Add(track);
        }

        if (restrictedTracks.Contains(usedTracks[usedTracks.Count - 1]))
        {
            Debug.LogError("Restricted track detected!! " + usedTracks[usedTracks.Count - 1].tag);
            isRestricted = true;
        }

        isRestricted = false;
        track.gameObject.SetActive(true);
        track.transform.GetChild(0).gameObject.SetActive(true);

        Track lastTrack = usedTracks[usedTracks.Count - 1];

        // The new segment is placed after the newest one by adding the absolute local z of both
        // anchor points. For example, an endPoint at 25 and a startPoint at -25 put it 50 units
        // further along z.
        float endOffset = Mathf.Abs(lastTrack.endPoint.localPosition.z);
        float startOffset = Mathf.Abs(track.startPoint.localPosition.z);

        track.transform.position = lastTrack.transform.position + new Vector3(0, 0, endOffset + startOffset);

        // Once the oldest segment carries the wall and city, they are hidden before that segment
        // leaves view.
        if (usedTracks[0].transform == WallObject.transform.parent)
        {
            WallObject.SetActive(false);
            BackgroungCityObj.SetActive(false);
            tutorialObjects.SetActive(false);
        }

        if (usedTracks[0].transform == tutorialObjects.transform.parent)
        {
            tutorialObjects.SetActive(false);
        }
        // Old-level segments are parked at a fixed spot and dropped; current-level ones go back to
        // the pool shifted 1000 along x.
        if (usedTracks[0].isOldTrack == true)
        {
            usedTracks[0].gameObject.SetActive(false);
            usedTracks[0].transform.position = new Vector3(1000, 0, 0);

        }
        else
        {
            trackPool.Add(usedTracks[0]);
            usedTracks[0].gameObject.SetActive(false);
            usedTracks[0].transform.position += new Vector3(1000, 0, 0);
        }

        // Shifts the queue so its length stays constant while the picked segment leaves the pool.
        usedTracks.RemoveAt(0);
        usedTracks.Add(track);
        trackPool.Remove(track);
    }

    public Track getFirstTrack()
    {
        // Returns the newest, furthest-placed segment rather than the oldest.
        return usedTracks[usedTracks.Count - 1];
    }
    /// <summary>
    /// Restarts at level 0, clearing isOldTrack on that level's clones and appending to whatever
    /// trackPool and usedTracks already hold; only the tutorial objects are reparented and shown.
    /// </summary>
    public void TrackmanagerStart2()
    {
        currentLevel = 0;
        Vector3 bootPos = bootPosition;
        currentLevelTracks = _levelTracks[currentLevel].trackList;

        currentLevelTracks.ForEach(x =>
        {
            x.isOldTrack = false;
            trackPool.Add(x);
            x.transform.position += new Vector3(1000, 0, 0);
        });

        trackPool.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });

        for (int j = 0; j < MinimumtracksOnScreen; j++)
        {

            var tmpTrack = trackPool[0];

            tmpTrack.gameObject.SetActive(true);
            tmpTrack.transform.position = bootPos;

            bootPos += new Vector3(0, 0, tmpTrack.getTrackLength());
            usedTracks.Add(tmpTrack);
            trackPool.Remove(tmpTrack);
            PlayerController.instance.shouldShowObstacles = true;
        }
        tutorialObjects.transform.parent = usedTracks[0].transform;
        tutorialObjects.SetActive(true);
    }
    /// <summary>
    /// Repeats Awake's cloning, appending new level lists after those already in _levelTracks.
    /// </summary>
    public void TrackmanagerAwake2()
    {
        levelTracks.ForEach(x =>
        {
        GameObject holder = new GameObject("LevelTracks");
        holder.transform.position = Vector3.zero;
        var list = new TrackList();
        list.trackList = new List<Track>();
        x.trackList.ForEach(y =>
        {
            var copy = Instantiate(y);
            list.trackList.Add(copy);
            copy.transform.position += new Vector3(1000, 0, 0);
            copy.gameObject.SetActive(false);
            copy.transform.parent = holder.transform;
        });
        _levelTracks.Add(list);
    });
    }
}
