using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    // Scene 5 (free roam): the objects WorldManager and the scripts in the overworld look up or bind: the five
    // worlds' mission signs, mission checkers and bridges, spawn locations and boundaries, the event, tutorial and
    // garage signs, the car pads, the tutorial gates and area, the landing boxes, the pause overlay, the tutorial
    // cutscene and the camera.
    public static class FreeRoamScene
    {
        static readonly string[] spawns =
        {
            "World1Spawn", "World2Spawn", "World3Spawn", "World4Spawn", "World5Spawn", "World6Spawn", "Tutorial1Spawn", "Tutorial2Spawn"
        };

        public static void Register()
        {
            Engine.RegisterScene(5, Build5);
        }

        static void Build5()
        {
            // Built first: the scripts WorldManager.Awake calls into have woken by then (MenuPauseScreen, LetterboxingAnimation).
            Build.Add<EventSystem>("EventSystem");
            GameObject camera = Build.At("Camera Main");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
            camera.AddComponent<AudioLowPassFilter>();
            camera.AddComponent<AudioHighPassFilter>();
            camera.AddComponent<CameraFollowIsometric>().distance = 40f;
            // The quality settings a car pad loads again for the new car's skidmarks.
            camera.AddComponent<CameraQualitySettings>().ssao = camera.AddComponent<SSAOPro>();
            Build.Text("InGameOverlay/Canvas/SafeRegionScale/GearDisplay/label");
            BonusDisplay bonus = Build.Add<BonusDisplay>("BonusDisplay");
            bonus.textMeshBonus = Label("BonusDisplay/Bonus");
            bonus.textMeshTrick = Label("BonusDisplay/Trick");

            PauseOverlay();
            CameraAnimationOverlay();
            TutorialManager();

            for (int i = 0; i < spawns.Length; i++)
            {
                Build.At("SpawnLocations/" + spawns[i]).transform.position = new Vector3(i * 500f, 0f, 0f);
            }
            for (int world = 1; world <= 5; world++)
            {
                Label("World" + world + "/MissionDisplay/Text");
            }
            // The bridge each world's missions open: world 1's leads into world 2 from the driftkhana tutorial.
            Bridge<World_2_Unlocker>("DriftkhanaTutorial/BridgeEntrance");
            Bridge<World_3_Unlocker>("World3/BridgeEntrance");
            Bridge<World_4_Unlocker>("World4/BridgeEntrance");
            Bridge<World_5_Unlocker>("World5/BridgeEntrance");
            Bridge<World_6_Unlocker>("World6/BridgeEntrance");

            foreach (Type type in GameTypes<WorldBoundary>())
            {
                Trigger(type, "WorldBoundaries/" + type.Name);
            }
            // Every mission checker in its world (World1_Drift_Mission_1 in World1), under a sign with its texts.
            foreach (Type type in GameTypes<MissionChecker>().Where(t => t.Name.StartsWith("World")))
            {
                string sign = type.Name.Substring(0, 6) + "/Missions/" + type.Name;
                Label(sign + "/Text");
                Component checker = Trigger(type, sign + "/Trigger");
                if (checker is SpinMissionChecker)
                {
                    ((SpinMissionChecker)checker).textDisplay = Label(sign + "/Progress");
                }
                if (checker is DonutMissionChecker)
                {
                    ((DonutMissionChecker)checker).textDisplay = Label(sign + "/Progress");
                }
            }
            Type[] signs = GameTypes<LevelMenuItem>().Where(t => t != typeof(NightLevelMenuItem)).ToArray();
            for (int i = 0; i < signs.Length; i++)
            {
                EventSign(signs[i], new Vector3(100f * i, 0f, 1000f));
            }
            // The car pads, each beside the point its car is put at, which the scene holds inactive (PlayerManager.CreateCar
            // takes an active one for every car it makes). MONO_Selection names no car: its Start says it is not implemented.
            Type[] pads = GameTypes<CarSelection>().Where(t => t != typeof(MONO_Selection)).ToArray();
            for (int i = 0; i < pads.Length; i++)
            {
                GameObject pad = Build.At("CarPads/" + pads[i].Name);
                pad.transform.position = new Vector3(50f * i, 0f, 350f);
                Build.Inactive(Build.At("PlayerSpawnPositionNew", pad)).transform.position = pad.transform.position + new Vector3(0f, 0f, 10f);
                Trigger(pads[i], "Pad", pad);
            }
            Build.At("Garage/PlayerSpawnPosition").transform.position = new Vector3(0f, 0f, 300f);
            Trigger(typeof(MenuItem_Garage), "Garage/Trigger");
            Trigger(typeof(GateAnimationController), "Garage/Gate").gameObject.AddComponent<Animation>();
            foreach (Type type in GameTypes<TutorialObstacle>())
            {
                Label("TutorialGates/" + type.Name + "/NumberCompleted");
                Build.Add<Animator>("TutorialGates/" + type.Name + "/Gate");
                Build.At("TutorialGates/" + type.Name).AddComponent(type);
            }
            TutorialArea();
            // A box of each material the car can land on: metal, wood, plastic.
            string[] boxes = { "Metal", "Wood", "Plastic" };
            for (int i = 0; i < boxes.Length; i++)
            {
                ((BoxLanding)Trigger(typeof(BoxLanding), "Boxes/" + boxes[i])).soundIndex = i + 1;
            }

            Build.Add<WorldManager>("WorldManager");
        }

        static void PauseOverlay()
        {
            GameObject overlay = Build.At("OverworldPauseOverlay");
            Build.Add<Canvas>("Canvas", overlay);
            foreach (string part in new[] { "Canvas/SafeRegionScale/WorldInfo", "Canvas/SafeRegionScale/Screens" })
            {
                Build.At(part, overlay).AddComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
            }
            Build.Text("Canvas/SafeRegionScale/WorldInfo/WorldLabel", overlay);
            Build.Text("Canvas/SafeRegionScale/WorldInfo/MissionsComplete", overlay);
            Build.Text("Canvas/SafeRegionScale/WorldInfo/EventChallengesComplete", overlay);
            Build.Add<Button>("Canvas/SafeRegionScale/Screens/SelectionOptions/Continue", overlay);
            overlay.AddComponent<PauseAnimation>();
            overlay.AddComponent<MenuPauseScreen>();
        }

        static void CameraAnimationOverlay()
        {
            GameObject overlay = Build.At("CameraAnimationOverlay");
            LetterboxingAnimation letterboxing = overlay.AddComponent<LetterboxingAnimation>();
            letterboxing.topOverlay = Build.At("SafeRegionScale/Topbar", overlay);
            letterboxing.topOverlay.AddComponent<RectTransform>().anchoredPosition = new Vector2(0f, 480f);
            letterboxing.bottomOverlay = Build.At("SafeRegionScale/Bottombar", overlay);
            letterboxing.bottomOverlay.AddComponent<RectTransform>().anchoredPosition = new Vector2(0f, -480f);
            Build.Text("SafeRegionScale/Text", overlay);
        }

        static void TutorialManager()
        {
            GameObject manager = Build.At("TutorialManager");
            TutorialCutscene cutscene = manager.AddComponent<TutorialCutscene>();
            cutscene.Buddah = Build.At("Buddah", manager);
            cutscene.smoke = Build.Add<ParticleSystem>("Smoke", manager);
            cutscene.PC_Controls_Left = Build.At("Controls/PC_Left", manager);
            cutscene.PC_Controls_Right = Build.At("Controls/PC_Right", manager);
            cutscene.PS4_Controls_Left = Build.At("Controls/PS4_Left", manager);
            cutscene.PS4_Controls_Right = Build.At("Controls/PS4_Right", manager);
            cutscene.Xbone_Controls_Left = Build.At("Controls/Xbone_Left", manager);
            cutscene.Xbone_Controls_Right = Build.At("Controls/Xbone_Right", manager);
            cutscene.Instruction1 = Label("Instruction1", manager);
            cutscene.Instruction2 = Label("Instruction2", manager);
        }

        // The tutorial area: the difficulty choosers (easy, medium, hard), each with its underline, and the signs
        // to the first drift track and the first driftkhana.
        static void TutorialArea()
        {
            for (int difficulty = 0; difficulty <= 2; difficulty++)
            {
                TutorialDifficultyChooser chooser = (TutorialDifficultyChooser)Trigger(typeof(TutorialDifficultyChooser), "TutorialArea/Difficulty" + difficulty);
                chooser.difficulty = difficulty;
                chooser.underlineObject = Build.At("Underline", chooser.gameObject);
            }
            Trigger(typeof(TutorialMenuItemDriftTrack1), "TutorialArea/TutorialMenuItemDriftTrack1/Trigger");
            Trigger(typeof(TutorialMenuItemDriftkhana1), "TutorialArea/TutorialMenuItemDriftkhana1/Trigger");
        }

        static void Bridge<T>(string path) where T : WorldUnlocker
        {
            GameObject bridge = Build.At(path);
            Build.At("CameraTarget", bridge).transform.position = bridge.transform.position + new Vector3(0f, 0f, 50f);
            Build.Add<BoxCollider>("Collider", bridge);
            Build.Add<Animator>("Bridge", bridge);
            bridge.AddComponent<T>();
            bridge.AddComponent<WorldUnlockingAnimation>();
        }

        // An event sign: its trigger with the challenge count beside it and the place the car comes back to;
        // a night event's sign also has its locked and unlocked faces.
        static void EventSign(Type type, Vector3 at)
        {
            GameObject sign = Build.At("EventSigns/" + type.Name);
            sign.transform.position = at;
            Label("Challengedisplay", sign);
            Build.At("PlayerSpawnPosition", sign).transform.position = at + new Vector3(0f, 0f, -20f);
            if (typeof(NightLevelMenuItem).IsAssignableFrom(type))
            {
                Build.At("Unlocked", sign);
                Label("Locked/ProgressDisplay", sign);
                Label("Locked/Label", sign);
            }
            Trigger(type, "Trigger", sign);
        }

        static Component Trigger(Type type, string path, GameObject parent = null)
        {
            GameObject go = Build.At(path, parent);
            go.AddComponent<BoxCollider>();
            return go.AddComponent(type);
        }

        // A 3D text, with the renderer Unity gives every TextMesh.
        static TextMesh Label(string path, GameObject parent = null)
        {
            GameObject go = Build.At(path, parent);
            go.AddComponent<MeshRenderer>();
            return go.AddComponent<TextMesh>();
        }

        static Type[] GameTypes<T>()
        {
            return typeof(T).Assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.Name).ToArray();
        }
    }
}
