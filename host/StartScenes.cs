using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Scene 0 (EntryPoint with its singletons) and scene 2 (the loading screen): the objects their scripts
    // look up or bind, as the Unity scenes held them.
    public static class StartScenes
    {
        public static void Register()
        {
            Engine.RegisterScene(0, EntryScene);
            Engine.RegisterScene(2, LoadingScene);
        }

        static void EntryScene()
        {
            GameObject singletons = Build.Inactive(Build.At("Singletons"));
            MusicAudioManager music = singletons.AddComponent<MusicAudioManager>();
            music.audio1 = singletons.GetComponent<AudioSource>();
            // Clip names are "Song_Title!Artist", as ParseSongDetails reads them.
            music.audioClip = new List<AudioClip>
            {
                new AudioClip { name = "Sideways_Sunday!Hooniverse", length = 180f },
                new AudioClip { name = "Late_Apex!Hooniverse", length = 150f },
                new AudioClip { name = "Tire_Smoke!Hooniverse", length = 200f }
            };
            music.fadeInTime = 1f;
            music.fadeOutTime = 1f;
            music.loop = true;
            singletons.AddComponent<AudioSingleton>();
            singletons.AddComponent<SettingsManager>();
            singletons.AddComponent<VibrationSingleton>();
            singletons.AddComponent<PlayerSpawnSingleton>();
            singletons.AddComponent<ParticleSingleton>();
            singletons.AddComponent<ProgressionManager>();
            singletons.AddComponent<HintManager>();
            singletons.AddComponent<HintCollection>().hints = Hints();

            ShowSongDetails songs = Build.Add<ShowSongDetails>("SongDisplayer", singletons);
            songs.gameObject.AddComponent<RectTransform>();
            songs.SongPanel = Build.At("SongDisplayer/SafeRegionScale/SongDisplay", singletons);
            songs.SongPanel.AddComponent<RectTransform>();
            Build.Text("SongDisplayer/SafeRegionScale/SongDisplay/Mask/SongLabel", singletons);
            Build.At("SongDisplayer/SafeRegionScale/SongDisplay/LeftPanel", singletons).AddComponent<RectTransform>();
            music.showSongDetails = songs;

            GameMessageDisplay messages = Build.Add<GameMessageDisplay>("MessageDisplay", singletons);
            messages.Panel = Build.Inactive(Build.At("MessageDisplay/Panel", singletons));
            messages.Panel.AddComponent<RectTransform>();
            messages.messageLabel = Build.Text("MessageDisplay/Panel/Label", singletons);

            GameObject notifier = Build.At("EventNotifier/SafeRegionScale/Panel", singletons);
            notifier.AddComponent<RectTransform>();
            notifier.AddComponent<EventNotification>();
            Build.Text("EventNotifier/SafeRegionScale/Panel/Label", singletons);

            Build.Add<EntryPoint>("EntryPoint").singletons = singletons;
        }

        static GameplayHint[] Hints()
        {
            return new[]
            {
                Hint("Hold a drift to build your combo: it is banked after a few seconds without new points.", HintManager.HintSpecialType.None, 2),
                Hint("Every 3000 points in one combo raise the multiplier.", HintManager.HintSpecialType.None, 1),
                Hint("A crash loses the combo you are building.", HintManager.HintSpecialType.None, 0),
                Hint("Spinning out? Ease off the throttle as the rear steps out.", HintManager.HintSpecialType.Spinnouts, 0),
                Hint("Points come from driving sideways: swing the rear out before a corner.", HintManager.HintSpecialType.NoDrifting, 0),
                Hint("Scoring big? Try a higher difficulty in the settings.", HintManager.HintSpecialType.DifficultyTooLow, 0),
                Hint("Crashing often? Brake before the corner, not in it.", HintManager.HintSpecialType.Crashes, 0)
            };
        }

        static GameplayHint Hint(string text, HintManager.HintSpecialType type, int priority)
        {
            return new GameplayHint { text = text, specialType = type, priority = priority };
        }

        static void LoadingScene()
        {
            Build.Add<LoadingManager>("LoadingManager");
            Build.At("PlayerSpawnPositionNew");
            Build.Text("InGameOverlay/Canvas/SafeRegionScale/GearDisplay/label");
            Build.Add<GUI_LoadingScreenHint>("LoadingCanvas").hintText = Build.Text("LoadingCanvas/Hint");
            // The camera that follows the car LoadingManager spawns; that car's AirborneController turns its filter off.
            GameObject camera = Build.At("Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioHighPassFilter>();
            camera.AddComponent<CameraFollowIsometric>();
        }
    }
}
