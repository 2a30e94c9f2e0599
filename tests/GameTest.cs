using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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
        IWebProxy proxy;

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

        /// <summary>Runs frame by frame until done, for at most some seconds; tells whether it is done.</summary>
        protected bool RunUntil(Func<bool> done, float seconds = 3f)
        {
            for (int frame = 0; frame < seconds * 60f && !done(); frame++)
            {
                Run("wait 0.0167");
            }
            return done();
        }

        /// <summary>
        /// Hides the obstacles (and the vehicles, unless asked) on the pieces, laid or pooled, and
        /// spawns no more, for a run that must last.
        /// </summary>
        protected static void ClearTheRoad(bool vehicles = false)
        {
            PlayerController.instance.shouldShowObstacles = false;
            foreach (Track track in TrackManager.instance.usedTracks.Concat(TrackManager.instance.trackPool))
            {
                track.Level1Obstacles.ForEach(obstacle => obstacle.SetActive(false));
                track.vehicles.ForEach(vehicle => vehicle.SetActive(vehicles));
            }
        }

        /// <summary>
        /// Shows an object of the scene on a piece of road (scene main's newest if none), at x and
        /// at height y (its own if none), some metres ahead of the runner (behind if negative): the
        /// road brings it to him.
        /// </summary>
        protected static GameObject Ahead(GameObject thing, float x, float metres, float? y = null, Transform piece = null)
        {
            thing.transform.SetParent(piece ?? TrackManager.instance.getFirstTrack().transform);
            Vector3 at = thing.transform.position;
            thing.transform.position = new Vector3(x, y ?? at.y, GameObject.FindWithTag("Player").transform.position.z + metres);
            thing.SetActive(true);
            return thing;
        }

        protected static int Pref(string key, int value = 0)
        {
            return PlayerPrefs.GetInt(key, value);
        }

        /// <summary>Starts the time server on a free loopback port and points HttpClient at it.</summary>
        protected void UseTimeServer()
        {
            UseProxy(TimeServer.Start(0));
        }

        /// <summary>Points HttpClient at a closed loopback port: every request fails, as offline.</summary>
        protected void GoOffline()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            UseProxy(port);
        }

        void UseProxy(int port)
        {
            proxy = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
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
            if (proxy != null)
            {
                HttpClient.DefaultProxy = proxy;
                TimeServer.Stop();
            }
            DOTween.KillAll();
            Commands.Output = Console.Out;
        }
    }
}
