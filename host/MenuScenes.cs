using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    // The front-end scenes: 1 (splash), 3 (main menu), 4 (garage) and 39 (GDPR consent): the objects their scripts
    // look up or bind. Each menu screen of scene 3 is a child of "Canvas" with a CameraTarget the camera moves to;
    // an option row is the button (the option's parentGameobject) with its Selected/DeSelected arrows and labels,
    // and the Option script on a child holding the Prev and Next buttons.
    public static class MenuScenes
    {
        static readonly string[] screens =
        {
            "MainMenu", "SelectEvent", "SelectCar", "Challenges", "Leaderboard", "Credits", "Extras", "Controls",
            "ViewControls", "Settings", "ResetProgress", "Audio", "Graphics"
        };

        public static void Register()
        {
            Engine.RegisterScene(1, SplashScene);
            Engine.RegisterScene(3, MainMenuScene);
            Engine.RegisterScene(4, GarageScene);
            Engine.RegisterScene(39, ConsentScene);
        }

        static void SplashScene()
        {
            AbsoluteDriftGame.SplashScreen splash = Build.Add<AbsoluteDriftGame.SplashScreen>("SplashScreen");
            splash.anyKeyToEnter = Build.At("Canvas/PressAnyKey").AddComponent<RectTransform>();
            splash.fadeInHack = Build.Add<RawImage>("Canvas/FadeIn");
        }

        static void ConsentScene()
        {
            EventSystem events = Build.Add<EventSystem>("EventSystem");
            GDPRControl consent = Build.Add<GDPRControl>("Canvas/GDPR");
            consent.Agree = Toggle("Canvas/GDPR/Agree");
            consent.Disagree = Toggle("Canvas/GDPR/Disagree");
            consent.EventSystem = events;
        }

        static GameObject Toggle(string path)
        {
            Build.Inactive(Build.At(path + "/ON"));
            Build.At(path + "/OFF");
            return Build.At(path);
        }

        static void MainMenuScene()
        {
            Build.Add<VersionChecker>("VersionChecker");
            Build.Add<EventSystem>("EventSystem");
            Build.Add<InactivityWatcher>("InactivityWatcher");
            UIAudio();

            GameObject camera = Build.At("Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 10f, 0f);
            camera.AddComponent<Camera>();
            CameraMover mover = camera.AddComponent<CameraMover>();
            camera.AddComponent<CheckCameraPosition>().cameraMover = mover;

            for (int i = 0; i < screens.Length; i++)
            {
                Build.At("Canvas/" + screens[i] + "/CameraTarget").transform.position = new Vector3(100f * i, 0f, 50f * (i % 2));
            }
            Build.At("Canvas/Settings/Consoles");
            Build.At("Canvas/Controls/PS4");
            Build.At("Canvas/Controls/XBone");
            string[] pads = { "KeyboardControls", "XboxControls", "PS4Controls" };
            for (int i = 0; i < pads.Length; i++)
            {
                Build.At("Canvas/Controls/PC/" + pads[i] + "/CameraTarget").transform.position = new Vector3(700f, 0f, 100f * (i + 1));
            }

            // The leaderboard screen first: the event list sets its board, and the menu may open the screen, once it
            // has started.
            LeaderboardScreen();
            mover.LeaderboardsFirstSelected = Build.At("Canvas/Leaderboard/Filter");

            Build.Add<MainMenuNavigation>("Canvas/MainMenu");
            mover.MainMenuFirstSelected = Build.At("Canvas/MainMenu/Play");

            Build.Add<LeaderboardMenuNavigation>("Canvas/SelectEvent");
            ModeSelectOptions mode = Option<ModeSelectOptions>("Canvas/SelectEvent/Mode");
            LeaderboardSelectOptions track = Option<LeaderboardSelectOptions>("Canvas/SelectEvent/Track");
            mode.levelSelectOption = track;
            track.modeSelectOption = mode;
            track.trackImage = Build.Add<Image>("Canvas/SelectEvent/TrackImage");
            mover.SelectEventFirstSelected = mode.parentGameobject;

            for (int i = 1; i <= 5; i++)
            {
                Build.Text("Canvas/Challenges/Challenge" + i + "/Label");
                Build.At("Canvas/Challenges/Challenge" + i + "/Complete");
                Build.At("Canvas/Challenges/Challenge" + i + "/InComplete");
            }
            mover.ChallengesFirstSelected = Build.At("Canvas/Challenges/Challenge1");

            mover.SelectCarFirstSelected = CarSelect(Build.At("Canvas/SelectCar"));

            Build.Add<CreditsMenuNavigation>("Canvas/Credits");
            mover.CreditsFirstSelected = Build.At("Canvas/Credits/Back");
            Build.Add<ExtrasMenuNavigation>("Canvas/Extras");
            Build.Add<WebLinks>("Canvas/Extras/Links");
            mover.ExtrasFirstSelected = Build.At("Canvas/Extras/Links");

            Build.Add<SettingsMenuNavigation>("Canvas/Settings");
            mover.SettingsFirstSelected = Option<CameraFOVOption>("Canvas/Settings/CameraFOV").parentGameobject;
            Option<DifficultyOption>("Canvas/Settings/Difficulty");
            Option<TransmissionOption>("Canvas/Settings/Transmission");
            Option<VibrationOption>("Canvas/Settings/Vibration");
            Option<SteeringOption>("Canvas/Settings/Steering");
            Option<SteerAssistOption>("Canvas/Settings/SteerAssist");

            Build.Add<ControlsMenuNavigation>("Canvas/Controls");
            for (int i = 1; i <= 4; i++)
            {
                Build.At("Canvas/Controls/Layouts/Layout" + i);
            }
            mover.ControlsFirstSelected = Option<ControllerLayoutOption>("Canvas/Controls/Layout").parentGameobject;
            mover.KeyboardControlsFirstSelected = Build.At("Canvas/Controls/PC/KeyboardControls/Back");
            mover.XboxControlsFirstSelected = Build.At("Canvas/Controls/PC/XboxControls/Back");
            mover.PS4ControlsFirstSelected = Build.At("Canvas/Controls/PC/PS4Controls/Back");
            mover.ViewControlsFirstSelected = Build.At("Canvas/ViewControls/Back");

            Build.Add<ResetProgress>("Canvas/ResetProgress/Buttons");
            mover.ResetProgressFirstSelected = Build.At("Canvas/ResetProgress/Buttons");

            mover.AudioSettingsFirstSelected = Option<MusicVolumeOption>("Canvas/Audio/MusicVolume").parentGameobject;
            Option<EffectsVolumeOption>("Canvas/Audio/EffectsVolume");

            mover.GraphicsSettingsFirstSelected = Option<GraphicsOption>("Canvas/Graphics/Quality").parentGameobject;
            Option<FullscreenOption>("Canvas/Graphics/Fullscreen");
            Option<ResolutionOption>("Canvas/Graphics/Resolution");
            Option<VsyncOption>("Canvas/Graphics/Vsync");
            Option<SplashScreenOption>("Canvas/Graphics/SplashScreen");
        }

        // The leaderboard screen: rows of entries under the WatchReplayFromLeaderboard panel, a status panel
        // for messages, and the filter option.
        static void LeaderboardScreen()
        {
            Build.Add<LeaderboardScreenUpdater>("Canvas/Leaderboard");
            GameObject entries = Build.At("Canvas/Leaderboard/Entries");
            entries.AddComponent<WatchReplayFromLeaderboard>();
            string[] columns = { "Rank", "Name", "Car", "Score" };
            for (int i = 1; i <= LeaderboardScreenUpdater.NUM_ENTRIES; i++)
            {
                foreach (string state in new[] { "Selected", "DeSelected" })
                {
                    foreach (string column in columns)
                    {
                        Build.Text("Row" + i + "/" + state + "/" + column, entries);
                    }
                    Build.Add<Image>("Row" + i + "/" + state + "/ReplayEnabled", entries);
                    Build.Add<Image>("Row" + i + "/" + state + "/ReplayDisabled", entries);
                }
            }
            Build.Text("Canvas/Leaderboard/StatusPanel/ErrorLabel/Text");
            Option<FilterOptions>("Canvas/Leaderboard/Filter");
        }

        static void GarageScene()
        {
            Build.Add<EventSystem>("EventSystem");
            Build.Add<GarageMenuNavigation>("Canvas/Garage");
            CarSelect(Build.At("Canvas/Garage"));
        }

        // The car, colour and livery rows, and the six cars they show (models with their livery and paint).
        static GameObject CarSelect(GameObject screen)
        {
            CarSelectOptions car = Option<CarSelectOptions>("Car", screen);
            car.liveryOptions = Option<LiverySelectOptions>("Livery", screen);
            Option<ColorSelectOptions>("Color", screen);

            foreach (string model in new[] { "AE86", "Supra", "E30", "240", "AE71", "Minivan" })
            {
                GameObject shown = Build.At("Player_" + model + "_ModelOnly");
                Build.Add<LoadLivery>("Liveries", shown);
                for (int i = 0; i < 4; i++)
                {
                    Build.Add<MeshRenderer>("Liveries/Livery" + i, shown);
                }
                Build.Add<MeshRenderer>("Mesh", shown);
                Build.Add<LoadCarColor>("Mesh", shown);
            }
            return car.parentGameobject;
        }

        // The menu sounds, played at the effects volume.
        static void UIAudio()
        {
            GameObject sounds = Build.At("AudioForUI");
            sounds.AddComponent<SetVolumeOnAwake>();
            foreach (string name in new[] { "Click", "Select" })
            {
                Build.Add<AudioSource>(name, sounds).playOnAwake = false;
            }
        }

        // An option row as the Option prefab lays it out. Its string list starts empty, as Unity's serialized
        // list field does.
        public static T Option<T>(string path, GameObject parent = null) where T : Option
        {
            GameObject row = Build.At(path, parent);
            foreach (string state in new[] { "Selected", "DeSelected" })
            {
                Build.At(state + "/LArrow", row);
                Build.At(state + "/RArrow", row);
                Build.Text(state + "/Label", row);
            }
            T option = Build.Add<T>("Value", row);
            Build.At("Value/Prev", row);
            Build.At("Value/Next", row);
            option.parentGameobject = row;
            option.stringList = new List<string>();
            return option;
        }
    }
}
