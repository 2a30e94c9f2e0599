/*
 * xUnit tests cover the splash scene and the main scene's menus, shop and start of a run. They
 * drive the game through Run commands and check the text dump from Screen(), whose lines read
 * "scene: ...", "panel: ..." and "text Name: value", along with PlayerPrefs and log lines. Home
 * loads the main scene and waits out the start sequence, and most menu tests begin from it. The
 * expected totals assume a new profile with 0 coins, 3 hearts and 3 diamonds, and each test seeds
 * any other prefs it needs before loading.
 */
using System;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Scene 0 and the menus of scene 1 (jobs J1 to J11).</summary>
    public class MenuTests : GameTest
    {
        /// <summary>Scene main on its home screen, the start sequence over.</summary>
        void Home()
        {
            // 4 s is the time the start-sequence test expects the scene to take to reach HomePanel
            // with the wall broken.
            Run("scene main", "wait 4");
        }

        string Screen()
        {
            return Example.Commands.Screen();
        }

        [Fact]
        public void SplashFillsForTenSecondsThenOpensTheMainScene()
        {
            // 9.5 s into a 10 s fill puts it between 0.9 and 0.999. After 0.7 s more, at 10.2 s,
            // the main scene must be open.
            Run("wait 9.5");
            Assert.Contains("scene: splash", Screen());
            Assert.InRange(Find<Image>("Fill").fillAmount, 0.9f, 0.999f);
            Run("wait 0.7");
            Assert.Contains("scene: main", Screen());
        }

        [Fact]
        public void BackQuitsTheSplash()
        {
            Run("wait 1", "key Escape");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void StartSequenceBreaksTheWallAndShowsTheHighScore()
        {
            // A seeded 321 shows that the HomePanel label reads the pref.
            PlayerPrefs.SetInt("HighScore", 321);
            Home();
            PlayerController player = PlayerController.instance;
            Assert.Equal(new Vector3(0f, 0f, 0.5f), player.transform.position);
            Assert.Null(player.transform.parent);
            Assert.False(FindObject("StartJumpTrigger").activeSelf);
            Assert.All(FindObject("Wall").GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
            Assert.InRange(Time.timeScale, 0f, 0.2f);
            // During the start sequence the camera hangs from the player's start rotator.
            Assert.Equal(player.StartRotatorPivot, player.CameraObject.parent);
            Assert.Contains("panel: HomePanel", Screen());
            Assert.Contains("text HighScore: 321", Screen());
        }

        [Fact]
        public void EachMenuOpensAndItsBackReturnsHome()
        {
            Home();
            foreach (string menu in new[] { "DailySpin", "Shop", "Instructions", "Settings" })
            {
                Run("click " + menu);
                Assert.Contains("panel: " + menu, Screen());
                Assert.DoesNotContain("panel: HomePanel", Screen());
                if (menu == "DailySpin")
                {
                    // Spin pressed while the wheel turns keeps it at 5 degrees a 60th of a second.
                    Run("wait 0.1", "click Spin", "click Spin");
                    Transform wheel = FindObject("Wheel").transform;
                    float angle = wheel.localEulerAngles.z, time = Time.time;
                    Run("wait 1");
                    Assert.InRange(Mathf.DeltaAngle(angle, wheel.localEulerAngles.z) / (Time.time - time), 200f, 400f);
                }
                // About nests under Settings with its own Back, which must return to Settings
                // before Settings' Back returns home.
                if (menu == "Settings")
                {
                    Run("click About");
                    Assert.Contains("panel: About", Screen());
                    Run("click Back");
                    Assert.Contains("panel: Settings", Screen());
                }
                Run("click Back");
                Assert.Contains("panel: HomePanel", Screen());
                Assert.DoesNotContain("panel: " + menu, Screen());
            }
        }

        [Fact]
        public void ButtonGrowsWhilePressedAndClicksWithASound()
        {
            Home();
            UIButtonAnimation feedback = FindObject("HomePanel").transform.Find("Shop").GetComponent<UIButtonAnimation>();
            // The pointer handlers are called directly with null event data, so they must not use
            // their argument.
            feedback.OnPointerDown(null);
            Run("wait 0.4");
            // The scale reaches 1.2 after 0.4 s pressed and returns to 1 within 0.3 s after exit,
            // both checked to 2 decimals.
            Assert.Equal(1.2f, feedback.transform.localScale.x, 2);
            feedback.OnPointerExit(null);
            Run("wait 0.3");
            Assert.Equal(1f, feedback.transform.localScale.x, 2);
            Run("click Instructions");
            // Single requires exactly one AudioObject at this point, the one carrying the button
            // sound.
            AudioSource sound = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.name == "AudioObject");
            Assert.Equal("ButtonSound", sound.clip.name);
            Assert.True(sound.isPlaying);
        }

        [Fact]
        public void BackOpensTheExitPromptThenQuits()
        {
            StartRun();
            Run("key Escape");
            Assert.Contains("panel: ExitPrompt", Screen());
            // The first Escape freezes time under the prompt, and a second Escape requests the
            // quit.
            Assert.Equal(0f, Time.timeScale);
            Run("key Escape");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void BackIsIgnoredWhileThePausePanelShows()
        {
            StartRun();
            Run("click Pause", "key Escape");
            Assert.DoesNotContain("panel: ExitPrompt", Screen());
        }

        [Fact]
        public void ShopUpgradeCostsDoublingCoinsAndAddsTime()
        {
            // 700 coins cover two upgrades: 700 - 200 - 400 = 100. The next price of 800 cannot be
            // paid from 100.
            PlayerPrefs.SetInt("totalCoin", 700);
            Home();
            Run("click Shop");
            Assert.Contains("text ShopDiamonds: 3", Screen());
            Run("click BuyShield", "click BuyShield");
            Assert.Contains("text ShopDiamonds: 3", Screen());
            Assert.Equal(100, PlayerPrefs.GetInt("totalCoin"));
            Assert.Equal(800, PlayerPrefs.GetInt("shieldBuyValue"));
            Assert.Equal(7, PlayerPrefs.GetInt("shieldTime"));
            Assert.Equal(0.25f, Find<Image>("shieldFiller").fillAmount);
            Assert.Contains("text shieldPrice: 800", Screen());
            Assert.Contains("text ShopCoins: 100", Screen());
            Run("click BuyShield");
            Assert.Contains("panel: NotEnoughCoins", Screen());
            Assert.Equal(100, PlayerPrefs.GetInt("totalCoin"));
        }

        [Fact]
        public void ShopUpgradeIsDisabledAt51200()
        {
            PlayerPrefs.SetInt("totalCoin", 30000);
            // This purchase doubles 25600 to 51200, the point at which the button turns disabled,
            // and 30000 coins cover it.
            PlayerPrefs.SetInt("magnetBuyValue", 25600);
            Home();
            Run("click Shop", "click BuyMagnet");
            Assert.False(Find<Button>("BuyMagnet").interactable);
            Assert.Equal("ButtonDisabled", Find<Button>("BuyMagnet").image.sprite.name);
        }

        [Fact]
        public void LifeAndRideCostTwoDiamonds()
        {
            Home();
            // BuyLife takes hearts from 3 to 4 and diamonds from 3 to 1, so BuyRide then lacks the
            // 2 diamonds it needs.
            Run("click Shop", "click BuyLife");
            Assert.Equal(4, PlayerPrefs.GetInt("totalHeart"));
            Assert.Equal(1, PlayerPrefs.GetInt("totalDiamond"));
            Run("click BuyRide");
            // The default of 10 means that either the pref was never written or it still holds 10.
            Assert.Equal(10, PlayerPrefs.GetInt("totalBuffalo", 10));
            Assert.Contains("panel: NotEnoughDiamonds", Screen());
        }

        [Fact]
        public void MysteryBoxForTwoDiamondsIsGrantedOnceADay()
        {
            UseTimeServer();
            Home();
            Run("click Shop", "click BuyBox", "wait 0.2");
            DateTime now = DateTime.Now;
            Assert.Equal(1, Pref("prizeValue"));
            Assert.Equal(new[] { now.Day, now.Month, now.Year }, new[] { Pref("date"), Pref("month"), Pref("year") });
            Assert.InRange(Pref("clickTime"), (int)now.TimeOfDay.TotalSeconds - 5, (int)now.TimeOfDay.TotalSeconds);

            // The same day: no box, and the timer counts.
            PlayerPrefs.SetInt("prizeValue", 0);
            Run("click BuyBox", "wait 0.2");
            Assert.Equal((0, 1), (Pref("prizeValue"), Pref("BoxFlag")));
            Assert.Contains(Log, l => l.StartsWith("Timercount:"));

            // Granted yesterday, at an earlier time of day: a new box.
            PlayerPrefs.SetInt("date", Pref("date") - 1);
            PlayerPrefs.SetInt("clickTime", 0);
            Run("click BuyBox", "wait 0.2");
            Assert.Equal(1, Pref("prizeValue"));

            PlayerPrefs.SetInt("prizeValue", 0);
            // One diamond is below the box price of 2.
            PlayerPrefs.SetInt("totalDiamond", 1);
            Run("click BuyBox", "wait 0.2");
            Assert.Equal(0, Pref("prizeValue"));
            Assert.Contains("panel: NotEnoughDiamonds", Screen());
        }

        [Fact]
        public void PackPurchaseGoesToBillingAndGrantsNothing()
        {
            Home();
            Run("click Shop", "click Pack");
            Assert.Contains(Log, line => line.Contains("not paid"));
            Assert.Equal(0, PlayerPrefs.GetInt("totalCoin"));
            Assert.Equal(3, Pref("totalDiamond", 3));
        }

        [Fact]
        public void PlayStartsTheRun()
        {
            // A lane change and a jump while time comes back to 1 (0.3 s) are not cut short.
            StartRun("swipe right");
            Run("swipe up", "wait 1");
            ClearTheRoad();
            Assert.Equal(1f, Time.timeScale);
            Assert.True(TrackManager.instance.shouldMove);
            Assert.Contains("panel: Gameplay", Screen());
            Assert.Contains(Log, line => line.Contains(Constants.START_EVENT));
            // An interstitial for the GameOver location is cached as soon as the run starts.
            Assert.True(Chartboost.hasInterstitial(CBLocation.GameOver));
            Track first = TrackManager.instance.usedTracks[0];
            float start = first.transform.position.z;
            Run("wait 1");
            Assert.True(first.transform.position.z < start - 15f);
            Run("wait 5");
            // After 5 s the buffalo's local z has settled at -20, checked to one decimal.
            Assert.Equal(-20f, PlayerController.instance.Buffalo.transform.localPosition.z, 1);
            Assert.Equal(Example.MainScene.Lane, PlayerController.instance.transform.position.x, 2);
            Run("swipe up");
            // 2 counts the jump made during the start and this one.
            Assert.Equal(2, Pref("mis_jump"));
        }

        [Fact]
        public void TutorialPromptsEachGestureAndSavesItsEnd()
        {
            Home();
            Run("click Play");
            // Each pair holds the prompt text that must start the label and the command that
            // answers it.
            string[][] steps =
            {
                new[] { "Swipe right", "swipe right" }, new[] { "Swipe left", "swipe left" }, new[] { "Swipe up", "swipe up" },
                new[] { "Swipe down", "swipe down" }, new[] { "Double tap", "doubletap" }
            };
            foreach (string[] step in steps)
            {
                Run("wait 1");
                // Time is frozen while each prompt waits, and the matching gesture brings it back
                // to 1.
                Assert.Equal(0f, Time.timeScale);
                Assert.StartsWith(step[0], Find<Text>("TutorialText").text);
                Run(step[1]);
                Assert.Equal(1f, Time.timeScale);
                Assert.DoesNotContain("panel: Tutorial", Screen());
            }
            // Reading with a default of 1 makes a missing pref fail, so the end of the tutorial
            // must actually save 0.
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
            // Only the swipe up among the gestures counts as a jump for the mission.
            Assert.Equal(1, PlayerPrefs.GetInt("mis_jump"));
            Assert.Contains("panel: Gameplay", Screen());
        }
    }
}
