/*
 * xUnit tests drive the main scene through text commands passed to Run ("wait", "click", "swipe",
 * "scene") and then check on-screen panels, UI labels, PlayerPrefs values and log lines. Crash and
 * GameOverRun set up shared starting points: a run stopped at the revive popup, and a run carried
 * on to the game-over panel. Shown first treats a name as a direct child of the Canvas and only
 * then looks through the whole scene, so a panel wins over an object of the same name. State
 * passes between steps only through PlayerPrefs seeded before StartRun and through singletons such
 * as PlayerController.instance and TrackManager.instance. Those singletons are replaced whenever a
 * scene loads, so references must be read again after Home or "scene main".
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>Scene 1 "main" from a death to game over, pause, missions, the box in a run and the small parts (jobs J21 to J31).</summary>
    public class LifecycleTests : GameTest
    {
        /// <summary>
        /// This reads the singleton on every use instead of caching it, because Home and "scene
        /// main" swap in a new controller. Tests that need the old instance keep it in a local, as
        /// the pause and loading tests do.
        /// </summary>
        static PlayerController Player => PlayerController.instance;

        /// <summary>An obstacle of the scene ahead: he runs into it, and the revive popup comes up (1.1 s after the hit).</summary>
        void Crash()
        {
            // The obstacle comes from the current first track piece, so that piece must have at
            // least one Level1Obstacles entry. RunUntil then steps the game until the popup is
            // active, so callers resume exactly at the popup.
            Ahead(TrackManager.instance.getFirstTrack().Level1Obstacles[0], 0f, 6f, 0.5f);
            RunUntil(() => Shown("Revive"));
        }

        /// <summary>A run that ends on the game-over panel: the heart timer of 5 s has run out.</summary>
        void GameOverRun(string wait = "wait 1")
        {
            // The wait argument lengthens the run before the crash. The game-over test passes
            // "wait 2" before it checks that the coin total is not zero.
            StartRun(wait);
            Crash();
            // Crash returns when the popup appears, and the heart timer starts 0.1 s later and
            // lasts 5 s. So 5.3 s ends the timer with 0.2 s to spare.
            Run("wait 5.3");
            Assert.True(Shown("GameOver"));
        }

        /// <summary>Whether the panel (a child of the canvas) or else the object of that name is on screen.</summary>
        static bool Shown(string name)
        {
            // Transform.Find searches only direct children, or a slash path as in "Pause/Music",
            // so deeper names fall through to FindObject. activeInHierarchy is false whenever any
            // parent is inactive.
            Transform panel = GameObject.Find("Canvas").transform.Find(name);
            return (panel != null ? panel.gameObject : FindObject(name)).activeInHierarchy;
        }

        static string Text(string name) => Find<Text>(name).text;

        /// <summary>
        /// The shake is read as the camera's offset from its parent. With no shake this must be
        /// exactly 0, so any nonzero local offset counts as shaking.
        /// </summary>
        static float Shake => Camera.main.transform.localPosition.magnitude;

        // J21
        [Fact]
        public void RevivingWithHeartsDoublesTheCostUntilOnlyTheAdIsOffered()
        {
            // With six hearts, the first revive costs 2 and the second costs 4 because the cost
            // doubles. That leaves 6 - 2 - 4 = 0, so the third crash can offer only the ad.
            PlayerPrefs.SetInt("totalHeart", 6);
            StartRun();
            Crash();
            Assert.True(Shown("HeartRevive") && !Shown("AdRevive"));
            Assert.Equal("2 of 6", Text("HeartsNeeded") + " of " + Text("TotalLives"));
            Run("click UseHearts");
            Assert.Equal(4, Pref("totalHeart"));
            Assert.True(!Shown("Revive") && Shown("Gameplay") && TrackManager.instance.shouldMove);

            Run("wait 3.1");
            Crash();
            // The doubled cost of 4 equals the hearts that remain after the first revive.
            Assert.Equal("4", Text("HeartsNeeded"));
            Run("click UseHearts", "wait 3.1");
            Assert.Equal(0, Pref("totalHeart"));

            Crash();
            Assert.True(Shown("AdRevive") && !Shown("HeartRevive"));
        }

        // J21
        [Fact]
        public void TheHeartTimerEndsTheRunAndEveryFourthGameOverShowsTheCachedAd()
        {
            StartRun();
            // This counts OnGameEnded raises, which must rise by exactly one per game over. An
            // extra raise, for example on a revive, would break the equality below.
            int ended = 0;
            Player.OnGameEnded += () => ended++;
            for (int i = 1; i <= 4; i++)
            {
                Crash();
                // 4.8 s is just short of the 0.1 s delay plus the 5 s timer, so the popup must
                // still be up. The next 0.5 s takes the total to 5.3 s, past the timer.
                Run("wait 4.8");
                Assert.True(Shown("Revive") && !Shown("GameOver"));
                Run("wait 0.5");
                Assert.True(!Shown("Revive") && Shown("GameOver"));
                Assert.Equal(i, ended);
                // Log keeps every line, so this check only works because rounds 1 to 3 found no
                // such line and round 4 must produce it.
                Assert.Equal(i == 4, Log.Any(l => l.Contains("interstitial shown and closed at Game Over")));
                // The count wraps with the ad: it reads 1, 2, 3, then 0 after the fourth game
                // over.
                Assert.Equal(i % 4, Pref(Constants.GAMEOVER_COUNT));
                // Restart gives 3 s of shield.
                Run("click Restart", "wait 3.1");
            }
        }

        // J21
        [Fact]
        public void WatchingTheAdOfflineStopsTheTimerAndShowsTheInternetError()
        {
            // One heart is below the first revive cost of 2 seen in the hearts test, so WatchAd is
            // the button used.
            PlayerPrefs.SetInt("totalHeart", 1);
            GoOffline();
            StartRun();
            Crash();
            // 6 s is longer than the 5 s timer, so the game-over panel would appear unless the ad
            // stopped the countdown.
            Run("wait 0.5", "click WatchAd", "wait 6"); // the heart timer starts 0.1 s after the popup
            Assert.True(Shown("InternetError") && !Shown("GameOver"));
            Run("click Close");
            Assert.True(Shown("GameOver"));

            // Tapped before the heart timer starts, the countdown does not start during the ad either.
            StartRun();
            Crash();
            // No wait comes before the tap here, so the ad starts inside the 0.1 s before the
            // timer starts. 7 s again exceeds the timer.
            Run("click WatchAd", "wait 7");
            Assert.False(Shown("GameOver"));
        }

        // J22
        [Fact]
        public void GameOverShowsTheRunThenSharesAndReplays()
        {
            GameOverRun("wait 2");
            Assert.Equal(((int)Player.Score).ToString(), Text("FinalScore"));
            // On a fresh profile, this first run's score becomes the high score, so both labels
            // must match.
            Assert.Equal(Text("FinalScore"), Text("FinalHighScore"));
            Assert.Equal(Pref("totalCoin").ToString(), Text("FinalCoins"));
            Assert.NotEqual("0", Text("FinalCoins"));
            // 3 is the diamond total a new profile starts with, the same value the shop tests rely
            // on.
            Assert.Equal("3", Text("FinalDiamonds"));
            Run("click Share");
            Assert.Contains(Log, l => l.StartsWith("FB.ShareLink") && l.Contains("My Highest Score is: " + Text("FinalHighScore")));
            Run("click Replay", "wait 0.1");
            Assert.Contains("scene: start", Example.Commands.Screen());
        }

        // J22, with J25's box
        [Fact]
        public void GameOverHomeWithAWonBoxOpensItAndATapGivesAPrize()
        {
            StartRun();
            // A fresh copy of the box prefab is placed in the run so that it is collected before
            // the crash.
            Ahead(Object.Instantiate(TrackManager.instance.mysterbox_prefab), 0f, 6f, 1f);
            Crash();
            Run("wait 5.3", "click Home");
            Assert.True(Shown("BoxPanel"));
            // Collecting sets prizeValue to 1, as the box-date test shows, and reaching the box
            // panel has already spent it.
            Assert.Equal(0, Pref("prizeValue"));
            Run("wait 1.1", "tap");
            Assert.False(Shown("BoxPanel"));
            // Any of three prizes may come, each checked against the starting totals. Coins add at
            // least 200, diamonds go from 3 to 6, and hearts go from 3 to 4.
            Assert.True(Shown("CoinPrize") && Pref("totalCoin") >= 200 || Shown("DiamondPrize") && Pref("totalDiamond") == 6 || Shown("LifePrize") && Pref("totalHeart") == 4);
        }

        // J23, J30
        [Fact]
        public void PauseFreezesTheRunShowsItsTotalsTogglesSoundAndResumes()
        {
            // Totals that differ from the defaults (5 hearts, 7 diamonds) show that the pause
            // labels read the prefs.
            PlayerPrefs.SetInt("totalHeart", 5);
            PlayerPrefs.SetInt("totalDiamond", 7);
            StartRun();
            Run("click Pause", "wait 0.5");
            // Score and road position are taken after pausing. With timeScale at 0, both must be
            // unchanged a second later.
            float score = Player.Score, road = TrackManager.instance.usedTracks[0].transform.position.z;
            Run("wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal((score, road), (Player.Score, TrackManager.instance.usedTracks[0].transform.position.z));
            Assert.True(Shown("Pause") && !Shown("Gameplay"));
            Assert.Equal(((int)score).ToString(), Text("PauseScore"));
            Assert.Equal(Pref("HighScore").ToString(), Text("PauseHighScore"));
            Assert.Equal("5 7", Text("PauseLives") + " " + Text("PauseDiamonds"));
            Assert.Equal(Pref("totalCoin").ToString(), Text("PauseCoins"));
            Assert.Equal("collect " + Pref("mis_Coin") + "/200 coins", Text("Mission1"));
            Assert.Equal("PickUP 0/5 Powerups", Text("Mission2"));
            // The mission text rounds the score while PauseScore truncates it. For a score of
            // 12.6, Mission3 shows 13 and PauseScore shows 12.
            Assert.Equal("Score " + (int)Math.Round(score) + "/5000 points in total", Text("Mission3"));

            // Both toggles take the same path: the pref is the lowercased button name ("music",
            // "volume"), and the sprite name ends in On or Off.
            foreach (string setting in new[] { "Music", "Volume" })
            {
                Image icon = GameObject.Find("Canvas").transform.Find("Pause/" + setting).GetComponent<Image>();
                Assert.Equal(setting + "On", icon.sprite.name);
                Run("click " + setting, "wait 0.1");
                Assert.Equal(0, Pref(setting.ToLowerInvariant()));
                Assert.Equal(setting + "Off", icon.sprite.name);
                Run("click " + setting, "wait 0.1");
                Assert.Equal(1, Pref(setting.ToLowerInvariant()));
                Assert.Equal(setting + "On", icon.sprite.name);
            }

            Run("click Resume", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(!Shown("Pause") && Shown("Gameplay") && Player.Score > score);

            // Home from pause reloads the scene, so Player must become a new instance afterwards.
            // timeScale must also come back to 1 even though the pause had set it to 0.
            PlayerController before = Player;
            Run("click Pause", "wait 0.5", "click Home", "wait 0.1");
            Assert.NotSame(before, Player);
            Assert.Equal(1f, Time.timeScale);
        }

        // J24
        [Fact]
        public void CompletingAllThreeMissionsRaisesTargetsAndChoosesThreeNewOnes()
        {
            // Each mission sits one step short of its target: 199 of 200 coins, 39 of 40 jumps and
            // 39 of 40 slides. The middle tuple field is the MissionList index that is checked
            // after the refresh.
            foreach (var (slot, mission, counter, done) in new[] { (1, 0, "mis_Coin", 199), (2, 3, "mis_jump", 39), (3, 4, "mis_slide", 39) })
            {
                PlayerPrefs.SetInt("mission" + slot, mission);
                PlayerPrefs.SetInt(counter, done);
            }
            StartRun();
            Assert.True(Shown("Mission1Done") && !Shown("Mission1Open") && Shown("MissionMessage"));
            Assert.Equal("collect 200 coins", Text("MissionCompleted"));
            Assert.Equal(0, Pref("M2complete"));

            // This swipe up is the 40th jump and completes mission 2. The swipe down that follows
            // is the 40th slide, which completes all three and triggers the refresh.
            Run("swipe up");
            Assert.Equal(1, Pref("M2complete"));
            Run("swipe down");
            missions m = missions.MisInstancse;
            // Each completed target doubles (200 to 400, 40 to 80), both on the missions instance
            // and in the ach_ prefs.
            Assert.Equal(new[] { 400, 80, 80 }, new[] { m.MissionList[0], m.MissionList[3], m.MissionList[4] });
            Assert.Equal(new[] { 400, 80, 80 }, new[] { Pref("ach_coin"), Pref("ach_jump"), Pref("ach_slide") });
            int[] chosen = { Pref("mission1"), Pref("mission2"), Pref("mission3") };
            Assert.Equal(chosen, new[] { m.mission1, m.mission2, m.mission3 });
            // The three new missions must be different indices within 0 to 10, and they must match
            // between prefs and the instance.
            Assert.True(chosen.Distinct().Count() == 3 && chosen.All(c => c >= 0 && c <= 10));
            Assert.Equal(0, Pref("M1complete") + Pref("M2complete") + Pref("M3complete") + Pref("mis_jump") + Pref("mis_slide"));
            Assert.True(Shown("Mission1Open") && !Shown("Mission1Done"));
        }

        // J25
        [Fact]
        public void ABoxCollectedInARunIsSavedWithTheServersDateAndComesBackTheNextDay()
        {
            UseTimeServer();
            StartRun();
            Ahead(Object.Instantiate(TrackManager.instance.mysterbox_prefab), 0f, 60f, 1f);
            // Two boxes are placed at different distances and the near one is collected. No active
            // object may keep the box tag afterwards, so the far copy must be removed as well.
            Ahead(Object.Instantiate(TrackManager.instance.mysterbox_prefab), 0f, 6f, 1f);
            Run("wait 0.5");
            // Now is read after the collection, so Totalsec must fall within the 5 s before it.
            DateTime now = DateTime.Now;
            Assert.Equal(1, Pref("prizeValue"));
            Assert.Equal(1, Pref("BoxFlag"));
            Assert.Equal(new[] { now.Day, now.Month, now.Year }, new[] { Pref("GetBoxDate"), Pref("BoxMonth"), Pref("BoxYear") });
            Assert.InRange(Pref("Totalsec"), (int)now.TimeOfDay.TotalSeconds - 5, (int)now.TimeOfDay.TotalSeconds);
            Assert.Empty(GameObject.FindGameObjectsWithTag(Constants.BOX_POWER_TAG));

            // Collected today: the box stays taken on the next start.
            Run("scene main", "wait 1");
            Assert.Equal(1, Pref("BoxFlag"));

            // Collected yesterday, at an earlier time of day: a new box may come.
            DateTime yesterday = now.AddDays(-1);
            // Day, month and year are taken from AddDays(-1), so a month or year boundary comes
            // out right.
            PlayerPrefs.SetInt("GetBoxDate", yesterday.Day);
            PlayerPrefs.SetInt("BoxMonth", yesterday.Month);
            PlayerPrefs.SetInt("BoxYear", yesterday.Year);
            // Math.Max keeps the time of day from going below 0 in the first minute after
            // midnight.
            PlayerPrefs.SetInt("Totalsec", Math.Max(0, (int)now.TimeOfDay.TotalSeconds - 60));
            Run("scene main", "wait 1");
            Assert.Equal(0, Pref("BoxFlag"));
        }

        // J26
        [Fact]
        public void RestartAfterLevelTwoLaysTheRoadAgainAndStartsANewRun()
        {
            StartRun("wait 0.5");
            ClearTheRoad();
            // RunUntil returns whether the condition held within the 11 s limit.
            Assert.True(RunUntil(() => Player.currentDifficultyLevel == 2, 11f));
            Crash();
            Run("wait 5.3");
            Assert.NotEqual("0", Text("FinalCoins"));
            Run("click Restart");
            Assert.True(!Shown("GameOver") && Shown("Gameplay"));
            Assert.Equal(0f, Player.Score);
            Assert.Equal("0", Text("Coins"));
            Assert.Equal(new Vector3(0f, 0f, 0.5f), Player.transform.position);
            // Restart lays the four starting pieces again, the first at z = -10.
            Assert.Equal(4, TrackManager.instance.usedTracks.Count);
            Assert.Equal(-10f, TrackManager.instance.usedTracks[0].transform.position.z);
            Run("wait 1");
            Assert.True(Player.Score > 1f && TrackManager.instance.shouldMove);
            // One second later the first piece is behind -20, more than 10 units from where it was
            // laid.
            Assert.True(TrackManager.instance.usedTracks[0].transform.position.z < -20f);
            // The pieces of the first level come back to the pool: the road is still laid ahead after several changes.
            ClearTheRoad();
            Run("wait 8");
            Assert.True(TrackManager.instance.getFirstTrack().transform.position.z > Player.transform.position.z + 50f);
            // Errors reach the test only as log lines, so the test scans the log instead of
            // expecting a throw.
            Assert.DoesNotContain(Log, l => l.Contains("ArgumentOutOfRangeException"));
        }

        // J27
        [Fact]
        public void GameOverHomeShowsTheLoadingScreenWhileTheMainSceneLoads()
        {
            GameOverRun();
            PlayerController before = Player;
            Run("click Home");
            // This is checked right after the click with no wait, because 0.1 s later the new
            // scene has replaced the loading screen.
            Assert.True(Shown("LoadingScreen"));
            Run("wait 0.1");
            Assert.NotSame(before, Player);
            Assert.Contains("scene: main", Example.Commands.Screen());
        }

        // J28
        [Fact]
        public void TheRoadBendsEveryFortySecondsOverFifteen()
        {
            // The time is taken before StartRun, so every checkpoint below counts from the scene
            // load.
            float loaded = Time.time;
            StartRun();
            ClearTheRoad();
            CurvedWorld_Controller world = Object.FindObjectOfType<CurvedWorld_Controller>();
            // The lambda counts again on each call because Log keeps growing.
            Func<int> bends = () => Log.Count(l => l == "Curve happening");
            // Randomize runs 1 s after the load, then every 40 s; each bend takes 15 s, and Play
            // does not cut it short.
            RunUntil(() => Time.time > loaded + 8.5f, 20f);
            Assert.Equal(1, bends());
            // At 8.5 s the first bend, begun at 1 s, is about halfway through its 15 s. So x must
            // be partway, between 0.1 and 1.9.
            Assert.InRange(Mathf.Abs(world.GetBend().x), 0.1f, 1.9f);
            RunUntil(() => Time.time > loaded + 16.2f, 20f);
            Vector3 bend = world.GetBend();
            // After 1 + 15 = 16 s the bend has reached full size. Its x and y signs are random, so
            // their magnitudes are compared, and z stays 0.
            Assert.Equal(new Vector3(2f, 2f, 0f), new Vector3(Mathf.Abs(bend.x), Mathf.Abs(bend.y), bend.z));
            // The checkpoints fall on either side of the next Randomize calls: 40.9 and 41.1 s for
            // the second bend, then 80.9 and 81.1 s for the third.
            RunUntil(() => Time.time > loaded + 40.9f, 60f);
            Assert.Equal(1, bends());
            Run("wait 0.2");
            Assert.Equal(2, bends());
            RunUntil(() => Time.time > loaded + 80.9f, 60f);
            Assert.Equal(2, bends());
            Run("wait 0.2");
            Assert.Equal(3, bends());
        }

        // J29
        [Fact]
        public void TheCameraFollowsHoldsItsViewAndShakesNearVehiclesAndInZones()
        {
            StartRun();
            Assert.Equal(0f, Shake);
            // 30 must be put back to 60 within 0.1 s, so the view angle is enforced while the run
            // goes on.
            Camera.main.fieldOfView = 30f;
            Run("wait 0.1");
            Assert.Equal(60f, Camera.main.fieldOfView);
            Run("swipe left", "wait 0.6");
            Transform rig = Camera.main.transform.parent;
            // After the lane change the rig follows to an x between -2.6 and -2.3 and stays about
            // 14 units behind the runner.
            Assert.InRange(rig.position.x, -2.6f, -2.3f);
            Assert.InRange(rig.position.z, Player.transform.position.z - 14.2f, Player.transform.position.z - 13.8f);
            RunUntil(() => Shake > 0.01f, 2f);
            Assert.True(Shake > 0.01f, "a jeep passing shakes the camera");

            // A second run starts from zero shake before a ShakeOnTrigger zone is moved in front
            // of the runner.
            StartRun("wait 0.5");
            Assert.Equal(0f, Shake);
            Ahead(Object.FindObjectOfType<ShakeOnTrigger>().gameObject, 0f, 3f, 1f);
            RunUntil(() => Shake > 0.01f, 1f);
            Assert.True(Shake > 0.01f, "a shake zone shakes the camera");
        }

        // J30
        [Fact]
        public void MusicPlaysWhenOnAndEffectsOverlapDuckingItUnlessTheVolumeIsOff()
        {
            // 0 is the value the tutorial test leaves once the tutorial is done, so Play starts
            // the run directly.
            PlayerPrefs.SetInt("Tutorial", 0);
            Run("scene main", "wait 4");
            AudioManager audio = AudioManager.Instance;
            Assert.True(audio.bgmusic.isPlaying && audio.bgmusic.volume == 1f);
            Run("click Play");
            Assert.True(Object.FindObjectsOfType<AudioSource>().Count(a => a.name == "AudioObject" && a.isPlaying) >= 2);
            // While the effects play, the music is ducked from 1 to 0.3.
            Assert.Equal(0.3f, audio.bgmusic.volume);
            Run("wait 1");

            // With both prefs at 0, the music must neither play nor be ducked, and the effect
            // sources exist but stay silent.
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.SetInt("volume", 0);
            Run("scene main", "wait 4", "click Play");
            audio = AudioManager.Instance;
            Assert.False(audio.bgmusic.isPlaying || audio.bgmusic.volume < 1f);
            AudioSource[] effects = Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "AudioObject").ToArray();
            Assert.True(effects.Length >= 2 && !effects.Any(a => a.isPlaying));
        }

        // J31
        [Fact]
        public void SmallPartsSpinRestoreTrailAndTurnInsideOut()
        {
            StartRun("wait 0.2");
            // Pickups spin, each copy from its own random angle.
            rotation pickup = Object.FindObjectsOfType<rotation>().First(r => r.GetComponent<randomParticleRotation>() != null);
            float angle = pickup.transform.localEulerAngles.y;
            Run("wait 0.1");
            Assert.NotEqual(angle, pickup.transform.localEulerAngles.y);
            // More than one distinct angle among the copies shows that each one starts from its
            // own random angle.
            Assert.True(Object.FindObjectsOfType<randomParticleRotation>().Select(p => p.transform.localEulerAngles.y).Distinct().Count() > 1);

            // The first new piece is the underpass, whose roof mesh is turned inside out.
            RunUntil(() => Object.FindObjectOfType<ReverseNormals>() != null);
            GameObject roof = Object.FindObjectOfType<ReverseNormals>().gameObject;
            Mesh mesh = roof.GetComponent<MeshFilter>().mesh;
            Assert.Equal(Example.Build.Cube("cube").normals.Select(n => -n), mesh.normals);
            Assert.Equal(new[] { 2, 0, 1 }, mesh.GetTriangles(0).Take(3));
            // The collider shares the very same mesh instance, so collisions use the faces that
            // were turned inside out.
            Assert.Same(mesh, roof.GetComponent<MeshCollider>().sharedMesh);

            // Fly coins taken in an earlier flight are back in the next.
            Array.ForEach(Player.flyCoins, g => g.GetComponent<FlyBricks>().bricks[0].GetComponent<MeshRenderer>().enabled = false);
            Ahead(Object.Instantiate(FindObject(Constants.FLY_POWER_TAG)), 0f, 4f, 1f);
            RunUntil(() => Player.isFlying);
            // Single requires that exactly one fly coin group is active during a flight.
            Assert.All(Player.flyCoins.Single(g => g.activeSelf).GetComponent<FlyBricks>().bricks, b => Assert.True(b.GetComponent<MeshRenderer>().enabled));

            // A brick told to follow trails the runner, one up and one behind.
            GameObject brick = Ahead(TrackManager.instance.getFirstTrack().bricks[0], 0f, -4f, 0.5f);
            brick.GetComponent<BricksFollow>().startFollow();
            Run("wait 0.5");
            Assert.True(Vector3.Distance(Player.transform.position + new Vector3(0f, 1f, -1f), brick.transform.position) < 0.5f);

            Assert.True(Find<HomePanel>("HomePanel").IsSameOrSubclassOf<UIPanel>());
            Assert.False(Find<HomePanel>("HomePanel").IsSameOrSubclassOf<Button>());
        }
    }
}
