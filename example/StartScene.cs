using System.Collections.Generic;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

namespace Example
{
    /// <summary>
    /// Scene 2 "start" (GameOver's Replay loads it by name): the older runner. The run starts at once
    /// (Playerctrl.Start in build index 2); the road is EnvPooler's pieces, laid with ObstaclePooler's
    /// obstacles, bricks and power-ups. On the second opening piece the runner meets the jump trigger
    /// (the flip and the menu with Play) and the buffalo the wall (bricks fly, slow motion); Play
    /// starts the run from that menu, with the tutorial on a first launch.
    /// </summary>
    public static partial class StartScene
    {
        /// <summary>Lanes at x -3.5, 0 and 3.5; every piece is 100 long, with its "End" at local z 100.</summary>
        public const float Lane = 3.5f;
        public const float PieceLength = 100f;

        public static void Build()
        {
            // The pieces and the obstacle pools come first, so that EnvPooler.Start (speed 0) runs
            // before Playerctrl.Start (speed -18).
            GameObject prefabs = Example.Build.Inactive("Prefabs");
            GameObject curve = Example.Build.Obj("CurvedWorld");
            curve.AddComponent<CurvedWorld_Controller>();

            EnvPooler env = Example.Build.Obj("EnvPooler").AddComponent<EnvPooler>();
            env.typesEnvs = 10;
            env.num_eachEnv = 2;
            env.market = Piece("Market", "market", prefabs.transform, Vector3.zero);
            env.residence = Piece("Residence", "residence", prefabs.transform, Vector3.zero);
            env.highway = Piece("Highway", "highway", prefabs.transform, Vector3.zero);
            env.sea = Piece("Sea", "sea", prefabs.transform, Vector3.zero);
            env.park = Piece("Park", "park", prefabs.transform, Vector3.zero);
            env.fieldprefab = Piece("Field", "field", prefabs.transform, Vector3.zero);
            env.bridge = Piece("Bridge", "bridge", prefabs.transform, Vector3.zero);
            env.underpassprefab = Piece("Underpass", "underpass", prefabs.transform, Vector3.zero);
            env.undergreenprefab = Piece("UnderpassGreen", "underpassgreen", prefabs.transform, Vector3.zero);
            env.underredprefab = Piece("UnderpassRed", "underpassred", prefabs.transform, Vector3.zero);
            // The four opening pieces, end to end from z -30: the runner starts on the first; the
            // second (an underpass, so the road bends down toward it) holds the jump trigger and the
            // wall; the third holds the tutorial triggers; ObstaclePooler lays the third and fourth.
            env.Initcurr = Piece("Opening1", "market", null, new Vector3(0f, 0f, -30f));
            env.Initnext = Piece("Opening2", "underpass", null, new Vector3(0f, 0f, 70f));
            env.Initnext2 = Piece("Opening3", "highway", null, new Vector3(0f, 0f, 170f));
            env.Initnext3 = Piece("Opening4", "park", null, new Vector3(0f, 0f, 270f));
            env.curvectrl = curve;
            Trigger("JumpTrigger", "jump_trig", env.Initnext.transform, 70f);
            Wall(env.Initnext.transform, 75f);
            GameObject tutorialObstacles = Example.Build.Inactive("TutorialObstacles", env.Initnext2.transform);
            Trigger("LeftTutorial", "lefttut", tutorialObstacles.transform, 20f);
            Trigger("RightTutorial", "righttut", tutorialObstacles.transform, 40f);
            Trigger("JumpTutorial", "jumptut", tutorialObstacles.transform, 60f);
            Trigger("SlideTutorial", "slidetut", tutorialObstacles.transform, 80f);

            ObstaclePooler obstacles = Example.Build.Obj("ObstaclePooler").AddComponent<ObstaclePooler>();
            Obstacles(obstacles, prefabs.transform);

            // Camera rig: Playerctrl.OnPlaybutton and the fly power move it; the camera's own
            // AudioSource is the one whose volume follows the music setting.
            GameObject rig = Example.Build.Obj("CameraRig", null, new Vector3(0f, 7f, -11f));
            GameObject camera = Example.Build.Obj("Main Camera", rig.transform, Vector3.zero, "MainCamera");
            camera.transform.localEulerAngles = new Vector3(15f, 0f, 0f);
            camera.AddComponent<Camera>();
            Example.Build.Source(camera, "Music", true);
            camera.AddComponent<CameraShaker>();

            Ui ui = Canvas();
            Audio();

            // The buffalo, behind the runner; both close in at the start (PlayerCollisions.Start).
            GameObject buffalo = Example.Build.Obj("Buffalo", null, new Vector3(0f, 0f, -14f), "Buffalo");
            Example.Build.Animation(buffalo, 1f, new[] { "Buff_run", "To_ride_buff", "Buff_with_s", "From_ride_buff", "From_ride_sardar", "Horn_hit" },
                "Buff_run", "Buff_with_s").Play("Buff_run");
            Example.Build.Source(buffalo, "Bricks");
            Example.Build.Box(buffalo, new Vector3(1.5f, 2f, 3f), true, new Vector3(0f, 1f, 0f));
            buffalo.AddComponent<Rigidbody>().isKinematic = true;
            BuffaloCollisions buffaloCollisions = buffalo.AddComponent<BuffaloCollisions>();

            Playerctrl control = Runner(buffalo, ui, tutorialObstacles);

            ui.play.onClick.AddListener(() =>
            {
                ui.menu.SetActive(false);
                control.OnPlaybutton();
            });
            ui.play.onClick.AddListener(buffaloCollisions.PlayClicked);

            // Playerctrl.OnPlaybutton sets TrackManager.instance.shouldMove (scene 1's track
            // manager). The component is disabled: its Awake sets the instance; its Start, which
            // lays scene 1's tracks, does not run.
            Example.Build.Obj("TrackManager").AddComponent<TrackManager>().enabled = false;

            // Curved World's runner example: the shared speed, a car and a chunk.
            Example.Build.Obj("RunnerSceneManager").AddComponent<Runner_SceneManager>();
            GameObject car = Mesh("RunnerCar", null, Vector3.zero, new Vector3(2f, 1.5f, 4f));
            car.AddComponent<Rigidbody>();
            car.AddComponent<Runner_Car>();
            Mesh("RunnerChunk", null, new Vector3(0f, 0f, -40f), new Vector3(12f, 0.5f, 50f)).AddComponent<Runner_Chunk>();
        }

