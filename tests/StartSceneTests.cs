/*
 * Drives scene 2's older runner and checks its rules, mostly by reading the static fields of
 * Playerctrl, PlayerCollisions, EnvPooler and ObstaclePooler directly. Each test loads the scene
 * with "scene start", can hide the pooled obstacles with Clear, places prefab copies on the
 * current piece with Place, and sends swipes, clicks and waits through Run. It then asserts on
 * positions, speeds, animations and the counters read by Pref. Runner, Buffalo, Anim and Pool look
 * their objects up on every use, so they follow the scene instance that is loaded.
 */
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

namespace Tests
{
    /// <summary>Scene 2 "start", the older runner: jobs J32-J37 and the rules they rest on.</summary>
    public class StartSceneTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one and a
        /// swipe flag left set by an earlier test cannot carry over.
        /// </summary>
        public StartSceneTests()
        {
            // A fresh process starts with this static false (Playerctrl.Start does not reset it).
            Playerctrl.m_IsSwiping = false;
        }

        /// <summary>
        /// Looked up by name on each access; Anim is the runner's Animation, and tests check states
        /// through IsPlaying with clip names.
        /// </summary>
        static GameObject Runner => FindObject("Sardar");
        static GameObject Buffalo => FindObject("Buffalo");
        static Animation Anim => Runner.GetComponent<Animation>();
        static ObstaclePooler Pool => Object.FindObjectOfType<ObstaclePooler>();
        static float X => Runner.transform.position.x;

        /// <summary>A copy of a prefab on the current piece, dz ahead of the runner.</summary>
        static GameObject Place(GameObject prefab, float x, float dz, float y = 1.5f)
        {
            // The copy is parented to EnvPooler.currenv, so it scrolls with the current piece. y
            // defaults to 1.5, and barriers and the jeep pass 0 to stand on the ground.
            return Ahead(Object.Instantiate(prefab), x, dz, y, EnvPooler.currenv.transform);
        }

