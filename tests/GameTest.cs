using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts a fresh player (empty PlayerPrefs, fixed Random seed) and drives the
    /// example's scenes with its typed commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> Log = new List<string>();
        protected readonly StringWriter Output = new StringWriter();

        protected GameTest()
        {
            DOTween.KillAll();
            ChartboostSDK.Chartboost.Reset();
            Scenes.Start(null);
            UnityEngine.Random.InitState(12345);
            Commands.Output = Output;
            EngineHost.Log = (type, message) => Log.Add(message);
        }

        /// <summary>Runs typed commands, one a line.</summary>
        protected void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Commands.Execute(line);
            }
        }

        /// <summary>Scene main without the tutorial, Play pressed, the run under way.</summary>
        protected void StartRun(string wait = "wait 1")
        {
            PlayerPrefs.SetInt("Tutorial", 0);
            Run("scene main", "wait 4", "click Play", wait);
        }

        /// <summary>Runs frame by frame until done, for at most some seconds.</summary>
        protected void RunUntil(Func<bool> done, float seconds = 3f)
        {
            for (int frame = 0; frame < seconds * 60f && !done(); frame++)
            {
                Run("wait 0.0167");
            }
        }

        /// <summary>Hides the obstacles on the road and spawns no more, for a run that must last.</summary>
        protected static void ClearTheRoad()
        {
            PlayerController.instance.shouldShowObstacles = false;
            foreach (Track track in TrackManager.instance.usedTracks)
            {
                track.Level1Obstacles.ForEach(obstacle => obstacle.SetActive(false));
            }
        }

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = FindObject(name);
            return go == null ? null : go.GetComponent<T>();
        }

        /// <summary>An object of the scene by name, active or not.</summary>
        protected static GameObject FindObject(string name)
        {
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                GameObject hit = Search(t.root, name);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }

        static GameObject Search(Transform t, string name)
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
            foreach (Transform child in t)
            {
                GameObject hit = Search(child, name);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }

        public void Dispose()
        {
            DOTween.KillAll();
            Commands.Output = Console.Out;
        }
    }
}