        /// <summary>The runner (tag Player): Playerctrl, PlayerCollisions, its clips, sounds, effects and collider.</summary>
        static Playerctrl Runner(GameObject buffalo, Ui ui, GameObject tutorialObstacles)
        {
            GameObject runner = Example.Build.Obj("Sardar", null, new Vector3(0f, 0f, -2f), "Player");
            Example.Build.Animation(runner, 1f, new[]
            {
                "Run", "Slide", "Jump_hurdle", "Jump_flip", "Left_move", "Right_move", "Bump_left", "Bump_right",
                "To_ride_sardar", "Sardar_onbuff", "From_ride_sardar", "To_fly", "Fly_Idle", "From_fly",
                "Vehicle_hit", "Hit_die"
            }, "Run", "Sardar_onbuff", "Fly_Idle");
            Example.Build.Source(runner, "Pickup");
            Example.Build.Box(runner, new Vector3(1f, 2f, 1f), true, new Vector3(0f, 1f, 0f));
            runner.AddComponent<Rigidbody>().isKinematic = true;

            GameObject sounds = Example.Build.Obj("Sounds", runner.transform);
            GameObject effects = Example.Build.Obj("Effects", runner.transform);
            GameObject hit = Example.Build.Obj("HitEffect", effects.transform);
            hit.AddComponent<ParticleSystem>();
            GameObject coin = Example.Build.Obj("CoinEffect", effects.transform);
            coin.AddComponent<ParticleSystem>();

            Playerctrl control = runner.AddComponent<Playerctrl>();
            control.buffalo = buffalo;
            control.loadingFadePanel = ui.loadingFade;
            control.tutorial = ui.tutorial;
            control.Tutobstacles = tutorialObstacles;

            PlayerCollisions collisions = runner.AddComponent<PlayerCollisions>();
            collisions.buffalo = buffalo;
            collisions.gameplayPanel = ui.gameplay;
            collisions.hiteffect = hit;
            collisions.coineffect = coin;
            collisions.shield_effect = Example.Build.Inactive("ShieldEffect", effects.transform);
            collisions.samosaeffect = Example.Build.Inactive("MagnetEffect", effects.transform);
            collisions.burgereffect = Example.Build.Inactive("BurgerEffect", effects.transform);
            collisions.mainCanvas = ui.menu;
            collisions.tutCanvas = ui.tutorial;
            collisions.currTutmsg = ui.tutorialMessage;
            collisions.deathsound = Example.Build.Source(sounds, "Death");
            collisions.flyupsound = Example.Build.Source(sounds, "FlyUp");
            collisions.flydownsound = Example.Build.Source(sounds, "FlyDown");
            collisions.powergetsound = Example.Build.Source(sounds, "PowerGet");
            collisions.hitsound = Example.Build.Source(sounds, "Hit");
            collisions.stumblesound = Example.Build.Source(sounds, "Stumble");
            return control;
        }

