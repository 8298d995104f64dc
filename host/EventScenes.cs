using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    // The event scenes, build indices 6 to 38 (board = index - 6): the board's level initializer, GameEntryPoint,
    // the pre-game, countdown, in-game, pause and game-over overlays, waypoints and finish line on drift tracks,
    // the night lights, the drift tutorials' challenge board, and one of each obstacle the scripts score. The scenes'
    // own track layouts are not known: waypoints stand on a ring of WaypointRadius around the origin (the start at
    // waypoint 0), obstacles and bounds well away from it. Driftkhana and tutorial boards have the driftkhana
    // obstacles; the others waypoints and a finish line (at the last waypoint on the one-lap mountain and night
    // tracks); all have the challenge pack pieces.
    public static class EventScenes
    {
        public const int FirstBoard = 6;
        public const int WaypointCount = 6;
        public const float WaypointRadius = 100f;

        // The level initializer of each board, in board order (as SceneIndexes numbers their scenes).
        static readonly Type[] initializers =
        {
            typeof(Tutorial1LevelInitializer), typeof(Tutorial2LevelInitializer), typeof(Tutorial3LevelInitializer),
            typeof(DriftkhanaTutorial1LevelInitializer), typeof(DriftkhanaTutorial2LevelInitializer),
            typeof(Gymkhana1GymkhanaLevelInitializer), typeof(Gymkhana2GymkhanaLevelInitializer), typeof(Gymkhana3GymkhanaLevelInitializer),
            typeof(Gymkhana4GymkhanaLevelInitializer), typeof(Gymkhana5GymkhanaLevelInitializer), typeof(Gymkhana6GymkhanaLevelInitializer),
            typeof(Gymkhana7GymkhanaLevelInitializer), typeof(Gymkhana8GymkhanaLevelInitializer), typeof(Gymkhana9GymkhanaLevelInitializer),
            typeof(DriftTrack1DriftLevelInitializer), typeof(DriftTrack2DriftLevelInitializer), typeof(DriftTrack3DriftLevelInitializer),
            typeof(DriftTrack4DriftLevelInitializer), typeof(DriftTrack5DriftLevelInitializer), typeof(DriftTrack6DriftLevelInitializer),
            typeof(DriftTrack7DriftLevelInitializer), typeof(DriftTrack8DriftLevelInitializer), typeof(DriftTrack9DriftLevelInitializer),
            typeof(DriftTrack10DriftLevelInitializer),
            typeof(MtnDriftTrack1MtnDriftLevelInitializer), typeof(MtnDriftTrack2MtnDriftLevelInitializer),
            typeof(MtnDriftTrack3MtnDriftLevelInitializer), typeof(MtnDriftTrack4MtnDriftLevelInitializer),
            typeof(NightDriftTrack1LevelInitializer), typeof(NightDriftTrack2LevelInitializer), typeof(NightDriftTrack3LevelInitializer),
            typeof(NightDriftTrack4LevelInitializer), typeof(NightDriftTrack5LevelInitializer)
        };

        public static void Register()
        {
            for (int board = 0; board < initializers.Length; board++)
            {
                int b = board;
                Engine.RegisterScene(FirstBoard + b, () => EventScene(b));
            }
        }

        // Where waypoint i stands: a ring around the origin, the start (waypoint 0) on its south side.
        public static Vector3 WaypointPosition(int i)
        {
            double angle = 2 * Math.PI * i / WaypointCount;
            return new Vector3(WaypointRadius * (float)Math.Sin(angle), 0f, -WaypointRadius * (float)Math.Cos(angle));
        }

        static void EventScene(int board)
        {
            bool driftTrack = board >= (int)Leaderboard.Drift_Track_1;
            bool pointToPoint = board >= (int)Leaderboard.Mountain_Drift_Track_1;
            bool night = board >= (int)Leaderboard.Night_Drift_Track_1;

            Build.At("LevelInitializer").AddComponent(initializers[board]);
            Build.Add<EventSystem>("EventSystem");
            // Created before the pre-game screen: its Start makes the level manager that the others' Starts use.
            Build.Add<GameEntryPoint>("GameEntryPoint");
            Build.At("PlayerPrefabPosition").transform.position = WaypointPosition(0) + new Vector3(5f, 0f, 0f);

            GameObject camera = Build.At("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<BlurOptimized>();
            camera.AddComponent<AudioLowPassFilter>();
            camera.AddComponent<AudioHighPassFilter>();
            CameraFollowIsometric follow = camera.AddComponent<CameraFollowIsometric>();
            follow.distance = 40f;
            follow.zOffset = -20f;

            InGameOverlay();
            PreGameScreens(night);
            PreGame();
            LeaderboardScreen();
            Countdown();
            GameOver();
            Pause();
            // The replay's controls overlay and its progress bar.
            Build.Add<ReplayControlsOverlay>("ReplayControlsOverlay");
            Build.Add<Canvas>("ReplayControlsOverlay/Canvas");
            Build.Add<ReplayProgressBar>("ReplayControlsOverlay/Canvas/ProgressBar").gameObject.AddComponent<Image>();
            Build.Text("WarningGameOverlay/WarningGameHUD/Warning/WrongDirection/timer");

            // The bonus the obstacles show, and the rumble of a sliding car.
            BonusDisplay bonus = Build.Add<BonusDisplay>("BonusDisplay");
            bonus.textMeshBonus = TextMesh("BonusDisplay/Bonus");
            bonus.textMeshTrick = TextMesh("BonusDisplay/Trick");
            Build.Add<PlayerVibration>("PlayerVibration");

            if (driftTrack)
            {
                Waypoints();
                Build.Add<BoxCollider>("FinishLine");
                Build.Add<FinishLine>("FinishLine").isMountainDriftTrack = pointToPoint;
                Build.At("FinishLine").transform.position = pointToPoint ? WaypointPosition(WaypointCount - 1) : WaypointPosition(0);
            }
            else
            {
                GymkhanaObstacles();
            }
            ChallengePack();
            if (board <= (int)Leaderboard.Drift_Tutorial_3)
            {
                ChallengeDisplayInWorld();
            }
            if (night)
            {
                Build.Add<TheDarkKnightManager>("TheDarkKnightManager");
            }

            OutOfBoundsReset water = Build.Add<OutOfBoundsReset>("OutOfBounds/Water");
            water.gameObject.AddComponent<BoxCollider>();
            water.transform.position = new Vector3(0f, -5f, 500f);
            Build.At("OutOfBounds/Water/ResetPosition").transform.position = new Vector3(0f, 0f, 450f);
            Build.Add<BoxCollider>("OutOfBounds/Edge");
            Build.Add<GameOverOnOutOfBounds>("OutOfBounds/Edge").transform.position = new Vector3(0f, 0f, -500f);
        }

        // ScoreHUD's texts (ScoreHUD.cs) and the gear display (PlayerManager.SetTransmission).
        static void InGameOverlay()
        {
            GameObject hud = Build.At("InGameOverlay/Canvas/SafeRegionScale");
            Build.Text("Score", hud);
            Build.Text("PointsToAdd", hud).gameObject.AddComponent<ShakeText>();
            Build.Text("Multiplier", hud);
            Build.Text("LapsAndTime/Label", hud);
            Build.Text("LapsAndTime/Value", hud);
            Build.Text("GearDisplay/label", hud);
        }

        // The pre-game navigation, its camera with two targets, and the night scenes' pre-game lights (TheDarkKnightManager).
        static void PreGameScreens(bool night)
        {
            // Its Start finds the camera before a reloaded event's PreGameScreen.Start plays at once and hides it.
            Build.Add<PreGameNavigation>("PreGameScreens");
            GameObject guiCamera = Build.At("PreGameScreens/Camera");
            guiCamera.transform.position = new Vector3(0f, 1000f, 0f);
            guiCamera.AddComponent<Camera>();
            PreGameCameraMover mover = guiCamera.AddComponent<PreGameCameraMover>();
            mover.PreGameTarget = Build.At("PreGameScreens/PreGameTarget").transform;
            mover.LeaderboardTarget = Build.At("PreGameScreens/LeaderboardTarget").transform;
            mover.LeaderboardTarget.position = new Vector3(200f, 0f, 0f);
            mover.PreGameFirstSelected = Build.At("PreGame/Navigation/Play");
            mover.LeaderboardFirstSelected = Build.At("PreGameLeaderboard/Back");
            if (night)
            {
                Build.Add<Light>("PreGameScreens/DirectionalLightNight");
                Build.Add<Light>("PreGameScreens/Camera/DirectionalLightNight2");
                Build.Add<Light>("PreGameScreens/Camera/SpotLightNight");
            }
        }

        // PreGameScreen.Start and EventChallengeDisplayer; the buttons' handlers are PreGameScreen.Play and PreGameNavigation's.
        static void PreGame()
        {
            GameObject preGame = Build.At("PreGame");
            PreGameScreen screen = preGame.AddComponent<PreGameScreen>();
            Build.At("Navigation/Play", preGame);
            Build.At("Navigation/Leaderboard", preGame);
            Build.At("PostGameNavigation/Retry", preGame);
            Build.At("PostGameNavigation/Replay", preGame);
            // The ghost choice, before the run and after it.
            MenuScenes.Option<GhostFilterOptions>("Navigation/Ghost", preGame);
            MenuScenes.Option<GhostFilterOptions>("PostGameNavigation/Ghost", preGame);
            Build.Text("LevelInfo/GameMode", preGame);
            Build.Text("LevelInfo/TrackName", preGame);
            Build.Text("ScoreInfo/Score/Value", preGame);
            Build.Text("ScoreInfo/PersonalBest/Value", preGame);
            Build.Text("ScoreInfo/Rank/Value", preGame);
            Challenges("Challenges", preGame);

            ShowGhostDownloadStatus ghost = preGame.AddComponent<ShowGhostDownloadStatus>();
            ghost.PreGame_DownloadingIconSelected = Image("GhostStatus/PreGame/Downloading/Selected", preGame);
            ghost.PreGame_DownloadingIconDeSelected = Image("GhostStatus/PreGame/Downloading/DeSelected", preGame);
            ghost.PreGame_DownloadFailedIconSelected = Image("GhostStatus/PreGame/Failed/Selected", preGame);
            ghost.PreGame_DownloadFailedIconDeSelected = Image("GhostStatus/PreGame/Failed/DeSelected", preGame);
            ghost.PostGame_DownloadingIconSelected = Image("GhostStatus/PostGame/Downloading/Selected", preGame);
            ghost.PostGame_DownloadingIconDeSelected = Image("GhostStatus/PostGame/Downloading/DeSelected", preGame);
            ghost.PostGame_DownloadFailedIconSelected = Image("GhostStatus/PostGame/Failed/Selected", preGame);
            ghost.PostGame_DownloadFailedIconDeSelected = Image("GhostStatus/PostGame/Failed/DeSelected", preGame);
        }

        static void Challenges(string path, GameObject parent)
        {
            for (int i = 1; i <= 5; i++)
            {
                Build.Text(path + "/Challenge" + i + "/Label", parent);
                Build.At(path + "/Challenge" + i + "/Complete", parent);
                Build.At(path + "/Challenge" + i + "/InComplete", parent);
            }
        }

        // LeaderboardScreenUpdater.Start: eight rows, the entries' parent, the status panel and its label.
        static void LeaderboardScreen()
        {
            Build.Add<LeaderboardScreenUpdater>("LeaderboardManager");
            GameObject entries = Build.At("PreGameLeaderboard/Entries");
            entries.AddComponent<WatchReplayFromLeaderboard>();
            for (int i = 1; i <= LeaderboardScreenUpdater.NUM_ENTRIES; i++)
            {
                foreach (string state in new[] { "Selected", "DeSelected" })
                {
                    string row = "Row" + i + "/" + state + "/";
                    Build.Text(row + "Rank", entries);
                    Build.Text(row + "Name", entries);
                    Build.Text(row + "Car", entries);
                    Build.Text(row + "Score", entries);
                    Image(row + "ReplayEnabled", entries);
                    Image(row + "ReplayDisabled", entries);
                }
            }
            Build.Text("PreGameLeaderboard/StatusPanel/ErrorLabel/Text");
        }

        static void Countdown()
        {
            CountdownTimer countdown = Build.Add<CountdownTimer>("CountdownOverlay");
            countdown.TheGameObject = Build.At("CountdownOverlay/Canvas/Countdown");
            countdown.timerDisplay = Build.Text("CountdownOverlay/Canvas/Countdown/Timer");
        }

        static void GameOver()
        {
            Build.Add<GameOverOverlay>("GameOverOverlay/Canvas");
            Build.Text("GameOverOverlay/Canvas/GameOverOverlayGroup/Text/MasteryLabel");
            Build.Text("GameOverOverlay/Canvas/GameOverOverlayGroup/Text/PointsLabel");
        }

        // LevelPauseScreen and PauseAnimation; Continue, Restart and Finish are the buttons' handlers.
        static void Pause()
        {
            GameObject pause = Build.At("LevelPauseOverlay");
            pause.AddComponent<LevelPauseScreen>();
            pause.AddComponent<PauseAnimation>();
            Build.Add<Canvas>("Canvas", pause);
            GameObject screens = Build.At("Canvas/SafeRegionScale/Screens", pause);
            screens.AddComponent<RectTransform>();
            Build.At("Continue", screens);
            Build.At("Restart", screens);
            Build.At("Finish", screens);
            Challenges("ChallengesPauseScreen", screens);
            Build.At("Canvas/SafeRegionScale/LevelInfo", pause).AddComponent<RectTransform>();
            Build.Text("Canvas/SafeRegionScale/LevelInfo/GameModeLabel", pause);
            Build.Text("Canvas/SafeRegionScale/LevelInfo/LevelLabel", pause);
        }

        // DirectionChecker reads the objects tagged Waypoint in name order.
        static void Waypoints()
        {
            Build.Add<DirectionChecker>("Waypoints");
            for (int i = 0; i < WaypointCount; i++)
            {
                GameObject waypoint = Build.At("Waypoints/Waypoint" + i);
                waypoint.tag = "Waypoint";
                waypoint.transform.position = WaypointPosition(i);
            }
        }

        // One of each driftkhana obstacle, each on its own spot (GymkhanaObstacle reads its parent's meshes).
        static void GymkhanaObstacles()
        {
            GameObject block = Build.At("Obstacles/BonusBlock");
            block.tag = "BonusBlock";
            block.transform.position = new Vector3(300f, 0f, -100f);
            block.AddComponent<BoxCollider>();
            block.AddComponent<Rigidbody>();
            block.AddComponent<BonusBlock>();
            Build.Add<BoxCollider>("Obstacles/Gong").transform.position = new Vector3(300f, 0f, -200f);
            Build.Add<Gong>("Obstacles/Gong");
            Build.Add<BoxCollider>("Obstacles/SpeedTrap").transform.position = new Vector3(300f, 0f, -300f);
            Build.Add<SpeedTrap>("Obstacles/SpeedTrap");

            GameObject clipping = Build.At("Obstacles/ClippingPoint");
            clipping.transform.position = new Vector3(300f, 0f, 0f);
            Build.Add<MeshRenderer>("Target", clipping);
            Build.Add<SphereCollider>("Trigger", clipping);
            Build.Add<LevelClippingPoint>("Trigger", clipping);

            Build.At("Obstacles/Donut").transform.position = new Vector3(300f, 0f, 100f);
            LevelDonut donut = Build.Add<LevelDonut>("Obstacles/Donut/Trigger");
            Spinner(donut.transform.parent.gameObject, out donut.TargetGameObject, out donut.CurrentAngleGameObject);
            Build.At("Obstacles/SpinZone").transform.position = new Vector3(300f, 0f, 200f);
            LevelSpinZone spinZone = Build.Add<LevelSpinZone>("Obstacles/SpinZone/Trigger");
            Spinner(spinZone.transform.parent.gameObject, out spinZone.TargetGameObject, out spinZone.CurrentAngleGameObject);
        }

        static void Spinner(GameObject obstacle, out GameObject target, out GameObject current)
        {
            Build.Add<SphereCollider>("Trigger", obstacle);
            TextMesh("ScoreDisplay", obstacle);
            target = Build.At("TargetAngle", obstacle);
            target.transform.localScale = new Vector3(10f, 1f, 10f);
            current = Build.At("CurrentAngle", obstacle);
        }

        // The challenge pack pieces: a drift line of five dots, bell, block, donut and spin challenges.
        static void ChallengePack()
        {
            GameObject line = Build.At("ChallengePack/DriftLine");
            line.transform.position = new Vector3(-300f, 0f, 0f);
            line.AddComponent<DriftLine>().autoReset = true;
            for (int i = 0; i < 5; i++)
            {
                GameObject dot = Build.At("Dot" + i, line);
                dot.AddComponent<SpriteRenderer>();
                dot.AddComponent<SphereCollider>();
                dot.AddComponent<DriftLineDot>();
                dot.transform.localPosition = new Vector3(i * DriftLine.SPACE_BETWEEN_DOTS, 0f, 0f);
            }
            Build.Add<BoxCollider>("ChallengePack/Bell");
            Build.Add<BellChallenge>("ChallengePack/Bell");
            Build.Add<BoxCollider>("ChallengePack/Block");
            Build.Add<BlockChallenge>("ChallengePack/Block");
            DonutChallenge donut = Build.Add<DonutChallenge>("ChallengePack/Donut");
            donut.textDisplay = TextMesh("ChallengePack/Donut/Display");
            donut.TargetGameObject = Build.At("ChallengePack/Donut/TargetAngle");
            donut.CurrentAngleGameObject = Build.At("ChallengePack/Donut/CurrentAngle");
            SpinChallenge spin = Build.Add<SpinChallenge>("ChallengePack/Spin");
            spin.textDisplay = TextMesh("ChallengePack/Spin/Display");
            spin.TargetGameObject = Build.At("ChallengePack/Spin/TargetAngle");
            spin.CurrentAngleGameObject = Build.At("ChallengePack/Spin/CurrentAngle");
        }

        // The drift tutorials' board in the world: the event's five challenges and their progress.
        static void ChallengeDisplayInWorld()
        {
            GameObject display = Build.At("ChallengeDisplayInWorld");
            for (int i = 1; i <= 5; i++)
            {
                TextMesh("Challenge" + i + "/Label", display);
                TextMesh("Challenge" + i + "/Progress", display);
            }
            display.AddComponent<DriftTutorialEventChallengeDisplayer>();
        }

        static TextMesh TextMesh(string path, GameObject parent = null)
        {
            Build.Add<MeshRenderer>(path, parent);
            return Build.Add<TextMesh>(path, parent);
        }

        static Image Image(string path, GameObject parent)
        {
            return Build.Add<Image>(path, parent);
        }
    }
}
