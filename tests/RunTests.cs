/*
 * Drives scene 1's runner frame by frame and checks its rules by reading live singletons and saved
 * PlayerPrefs counters. Each test starts a run with StartClearRun, moves one of the pieces' own
 * objects in front of the runner with Ahead, feeds input and waits through Run or RunUntil, then
 * asserts on the player, road and UI. All finds objects on the road pieces or in the pool.
 * BrickPitches watches the sounds started frame by frame. The static properties are read again on
 * every use, so they always follow the instances of the run the current test started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Scene 1's run (jobs J12 to J20) and its rules: hits, bumps, shield, coin pitch, levels, boxes.</summary>
    public class RunTests : GameTest
    {
        /// <summary>
        /// Each property reads the current instance on every use; X is the runner's world x, which
        /// the lane tests compare with -2.5, 0 and 2.5.
        /// </summary>
        static PlayerController Player => PlayerController.instance;
        static TrackManager Road => TrackManager.instance;
        /// <summary>
        /// Running goes false when a hit ends the run, so the tests use it as the check that the
        /// runner is still alive.
        /// </summary>
        static bool Running => Road.shouldMove;
        static float X => Player.transform.position.x;

        /// <summary>A run past the tutorial, 0.5 s in, with no obstacles (nor vehicles) on the road or laid later.</summary>
        void StartClearRun(bool vehicles = false)
        {
            StartRun("wait 0.5");
            // The vehicles test passes true and then finds a piece named with "vehicle" among the
            // used tracks, so this flag decides whether that content is kept.
            ClearTheRoad(vehicles);
        }

        /// <summary>The pieces' objects of that name, on the road or in the pool.</summary>
        static GameObject[] All(string name)
        {
            // Joins the pieces on the road with the pooled ones and searches every descendant,
            // including inactive ones (the true argument), so a piece not yet laid still yields
            // objects. The order is usedTracks first, then trackPool, each in hierarchy order.
            // Callers take [0] or Last(), which throw when no object has that name.
            return Road.usedTracks.Concat(Road.trackPool).SelectMany(t => t.GetComponentsInChildren<Transform>(true))
                .Where(t => t.name == name).Select(t => t.gameObject).ToArray();
        }

        /// <summary>Runs the frames of that time and returns the pitch of each brick sound started, in order.</summary>
        static List<float> BrickPitches(float seconds)
        {
            // Seeds the set with every AudioSource that already exists, so only sources that
            // appear after this call count as started sounds.
            HashSet<AudioSource> seen = new HashSet<AudioSource>(UnityEngine.Object.FindObjectsOfType<AudioSource>());
            List<float> pitches = new List<float>();
            // The loop runs 60 frames per second asked for, so 4.5 s gives 270 frames and 7 s
            // gives 420.
            for (int i = 0; i < seconds * 60; i++)
            {
                EngineHost.Frame();
                // seen.Add returns true only for a source not met before, so this one Where both
                // filters and records it. Each new source is read once, on the frame it first
                // appears.
                foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(seen.Add))
                {
                    // A source with no clip is skipped, and only clips named brick count; the
                    // pitch is the one set on that first frame.
                    if (s.clip != null && s.clip.name == "brick")
                    {
                        pitches.Add(s.pitch);
                    }
                }
            }
            return pitches;
        }

        /// <summary>An obstacle in the right lane about level with the runner, and a move right into its side.</summary>
        void MoveRightInto(GameObject obstacle)
        {
            // Putting the obstacle one lane to the side and 1.2 ahead places it beside the runner,
            // so the move right strikes its side rather than its front. The 0.6 s wait gives the
            // lane change time to reach it.
            Ahead(obstacle, Example.MainScene.Lane, 1.2f);
            Run("key RightArrow", "wait 0.6");
        }

        [Fact]
        public void SwipesAndArrowsChangeLaneJumpAndSlide()
        {
            StartClearRun();
            Run("swipe left", "wait 0.5");
            Assert.Equal(-2.5f, X, 2);
            Run("swipe left", "wait 0.5");
            Assert.Equal(-2.5f, X, 2);
            // From -2.5, three moves right: the first reaches 0, the second 2.5, and the third is
            // past the edge, so x stays at 2.5 in RIGHT_LANE.
            Run("key RightArrow", "wait 0.5", "swipe right", "wait 0.5", "key RightArrow", "wait 0.5");
            Assert.Equal(2.5f, X, 2);
            Assert.Equal(PlayerController.PlayerPosition.RIGHT_LANE, Player.currentLane);

            Run("swipe up");
            Assert.True(Player.m_Animation.IsPlaying(Constants.JUMP_HURDLE));
            // The 0.6 s wait lets the jump finish before the slide is asked for; the jump and
            // slide counters are saved once each.
            Run("wait 0.6", "swipe down");
            Assert.True(Player.m_Animation.IsPlaying(Constants.SLIDE));
            Assert.Equal(1, PlayerPrefs.GetInt("mis_jump"));
            Assert.Equal(1, PlayerPrefs.GetInt("mis_slide"));
        }

        [Fact]
        public void UnderpassDipsTheCameraAndBlocksSideMovesButTheGateDoesNot()
        {
            StartClearRun();
            Transform camera = Camera.main.transform;
            // RunUntil returns whether its condition came true in time. The first dip still lets
            // the left swipe through and goes below -2.5. The second dip keeps x at 0 until the
            // camera is back near zero.
            Assert.True(RunUntil(() => camera.localPosition.y < -0.5f, 9f));
            Run("swipe left", "wait 0.3");
            Assert.Equal(-2.5f, X, 1);
            Assert.True(camera.localPosition.y < -2.5f);
            Assert.True(RunUntil(() => camera.localPosition.y > -0.01f, 2f));
            Run("key RightArrow", "wait 0.5");

            Assert.True(RunUntil(() => camera.localPosition.y < -0.5f, 4f));
            Run("swipe left", "wait 0.2");
            Assert.Equal(0f, X, 2);
            Assert.True(RunUntil(() => camera.localPosition.y > -0.01f, 2f));
            Run("swipe left", "wait 0.5");
            Assert.Equal(-2.5f, X, 2);
        }

        [Fact]
        public void DoubleTapRidesTheBuffaloWhichCollectsCoinsUntilAHitThrowsTheRiderOff()
        {
            StartClearRun();
            // One double tap mounts the buffalo and spends one stored ride, leaving 9 on screen
            // and in totalBuffalo.
            Run("doubletap", "wait 1");
            Assert.True(Player.isPlayerRidingBuffalo);
            Assert.Equal(0f, Player.Buffalo.transform.localPosition.z, 2);
            Assert.Equal("9", GamePlayUIController.instance.GPbuffalotext.text);
            Assert.Equal(9, PlayerPrefs.GetInt("totalBuffalo"));

            // A brick that the wider buffalo touches and the runner does not.
            int coins = GamePlayUIController.instance.coinscollected;
            Ahead(All("Brick").Last(), 0.85f, 3f);
            Run("wait 0.3");
            // The coin count must rise by exactly one, because the brick sits at x 0.85, off the
            // runner's line.
            Assert.Equal(coins + 1, GamePlayUIController.instance.coinscollected);

            // Each ride's hit throws the rider off once, and the run goes on.
            for (int ride = 1; ride <= 2; ride++)
            {
                if (ride == 2)
                {
                    // Before the second ride, 1.5 s passes after the first throw-off, then a new
                    // double tap mounts again.
                    Run("wait 1.5", "doubletap", "wait 1");
                }
                Assert.True(Player.isPlayerRidingBuffalo);
                // Each ride meets the same first barrier straight ahead. The run must keep going,
                // and the buffalo must carry no PlayerCollisionsNew component after either
                // throw-off.
                Ahead(All("barrier")[0], 0f, 4f);
                Run("wait 0.5");
                Assert.False(Player.isPlayerRidingBuffalo);
                Assert.True(Running);
                Assert.Null(Player.Buffalo.GetComponent<PlayerCollisionsNew>());
            }
            // Log holds the messages seen during the test, so an exception raised by either
            // throw-off fails it.
            Assert.DoesNotContain(Log, l => l.Contains("NullReferenceException"));

            // With totalBuffalo at 0, a double tap no longer mounts.
            PlayerPrefs.SetInt("totalBuffalo", 0);
            Run("wait 1.5", "doubletap", "wait 1");
            Assert.False(Player.isPlayerRidingBuffalo);
        }

        [Fact]
        public void ScoreGrowsWithTimeAndLevelAndTheHighScoreIsSavedAndShown()
        {
            StartClearRun();
            float start = Player.Score;
            Run("wait 1");
            float firstLevel = Player.Score - start;
            // 1 plus level / 1.5 a second, whatever the frame rate.
            Assert.InRange(firstLevel, 1.6f, 1.75f);
            Assert.True(RunUntil(() => Player.currentDifficultyLevel == 2, 10f));
            start = Player.Score;
            Run("wait 1");
            // Traced with the rate in the comment above: level 1 gives 1 + 1/1.5 ≈ 1.667 per
            // second, and level 2 gives 1 + 2/1.5 ≈ 2.333, a ratio of 1.4. That is why the second
            // second must fall between 1.35 and 1.45 times the first.
            Assert.InRange(Player.Score - start, firstLevel * 1.35f, firstLevel * 1.45f);
            int score = (int)Player.Score;
            // The HUD shows the score truncated to an int, and HighScore already holds that value
            // during the run.
            Assert.Equal(score.ToString(), GamePlayUIController.instance.score.text);
            Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));

            // Loading the main scene and waiting 4 s lets its HighScore text show the saved best.
            Run("scene main", "wait 4");
            Assert.Equal(score.ToString(), Find<UnityEngine.UI.Text>("HighScore").text);
        }

        [Fact]
        public void BricksCountAsCoinsWithARisingPitchThatWraps()
        {
            StartClearRun();
            int coins = GamePlayUIController.instance.coinscollected;
            int total = PlayerPrefs.GetInt("totalCoin");
            List<float> pitches = BrickPitches(4.5f);
            int n = pitches.Count;
            // 4.5 s of running meets 12 to 20 bricks. Each brick is one coin, so the HUD,
            // totalCoin and mis_Coin all rise by that count n.
            Assert.InRange(n, 12, 20);
            Assert.Equal((coins + n).ToString(), GamePlayUIController.instance.GPcointext.text);
            Assert.Equal(total + n, PlayerPrefs.GetInt("totalCoin"));
            Assert.Equal(total + n, PlayerPrefs.GetInt("mis_Coin"));
            float[] steps = AudioManager.Instance.array;
            int first = Array.IndexOf(steps, pitches[0]);
            // Pitches come from AudioManager.Instance.array, starting at the first brick's step
            // and advancing one step per brick, wrapping by index modulo the length. With eight
            // steps and a first index of 6, for example, the order would be steps 6, 7, 0, 1 and
            // so on.
            Assert.Equal(Enumerable.Range(first, n).Select(i => steps[i % steps.Length]), pitches);
        }

        [Fact]
        public void CoinPitchResetsThreeSecondsAfterTheLastCoinOfAStreak()
        {
            StartClearRun();
            // One brick more between the pieces' streaks of six, so a streak ends away from the first pitch.
            Ahead(All("Brick").Last(), 0f, 30f);
            List<float> pitches = BrickPitches(7f);
            float[] steps = AudioManager.Instance.array;
            // (first index + count) mod length is the step the next brick would take. Requiring it
            // to be non-zero ensures the streak stopped away from steps[0], so the reset below can
            // be seen.
            Assert.NotEqual(0, (Array.IndexOf(steps, pitches[0]) + pitches.Count) % steps.Length);

            // The pause spans 3.2 s between the streak's last brick and the next one; after
            // Resume, the first brick sounds steps[0].
            Run("click Pause", "wait 3.2", "click Resume");
            pitches = BrickPitches(3f);
            Assert.Equal(steps[0], pitches[0]);
        }

        [Fact]
        public void PickupsGiveMagnetHeartBurgerAndFlyAndComeBack()
        {
            StartClearRun();
            GameObject samosa = Ahead(All(Constants.SAMOSA_POWER_TAG)[0], 0f, 3f);
            Ahead(All(Constants.HEART_POWER_TAG)[0], 0f, 6f);
            Ahead(All(Constants.BURGER_POWER_TAG)[0], 0f, 8f);
            Run("wait 0.5");
            // The taken samosa is hidden. The magnet shows as the runner's coinCollider child
            // being active, and the heart brings totalHeart to 4.
            Assert.False(samosa.activeSelf);
            Assert.True(Player.transform.Find("coinCollider").gameObject.activeSelf);
            Assert.Equal(4, PlayerPrefs.GetInt("totalHeart"));
            Run("wait 0.8");
            // 0.8 s later the samosa object is active again, and the road speed reads -15.
            Assert.True(samosa.activeSelf);
            Assert.Equal(-15f, Road.TrackSpeed, 1);

            // The magnet takes a brick from the next lane.
            GameObject brick = Ahead(All("Brick").Last(), Example.MainScene.Lane, 4f);
            Run("wait 0.5");
            // A brick taken by the magnet has its BoxCollider disabled rather than the object
            // hidden.
            Assert.False(brick.GetComponent<BoxCollider>().enabled);
            // It meets only bricks: a vehicle passing in the next lane does not kill.
            Ahead(All("Jeep")[0], Example.MainScene.Lane, 5f);
            Run("wait 0.6");
            Assert.True(Running);

            Ahead(All(Constants.FLY_POWER_TAG)[0], 0f, 3f);
            Run("wait 1");
            Assert.True(Player.isFlying);
            Assert.Equal(10f, Player.transform.position.y, 1);
            // The flight holds the runner at y 10. Six seconds after the fly pickup it is back at
            // y 0 and shielded. Each pickup's counter is 1, and mis_power counts all four.
            Run("wait 5");
            Assert.False(Player.isFlying);
            Assert.Equal(0f, Player.transform.position.y, 1);
            Assert.True(Player.isShieldActive);
            foreach (string counter in new[] { "mis_samosa", "mis_heart", "mis_burger", "mis_fly" })
            {
                Assert.Equal(1, PlayerPrefs.GetInt(counter));
            }
            Assert.Equal(4, PlayerPrefs.GetInt("mis_power"));
        }

        [Fact]
        public void TheRoadIsStillLaidAheadAfterTheLongestFlight()
        {
            // flyTime is set before the run starts, and the end of the flight is given 14 s.
            PlayerPrefs.SetInt("flyTime", 13);
            StartClearRun();
            Ahead(All(Constants.FLY_POWER_TAG)[0], 0f, 3f);
            Assert.True(RunUntil(() => Player.isFlying, 1f));
            Assert.True(RunUntil(() => !Player.isFlying, 14f));
            // The front piece must still lie more than 50 units beyond the runner, so pieces kept
            // being laid during the flight.
            Assert.True(Road.getFirstTrack().transform.position.z > Player.transform.position.z + 50f);
        }

        [Fact]
        public void ShieldAbsorbsAHit()
        {
            StartClearRun();
            Ahead(All(Constants.SHIELD_POWER_TAG)[0], 0f, 3f);
            Ahead(All("barrier")[0], 0f, 8f);
            // Within 0.8 s the runner takes the shield and then meets the barrier. The run goes
            // on, the shield is still reported active, and the hit is recorded for the shield
            // mission.
            Run("wait 0.8");
            Assert.True(Player.isShieldActive);
            Assert.True(Running);
            Assert.True(missions.MisInstancse.hitWithShield);
            Assert.Equal(1, PlayerPrefs.GetInt("mis_shield"));
        }

        [Fact]
        public void SideHitBumpsAndFrontHitKills()
        {
            StartClearRun();
            // The buffalo drops back first; a bump with it close kills.
            Run("wait 6");
            MoveRightInto(All("pit")[0]);
            // The side hit leaves the runner in the middle lane at x 0 with the run going, while
            // the buffalo's local z stays above -19.
            Assert.Equal(0f, X, 2);
            Assert.Equal(PlayerController.PlayerPosition.MIDDLE, Player.currentLane);
            Assert.True(Running);
            Assert.True(Player.Buffalo.transform.localPosition.z > -19f);

            // A vehicle from the front: DieWithMovingVehicle.
            Ahead(All("Jeep")[0], 0f, 5f);
            Run("wait 0.5");
            Assert.False(Running);
            Assert.True(Player.m_Animation.IsPlaying(Constants.VEHICLE_HIT));
            // 2.5 s after the vehicle hit, the revive popup is showing.
            Run("wait 2.5");
            Assert.True(GamePlayUIController.instance.revivingPopupScreen.gameObject.activeSelf);
        }

        [Fact]
        public void SecondBumpWithTheBuffaloCloseKillsWithTheBuffalo()
        {
            StartClearRun();
            Run("wait 6");
            GameObject pit = All("pit")[0];
            MoveRightInto(pit);
            // The second side hit comes 1 s after the first. It ends the run, hides the buffalo,
            // plays BUFF_HIT, and shows the revive popup 3 s later.
            Run("wait 1");
            MoveRightInto(pit);
            Assert.False(Running);
            Assert.False(Player.Buffalo.gameObject.activeSelf);
            Assert.True(Player.m_Animation.IsPlaying(Constants.BUFF_HIT));
            Run("wait 3");
            Assert.True(GamePlayUIController.instance.revivingPopupScreen.gameObject.activeSelf);
        }

        [Fact]
        public void VehiclesStartOnTheirTriggersFourLegsKillFromTheSideAndTheGateUnderShieldOnlyFlashes()
        {
            StartClearRun(vehicles: true);
            Track piece = Road.usedTracks.First(t => t.name.Contains("vehicle"));
            Transform jeep = piece.transform.Find("JeepGroup"), cart = piece.transform.Find("CartGroup");
            float jeepAt = jeep.localPosition.z, cartAt = cart.localPosition.z;
            Run("wait 3.2");
            // After 3.2 s the jeep has moved more than 30 and the cart more than 20 toward lower
            // local z on their piece.
            Assert.True(jeep.localPosition.z < jeepAt - 30f);
            Assert.True(cart.localPosition.z < cartAt - 20f);

            // Coming down from a flight (shielded) under the gate's beam.
            Ahead(All(Constants.FLY_POWER_TAG)[0], 0f, 3f);
            // Wait until the flight tops y 9.99, then until the runner sinks below 9.9, so the
            // gate is met while coming down.
            Assert.True(RunUntil(() => Player.transform.position.y > 9.99f, 2f));
            Assert.True(RunUntil(() => Player.transform.position.y < 9.9f, 7f));
            Ahead(All("gatecollider")[0], 0f, 6f);
            Run("wait 0.5");
            Assert.True(Running);
            // Meeting the gate this way leaves the run going and only sets fadingCanvas to full
            // alpha.
            Assert.Equal(1f, Player.fadingCanvas.color.a, 2);

            Run("wait 3.5");
            // After 3.5 s more, a move right into the side of "4 legs" ends the run.
            MoveRightInto(All("4 legs")[0]);
            Assert.False(Running);
        }

        [Fact]
        public void EnvchangeLaysAPieceAheadAndRecyclesTheOldestWithOneObstacleAndBoxesOnlyWhileBoxFlagIsZero()
        {
            StartClearRun();
            // Obstacles are set to show, so every newly laid piece gets its level-1 obstacles.
            Player.shouldShowObstacles = true;
            // boxes[0] sums the first four laid pieces and boxes[1] the last four, since k / 4 is
            // 0 for k 0 to 3 and 1 for k 4 to 7.
            int[] boxes = new int[2];
            Track held = null;
            for (int k = 0; k < 8; k++)
            {
                // last is the front piece and oldest the one at the back. Each new front must lie
                // one TrackLength beyond last, deactivate oldest, keep four pieces in use, and
                // have exactly one active level-1 obstacle.
                Track last = Road.getFirstTrack(), oldest = Road.usedTracks[0];
                Assert.True(RunUntil(() => Road.getFirstTrack() != last, 3f));
                Track laid = Road.getFirstTrack();
                Assert.Equal(last.transform.position.z + Example.MainScene.TrackLength, laid.transform.position.z, 1);
                Assert.False(oldest.gameObject.activeSelf);
                Assert.Equal(4, Road.usedTracks.Count);
                Assert.Single(laid.Level1Obstacles, o => o.activeSelf);
                // The new piece's obstacles are switched off, so the run survives to lay the next
                // piece.
                laid.Level1Obstacles.ForEach(o => o.SetActive(false));
                int count = laid.GetComponentsInChildren<Transform>().Count(t => t.CompareTag(Constants.BOX_POWER_TAG));
                boxes[k / 4] += count;
                // held keeps the first laid piece that carried any box, and it never changes after
                // that.
                held = held ?? (count > 0 ? laid : null);
                if (k == 3)
                {
                    // BoxFlag becomes 1 after the fourth piece, so the last four pieces must carry
                    // no boxes.
                    PlayerPrefs.SetInt("BoxFlag", 1);
                }
            }
            Assert.True(boxes[0] > 0);
            Assert.Equal(0, boxes[1]);
            // Recycled, a piece keeps none of the boxes it held.
            Assert.False(held.gameObject.activeSelf);
            Assert.DoesNotContain(held.GetComponentsInChildren<Transform>(true), b => b.CompareTag(Constants.BOX_POWER_TAG));
        }

        [Fact]
        public void EveryTenSecondsTheLevelRisesUpToFour()
        {
            StartClearRun();
            Assert.True(RunUntil(() => Player.currentDifficultyLevel == 2, 10f));
            // 1.1 s after reaching level 2, the road speed is -27 and the run animation speed 1.2,
            // and every pooled piece is an L2- piece.
            Run("wait 1.1");
            Assert.Equal(-27f, Road.TrackSpeed, 2);
            Assert.Equal(1.2f, Player.m_Animation[Constants.RUN].speed, 2);
            Assert.All(Road.trackPool, t => Assert.StartsWith("L2-", t.name));

            // Level 4 must come within 21 s of level 2, that is, two ten-second steps. Eleven more
            // seconds leave it at 4, with speed -37, animation speed 1.6, and only L4- pieces in
            // use.
            Assert.True(RunUntil(() => Player.currentDifficultyLevel == 4, 21f));
            Run("wait 11");
            Assert.Equal(4, Player.currentDifficultyLevel);
            Assert.Equal(-37f, Road.TrackSpeed, 2);
            Assert.Equal(1.6f, Player.m_Animation[Constants.RUN].speed, 2);
            Assert.All(Road.usedTracks, t => Assert.StartsWith("L4-", t.name));
            Assert.True(Running);
        }
    }
}