        /// <summary>What the runner's scripts reach on the canvas.</summary>
        class Ui
        {
            public GameObject gameplay;
            public GameObject menu;
            public GameObject tutorial;
            public Text tutorialMessage;
            public Image loadingFade;
            public Button play;
        }

        /// <summary>
        /// The canvas: the gameplay panel (its image is the hit flash; Pause, Resume, Continue and
        /// the missions), the menu that the jump cinematic shows (Play), the tutorial prompt, the
        /// loading fade, and the pause, revive and exit panels that GamePlayUIController reads.
        /// </summary>
        static Ui Canvas()
        {
            Ui ui = new Ui();
            Transform canvas = Example.Build.Obj("Canvas").transform;

            ui.gameplay = Example.Build.Obj("Gameplay", canvas);
            Image flash = ui.gameplay.AddComponent<Image>();
            flash.color = new Color(1f, 1f, 1f, 0f);
            Playerctrl Control() => Object.FindObjectOfType<Playerctrl>();
            Button pause = Example.Build.Button(ui.gameplay.transform, "Pause", null);
            Button resume = Example.Build.Button(ui.gameplay.transform, "Resume", null);
            resume.gameObject.SetActive(false);
            pause.onClick.AddListener(() =>
            {
                Control().Pauseactive();
                pause.gameObject.SetActive(false);
                resume.gameObject.SetActive(true);
            });
            resume.onClick.AddListener(() =>
            {
                Control().ResetClicked();
                resume.gameObject.SetActive(false);
                pause.gameObject.SetActive(true);
            });
            Example.Build.Button(ui.gameplay.transform, "Continue", () => Control().Resettingpos());

            missions missions = Example.Build.Obj("Missions").AddComponent<missions>();
            Example.Build.Missions(missions, ui.gameplay.transform, new Vector3(0f, 1200f, 0f), new Vector3(0f, 800f, 0f));
            Example.Build.Obj("UIControls").AddComponent<UIControls>();

            ui.menu = Example.Build.Inactive("Menu", canvas);
            ui.play = Example.Build.Button(ui.menu.transform, "Play", null);

            ui.tutorial = Example.Build.Inactive("Tutorial", canvas);
            ui.tutorialMessage = Example.Build.Text(ui.tutorial.transform, "TutorialMessage");

            ui.loadingFade = Example.Build.Image(canvas, "LoadingFade");
            ui.loadingFade.color = Color.black;

            GamePlayUIController controller = Example.Build.Obj("GamePlayUIController").AddComponent<GamePlayUIController>();
            controller.pausePanelScreen = Example.Build.Inactive("PausePanel", canvas).AddComponent<pauseScreen>();
            controller.revivingPopupScreen = Example.Build.Inactive("RevivePopup", canvas).AddComponent<revivingpopup>();
            controller.exitMsgScreen = Example.Build.Inactive("ExitPanel", canvas).AddComponent<exitpanel>();
            // As in scene 1, a second Back on the exit prompt quits.
            controller.exitMsgScreen.gameObject.AddComponent<Escape>();
            return ui;
        }