        /// <summary>Takes away what ObstaclePooler laid on the opening pieces.</summary>
        static void Clear()
        {
            // Only the four opening pieces are swept, and only children whose names end in
            // "(Clone)" are deactivated. Copies made by Place also end that way and sit on
            // currenv, so tests call Clear before Place.
            foreach (GameObject piece in new[] { EnvPooler.currenv, EnvPooler.nextenv, EnvPooler.nextenv2, EnvPooler.nextenv3 })
            {
                foreach (Transform child in piece.transform)
                {
                    if (child.name.EndsWith("(Clone)"))
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
        }

        // J32
        [Fact]
        public void RunStartsAtOnceAndBuffaloDropsBack()
        {
            // At 3.9 s the road already moves at -18 and controls are on, while the buffalo is
            // still close (z above -5.5) and not yet allowed. At 7.2 s it has settled at z -11 and
            // is allowed.
            Run("scene start", "wait 3.9");
            Assert.Equal(-18f, EnvPooler.speed);
            Assert.True(Playerctrl.controlActive);
            Assert.True(Buffalo.transform.position.z > -5.5f);
            Assert.False(Playerctrl.isBuffallowed);
            Run("wait 3.3");
            Assert.Equal(-11f, Buffalo.transform.position.z, 2);
            Assert.True(Playerctrl.isBuffallowed);
        }

        // J32
        [Fact]
        public void SpeedStepsEvery30sUpTo36()
        {
            Run("scene start");
            // With the runner's collider off, the run survives 211 s of obstacles.
            Runner.GetComponent<BoxCollider>().enabled = false;
            Run("wait 30.5");
            Assert.Equal(-21f, EnvPooler.speed);
            // At 180.5 s six 30 s steps have taken the speed from -18 to -36, and zdifficulty is
            // 50. Another 31 s still reads -36.
            Run("wait 150");
            Assert.Equal(-36f, EnvPooler.speed);
            Assert.Equal(50f, ObstaclePooler.zdifficulty);
            Run("wait 31");
            Assert.Equal(-36f, EnvPooler.speed);
        }

        // J32
        [Fact]
        public void PlayRestartsTheSpeedStepsInsteadOfAddingASecondChain()
        {
            // Tutorial 0 is the value the tutorial test leaves when finished, so Play starts a run
            // without the tutorial.
            PlayerPrefs.SetInt("Tutorial", 0);
            Run("scene start", "wait 0.1");
            Clear();
            // Play comes 8.8 s after the scene start. 25 s later (33.8 s from the start) the speed
            // is still -18, and it reaches -21 only after 31 s, so the 30 s step counts from Play
            // and not from the scene start.
            Run("wait 8.7", "click Play", "wait 25");
            Assert.False(Playerctrl.isGameOver);
            Assert.Equal(-18f, EnvPooler.speed);
            Run("wait 6");
            Assert.Equal(-21f, EnvPooler.speed);
        }

        // J33
        [Fact]
        public void SwipesChangeLanesJumpAndSlideWithLock()
        {
            // Lanes are 3.5 apart. One left swipe reaches -3.5, and two rights from there reach
            // 3.5, which is lane 3; lane 2 is the middle one that Continue returns to.
            Run("scene start", "wait 1", "swipe left", "wait 0.5");
            Assert.Equal(-3.5f, X, 2);
            Run("swipe right", "swipe right", "wait 0.5");
            Assert.Equal(3.5f, X, 2);
            Assert.Equal(3, Playerctrl.lane);
            // Two quick ups count as one jump, and the down still starts a slide. After 0.5 s a
            // new up counts, making two.
            Run("swipe up", "swipe up", "swipe down");
            Assert.Equal(1, Pref("mis_jump"));
            Assert.Equal(1, Pref("mis_slide"));
            Assert.True(Anim.IsPlaying("Slide"));
            Run("wait 0.5", "swipe up");
            Assert.Equal(2, Pref("mis_jump"));
        }

        // J33
        [Fact]
        public void DoubleTapRidesBuffaloFor7sAndCostsARide()
        {
            Run("scene start", "wait 0.1");
            Clear();
            // 7 s after Clear the buffalo is allowed, so the double tap mounts and spends a ride,
            // leaving 9.
            Run("wait 7", "doubletap");
            float start = Time.time;
            Assert.True(Playerctrl.isRidingbuff);
            Assert.Equal(9, Pref("totalBuffalo"));
            Run("wait 4");
            Assert.Equal(0.8f, Runner.transform.position.y, 2);
            Assert.Equal(0f, Buffalo.transform.position.z, 2);
            // The dismount animation must start 6.9 to 7.2 s after mounting, when the road has
            // stopped. RunUntil's result is not checked here.
            RunUntil(() => Anim.IsPlaying("From_ride_sardar"), 30f);
            Assert.InRange(Time.time - start, 6.9f, 7.2f);
            Assert.Equal(0f, EnvPooler.speed);
        }

        // J33
        [Fact]
        public void TwoEdgeBumpsWithin4sEndTheRunAndContinueResets()
        {
            // At lane 1 the second left swipe is an edge bump, counted with the run still going.
            // The next left, 1 s later, is a second bump within 4 s, and ends the run as a bump
            // death.
            Run("scene start", "wait 1", "swipe left", "wait 0.5", "swipe left");
            Assert.Equal(1, PlayerCollisions.num_bumps);
            Assert.False(Playerctrl.isGameOver);
            Run("wait 1", "swipe left", "wait 1");
            Assert.True(Playerctrl.isGameOver && Playerctrl.isBumpdeath);
            Assert.Equal(0f, EnvPooler.speed);
            // In the death pose the road is stopped, the buffalo stands in the runner's x at z -6,
            // and the runner is raised to y 6 and turned 180 degrees.
            Assert.Equal(new Vector3(-3.5f, 0f, -6f), Buffalo.transform.position);
            Assert.Equal(6f, Runner.transform.position.y, 2);
            Assert.Equal(180f, Runner.transform.eulerAngles.y, 1);
            // Continue resets the lane, bump count, runner and buffalo positions, buffalo
            // permission and road speed; the final swipe shows input works again.
            Run("click Continue", "wait 2.1");
            Assert.Equal(2, Playerctrl.lane);
            Assert.Equal(0, PlayerCollisions.num_bumps);
            Assert.Equal(0f, Runner.transform.position.z, 2);
            Assert.Equal(-11f, Buffalo.transform.position.z, 2);
            Assert.True(Playerctrl.isBuffallowed);
            Assert.False(Playerctrl.isGameOver);
            Assert.Equal(-18f, EnvPooler.speed);
            Run("swipe right", "wait 0.5");
            Assert.Equal(3, Playerctrl.lane);
        }

        // J33
        [Fact]
        public void EdgeBumpsMoreThan4sApartDoNotEndTheRun()
        {
            // The second edge bump comes 4.2 s after the first, outside the 4 s window, so the run
            // goes on and only one bump is counted.
            Run("scene start", "wait 1", "swipe left", "wait 0.5", "swipe left", "wait 4.2", "swipe left");
            Assert.False(Playerctrl.isGameOver);
            Assert.Equal(1, PlayerCollisions.num_bumps);
        }

        // J33
        [Fact]
        public void ShieldAbsorbsAnEdgeBump()
        {
            Run("scene start", "wait 1");
            // The shield placed 3 ahead is taken within 0.5 s. The following edge bump uses it up,
            // hides its effect, counts no bump, and records a hit with the shield.
            Place(Pool.shieldprefab, 0f, 3f);
            Run("wait 0.5");
            Assert.True(PlayerCollisions.isshieldactive);
            Assert.True(FindObject("ShieldEffect").activeSelf);
            Assert.Equal(1, Pref("mis_shield"));
            Run("swipe left", "wait 0.5", "swipe left");
            Assert.False(PlayerCollisions.isshieldactive);
            Assert.False(FindObject("ShieldEffect").activeSelf);
            Assert.Equal(0, PlayerCollisions.num_bumps);
            Assert.True(missions.MisInstancse.hitWithShield);
        }

        // J33
        [Fact]
        public void PauseBlocksSwipesUntilResume()
        {
            // While paused, the swipe leaves x at 0. After Resume and 0.3 s, the same swipe moves
            // the runner to -3.5.
            Run("scene start", "wait 1", "click Pause", "swipe left", "wait 0.5");
            Assert.Equal(0f, X, 2);
            Run("click Resume", "wait 0.3", "swipe left", "wait 0.5");
            Assert.Equal(-3.5f, X, 2);
        }

        // J34
        [Fact]
        public void BricksCountAndAHeadOnHitEndsTheRun()
        {
            Run("scene start", "wait 1");
            Clear();
            // Bricks at 4 and 6 are both counted within 0.5 s. The barrier at 15 is hit head on by
            // 1 s, which plays Hit_die, sets the road speed to a positive 2.5, and brings it to 0
            // a second later.
            Place(Pool.brick, 0f, 4f);
            Place(Pool.brick, 0f, 6f);
            Place(Pool.barrierA, 0f, 15f, 0f);
            Run("wait 0.5");
            Assert.Equal(2, PlayerCollisions.collected);
            Assert.Equal(2, Pref("mis_Coin"));
            Run("wait 0.5");
            Assert.True(Playerctrl.isGameOver);
            Assert.True(Anim.IsPlaying("Hit_die"));
            Assert.Equal(2.5f, EnvPooler.speed);
            Run("wait 1");
            Assert.Equal(0f, EnvPooler.speed);
        }

        // J34
        [Fact]
        public void SideGrazeStumblesBackIntoTheLane()
        {
            Run("scene start", "wait 1", "swipe right", "wait 0.5");
            // From lane 3, a left swipe into a jeep beside the runner is a graze. It counts one
            // bump, keeps lane 3 at x 3.5, slows the road to -16, and returns it to -18 within 3
            // s.
            Place(Pool.jeep, 0f, 3f, 0f);
            Run("swipe left", "wait 0.6");
            Assert.False(Playerctrl.isGameOver);
            Assert.Equal(1, PlayerCollisions.num_bumps);
            Assert.Equal(3, Playerctrl.lane);
            Assert.Equal(3.5f, X, 2);
            Assert.Equal(-16f, EnvPooler.speed);
            Run("wait 3");
            Assert.Equal(-18f, EnvPooler.speed);
        }

        // J34
        [Fact]
        public void HeartAndBurgersThatDoNotStack()
        {
            Run("scene start", "wait 1");
            Place(Pool.heartprefab, 0f, 3f);
            Place(Pool.burgerprefab, 0f, 6f);
            Place(Pool.burgerprefab, 0f, 42f);
            // At 0.5 s the heart and first burger are taken: totalHeart is 4, mis_power is 2, the
            // road speed is -14, and BurgerEffect shows. Speed then reads -14 at 3 s and 6 s into
            // the test and -18 at 8.5 s.
            Run("wait 0.5");
            Assert.Equal(4, Pref("totalHeart"));
            Assert.Equal(2, Pref("mis_power"));
            Assert.Equal(-14f, EnvPooler.speed);
            Assert.True(FindObject("BurgerEffect").activeSelf);
            // A second burger neither stacks its boost nor keeps the first one's timer.
            Run("wait 2.5");
            Assert.Equal(2, Pref("mis_burger"));
            Assert.Equal(-14f, EnvPooler.speed);
            Run("wait 3");
            Assert.Equal(-14f, EnvPooler.speed);
            Run("wait 2.5");
            Assert.Equal(-18f, EnvPooler.speed);
        }

        // J34
        [Fact]
        public void FlyBringsFlyBricksAndClearsTheLanding()
        {
            Run("scene start", "wait 1");
            Clear();
            // The fly pickup is placed 3 ahead and a barrier 100 ahead on the ground. After 3 s
            // the runner flies at y 15 playing Fly_Idle, with six bricks gathered in the air.
            // After 3 s more it has landed and the barrier is hidden, so the run goes on.
            Place(Pool.flyprefab, 0f, 3f);
            GameObject barrier = Place(Pool.barrierC, 0f, 100f, 0f);
            Run("wait 3");
            Assert.Equal(15f, Runner.transform.position.y, 2);
            Assert.True(Anim.IsPlaying("Fly_Idle"));
            Assert.Equal(1, Pref("mis_fly"));
            Assert.Equal(6, PlayerCollisions.collected);
            Run("wait 3");
            Assert.False(barrier.activeSelf);
            Assert.Equal(0f, Runner.transform.position.y, 2);
            Assert.False(Playerctrl.isGameOver);
        }

        // J34
        [Fact]
        public void TutorialTriggersWaitForTheAskedSwipe()
        {
            // Play at 8.8 s starts the tutorial. Each of the four prompts, in the order left,
            // right, up, down, freezes time until its swipe, which restores timeScale 1 and hides
            // the prompt; after the last one, Tutorial is saved as 0.
            Run("scene start", "wait 8.8", "click Play");
            Assert.True(Playerctrl.inTutorial);
            Assert.True(FindObject("TutorialObstacles").activeInHierarchy);
            foreach (string swipe in new[] { "left", "right", "up", "down" })
            {
                RunUntil(() => FindObject("Tutorial").activeSelf, 30f);
                Assert.Equal(0f, Time.timeScale);
                Run("wait 1", "swipe " + swipe);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(FindObject("Tutorial").activeSelf);
            }
            Assert.False(Playerctrl.inTutorial);
            Assert.Equal(0, Pref("Tutorial", 1));
        }

        // J35
        [Fact]
        public void PiecesScrollBendAndAreLaidOnRequest()
        {
            // After 5 s Opening1 is at z -120 and the curved-world bend X is below -1.9. Setting
            // addmain lays a market piece as nextenv2 at nextenv's End child, and nextenv3 follows
            // at nextenv2's End with an active brick.
            Run("scene start", "wait 5");
            Assert.Equal(-120f, FindObject("Opening1").transform.position.z, 0);
            Assert.True(FindObject("CurvedWorld").GetComponent<CurvedWorld_Controller>()._V_CW_Bend_X < -1.9f);
            EnvPooler.addmain = true;
            Run("wait 0.05");
            Assert.Equal("market", EnvPooler.nextenv2.tag);
            Assert.True(Vector3.Distance(EnvPooler.nextenv.transform.Find("End").position, EnvPooler.nextenv2.transform.position) < 0.01f);
            Assert.True(Vector3.Distance(EnvPooler.nextenv2.transform.Find("End").position, EnvPooler.nextenv3.transform.position) < 0.01f);
            Assert.Contains(EnvPooler.nextenv3.transform.Cast<Transform>(), t => t.CompareTag("bricks") && t.gameObject.activeSelf);
            Transform brick = EnvPooler.nextenv3.transform.Cast<Transform>().First(t => t.CompareTag("bricks"));
            // The brick is moved to z -20, behind the runner. Marking the current piece as prevenv
            // with collectprev then deactivates that piece, clears prevenv and hides the moved
            // brick too.
            brick.position = new Vector3(0f, 30f, -20f);
            GameObject first = EnvPooler.prevenv = EnvPooler.currenv;
            ObstaclePooler.collectprev = true;
            Run("wait 0.05");
            Assert.False(first.activeSelf);
            Assert.Null(EnvPooler.prevenv);
            Assert.False(brick.gameObject.activeSelf);
        }

        // J35
        [Fact]
        public void MagnetPullsBricksFromOtherLanes()
        {
            Run("scene start", "wait 1");
            // The samosa sets issamosaactive. A brick put in lane 3 (x 3.5), 3 ahead of the
            // middle-lane runner, is taken within 0.3 s and counted in mis_Coin.
            Place(Pool.samosaprefab, 0f, 3f);
            Run("wait 0.5");
            Assert.True(PlayerCollisions.issamosaactive);
            Transform brick = EnvPooler.nextenv2.transform.Cast<Transform>().First(t => t.CompareTag("bricks"));
            brick.position = new Vector3(3.5f, 1.5f, Runner.transform.position.z + 3f);
            Run("wait 0.3");
            Assert.False(brick.gameObject.activeSelf);
            Assert.Equal(1, Pref("mis_Coin"));
        }

        // J36
        [Fact]
        public void BuffaloSmashesTheWallAndPlayReplaysIt()
        {
            PlayerPrefs.SetInt("Tutorial", 0);
            Run("scene start", "wait 8.7");
            // With the tutorial done, at 8.7 s the intro runs at timeScale 0.3 and the wall's
            // child at index 9 is flying; 2 s later it is still. Play hides the menu and sets that
            // brick moving again with gravity. 3.5 s later time is normal and the road runs at
            // -18.
            Assert.Equal(0.3f, Time.timeScale);
            Rigidbody brick = FindObject("Wall").transform.GetChild(9).GetComponent<Rigidbody>();
            Assert.NotEqual(Vector3.zero, brick.velocity);
            Run("wait 2");
            Assert.Equal(Vector3.zero, brick.velocity);
            Run("click Play");
            Assert.False(FindObject("Menu").activeSelf);
            Assert.True(brick.useGravity);
            Assert.NotEqual(Vector3.zero, brick.velocity);
            Assert.False(Playerctrl.inTutorial);
            Run("wait 3.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(-18f, EnvPooler.speed);
        }

        // J36
        [Fact]
        public void RiddenBuffaloCollectsBricksAndAnObstacleEndsTheRide()
        {
            Run("scene start", "wait 0.1");
            Clear();
            // 1.5 s after mounting, a brick 5 ahead is collected during the ride, with
            // "buffalocollisions" in the Log. The barrier then ends the ride without ending the
            // run, and it is hidden a second later.
            Run("wait 7", "doubletap", "wait 1.5");
            Place(Pool.brick, 0f, 5f);
            Run("wait 1.5");
            Assert.Contains("buffalocollisions", Log);
            Assert.Equal(1, PlayerCollisions.collected);
            GameObject barrier = Place(Pool.barrierB, 0f, 5f, 0f);
            RunUntil(() => Anim.IsPlaying("From_ride_sardar"), 30f);
            Assert.Equal(0f, EnvPooler.speed);
            Assert.False(Playerctrl.isGameOver);
            Run("wait 1");
            Assert.False(barrier.activeSelf);
        }

        // J37
        [Fact]
        public void RunnerCarDrivesAndFallsOffAndTheChunkScrollsAway()
        {
            Run("scene start", "wait 0.1");
            Runner_Car car = Object.FindObjectOfType<Runner_Car>();
            float z = car.transform.position.z;
            Run("wait 0.5");
            // The car moves car.speed × 10 units a second, so 0.5 s moves it car.speed × 5 toward
            // lower z; a speed of 2, for example, gives 10. By 2 s RunnerCar is gone and
            // RunnerChunk is at z -61, and 4.5 s later the chunk is gone too.
            Assert.Equal(z - car.speed * 10f * 0.5f, car.transform.position.z, 0);
            Run("wait 1.5");
            Assert.Null(FindObject("RunnerCar"));
            Assert.Equal(-61f, FindObject("RunnerChunk").transform.position.z, 0);
            Run("wait 4.5");
            Assert.Null(FindObject("RunnerChunk"));
        }
    }
}