        /// <summary>AudioManager with the music, the brick sound and each effect clip that scene 2 plays.</summary>
        static void Audio()
        {
            GameObject go = Example.Build.Obj("AudioManager");
            AudioManager audio = go.AddComponent<AudioManager>();
            audio.bgmusic = Example.Build.Source(go, "Background", true);
            audio.brickSound = Example.Build.Source(go, "Brick");
            audio.FlySound = Example.Build.Source(go, "Fly");
            audio.VehiclePassSound = Example.Build.Source(go, "VehiclePass");
            audio.deathsound = Example.Build.Sound("Death", 1f);
            audio.RunSound = Example.Build.Sound("Run");
            audio.flyupsound = Example.Build.Sound("FlyUp");
            audio.flydownsound = Example.Build.Sound("FlyDown");
            audio.powergetsound = Example.Build.Sound("PowerGet");
            audio.hitsound = Example.Build.Sound("Hit");
            audio.stumblesound = Example.Build.Sound("Stumble");
            audio.ButtonSound = Example.Build.Sound("Button", 0.2f);
            audio.MenuButtonSound = Example.Build.Sound("MenuButton", 0.2f);
            audio.JumpSound = Example.Build.Sound("Jump");
            audio.SwipeSound = Example.Build.Sound("Swipe", 0.2f);
            audio.DownSwipeSound = Example.Build.Sound("DownSwipe", 0.2f);
        }

        /// <summary>A road piece with its tag, its road mesh (a roof over underpasses) and its "End" child.</summary>
        static GameObject Piece(string name, string tag, Transform parent, Vector3 position)
        {
            GameObject piece = Example.Build.Obj(name, parent, position, tag);
            Mesh("Road", piece.transform, new Vector3(0f, -0.25f, PieceLength / 2f), new Vector3(12f, 0.5f, PieceLength));
            if (tag.StartsWith("underpass"))
            {
                Mesh("Roof", piece.transform, new Vector3(0f, 6f, PieceLength / 2f), new Vector3(12f, 0.5f, PieceLength));
            }
            Example.Build.Obj("End", piece.transform, new Vector3(0f, 0f, PieceLength));
            return piece;
        }

        /// <summary>A visible object without a collider: a blank cube mesh scaled to size.</summary>
        static GameObject Mesh(string name, Transform parent, Vector3 localPosition, Vector3 size)
        {
            GameObject go = Example.Build.Obj(name, parent, localPosition);
            go.transform.localScale = size;
            go.AddComponent<MeshFilter>().sharedMesh = Example.Build.Cube(name);
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>A trigger across the three lanes at local z on a piece.</summary>
        static GameObject Trigger(string name, string tag, Transform parent, float z)
        {
            GameObject go = Example.Build.Obj(name, parent, new Vector3(0f, 0f, z), tag);
            Example.Build.Box(go, new Vector3(12f, 3f, 1f), true, new Vector3(0f, 1.5f, 0f));
            return go;
        }

        /// <summary>The wall (tag wall) that the buffalo smashes: six columns of three brick bodies.</summary>
        static void Wall(Transform piece, float z)
        {
            GameObject wall = Trigger("Wall", "wall", piece, z);
            for (int column = 0; column < 6; column++)
            {
                for (int row = 0; row < 3; row++)
                {
                    GameObject brick = Example.Build.Block("WallBrick", wall.transform, new Vector3(column - 2.5f, row + 0.5f, 0f), Vector3.one);
                    brick.AddComponent<Rigidbody>().useGravity = false;
                }
            }
        }
    }
}
