using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Splash, consent, reset, the main menu's screens, event and car choice (menu, garage, overworld
// pads) and the loading-screen hint, driven through the scripts' own handlers, keys and frames.
public class FrontEndTests : GameTest
{
    [Theory]
    [InlineData(0, false, 39)]
    [InlineData(1, true, 3)]
    public void SplashGoesOnAtAKeyOrButton(int consentGiven, bool button, int scene)
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, consentGiven);
        SaveGame.Save();
        Relaunch();
        StartGame();
        Assert.Equal(1, ActiveScene);

        Engine.RunSeconds(5f);
        if (button)
        {
            Rewired.ReInput.players.GetPlayer(0).SetButton("UISubmit", true);
        }
        else
        {
            Input.SetKey(KeyCode.Space, true);
        }

        Assert.True(Engine.RunUntil(() => ActiveScene == scene, 300));
        Assert.Equal(new[] { 0, 1, 2, scene }, ScenesLoaded);
        AssertNoErrors();
    }

    // Moving the stick at 10 s restarts the count: still in the menu at 201 s, back at the splash by 216 s.
    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 3)]
    public void TheIdleMainMenuGoesBackToTheSplash(int splashScreen, int scene)
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, splashScreen);
        OpenMainMenu();

        Engine.RunSeconds(10f);
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Vertical", 1f);
        Engine.RunFrames(1);
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Vertical", 0f);
        Engine.RunSeconds(191f);
        Assert.Equal(3, ActiveScene);

        Engine.RunSeconds(15f);
        Assert.Equal(scene, ActiveScene);
        AssertNoErrors();
    }

    // The consent is kept, the next launch goes straight to the menu, and only with consent does the game reach for
    // the web leaderboard (a listening socket stands where the server would be; nothing answers).
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ConsentIsKeptAndTheWebLeaderboardFollowsIt(bool accept)
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string serverSetting = Environment.GetEnvironmentVariable("DRIFT_LEADERBOARD_URL");
        try
        {
            Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 0);
            SaveGame.Save();
            Relaunch();
            StartGame();
            Assert.True(Engine.RunUntil(() => ActiveScene == 39, 300));

            GDPRControl consent = Object.FindObjectOfType<GDPRControl>();
            if (accept)
            {
                consent.AcceptGDPR();
            }
            else
            {
                consent.DeclineGDPR();
            }
            Assert.True(Engine.RunUntil(() => ActiveScene == 3, 300));

            Relaunch();
            StartGame();
            Assert.True(Engine.RunUntil(() => ActiveScene == 3, 300));
            Assert.Equal(accept ? 1 : 0, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_GDPR_SETTING, -1));
            Assert.Equal(accept, server.Server.Poll(1000000, SelectMode.SelectRead));
            Assert.False(Object.FindObjectOfType<LeaderboardsConnection>().HasLeaderboardConnection());

            // Settings > GDPR shows the answer given.
            Object.FindObjectOfType<SettingsMenuNavigation>().GoToGDPR();
            Assert.True(Engine.RunUntil(() => ActiveScene == 39, 300));
            Assert.True(GameObject.Find(accept ? "Agree/ON" : "Disagree/ON") != null);
            Assert.Null(GameObject.Find(accept ? "Disagree/ON" : "Agree/ON"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", serverSetting);
            server.Stop();
        }
    }

    [Theory]
    [InlineData("ResetFreeRoamAndEvents", true, true)]
    [InlineData("ResetEverythingExceptSettings", false, true)]
    [InlineData("ResetEverything", false, false)]
    public void ResetProgressKeepsWhatItsButtonSays(string button, bool keepsCompletion, bool keepsSettings)
    {
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 1);
        SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 1);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, 2);
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 1);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 3);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 0);
        OpenMainMenu();
        UIStateCache.EventScreenModeIndex = 2;

        GameObject.Find("Canvas/ResetProgress/Buttons").SendMessage(button);
        Assert.True(Engine.RunUntil(() => ScenesLoaded.Count == 5, 300));
        Assert.Equal(3, ActiveScene);
        Assert.Equal(0, UIStateCache.EventScreenModeIndex);
        AssertNoErrors();

        Relaunch();
        StartGame();
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 0));
        Assert.Equal(keepsCompletion ? 1 : 0, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0));
        Assert.Equal(keepsCompletion ? 2 : 0, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0));
        Assert.Equal(keepsCompletion ? 1 : 0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0));
        Assert.Equal(keepsSettings ? 3 : 10, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10));
        Assert.True(Engine.RunUntil(() => ActiveScene == (keepsSettings ? 39 : 1), 300));
    }

    // Each screen's button moves the menu camera over the screen it names.
    [Theory]
    [InlineData("MainMenu", "GoToLeaderboards", "Leaderboard")]
    [InlineData("MainMenu", "GoToSelectEvent", "SelectEvent")]
    [InlineData("MainMenu", "GoToGarage", "SelectCar")]
    [InlineData("MainMenu", "GoToSettings", "Settings")]
    [InlineData("MainMenu", "GoToControls", "Controls")]
    [InlineData("MainMenu", "GoToCredits", "Credits")]
    [InlineData("MainMenu", "GoToExtras", "Extras")]
    [InlineData("SelectEvent", "GoToChallenges", "Challenges")]
    [InlineData("Settings", "GoToAudio", "Audio")]
    [InlineData("Settings", "GoToGraphics", "Graphics")]
    [InlineData("Settings", "GoToResetProgress", "ResetProgress")]
    [InlineData("Controls", "GoToViewControls", "ViewControls")]
    [InlineData("Controls", "GoToKeyboardControls", "Controls/PC/KeyboardControls")]
    [InlineData("Controls", "GoToXboxController", "Controls/PC/XboxControls")]
    [InlineData("Controls", "GoToPS4Controller", "Controls/PC/PS4Controls")]
    public void MenuButtonsMoveTheCameraToTheirScreen(string screen, string button, string target)
    {
        OpenMainMenu();

        GameObject.Find("Canvas/" + screen).SendMessage(button);
        Engine.RunSeconds(0.5f);

        AssertCameraOver(target);
        AssertNoErrors();
    }

    // Back from a screen; a second press while the camera is still moving is ignored.
    [Fact]
    public void BackReturnsToTheMainMenuAndAMoveIsNotCutShort()
    {
        OpenMainMenu();
        MainMenuNavigation menu = Object.FindObjectOfType<MainMenuNavigation>();
        menu.GoToSettings();
        menu.GoToCredits();
        Engine.RunSeconds(0.5f);
        AssertCameraOver("Settings");
        Assert.False(MainMenuNavigation.IsInTopMainMenu);

        Object.FindObjectOfType<SettingsMenuNavigation>().Cancel();
        Engine.RunSeconds(0.5f);
        AssertCameraOver("MainMenu");
        Assert.True(MainMenuNavigation.IsInTopMainMenu);
        Assert.Equal("Saving Settings...", GameObject.Find("MessageDisplay/Panel/Label").GetComponent<Text>().text);
        AssertNoErrors();
    }

    // Leaving the leaderboards with Back: the main menu opens on its top menu on the next return, not on the
    // leaderboards (those come back only after a replay watched from them).
    [Fact]
    public void AfterBackFromTheLeaderboardsTheMainMenuOpensOnTheTopMenu()
    {
        OpenMainMenu();
        Object.FindObjectOfType<MainMenuNavigation>().GoToLeaderboards();
        Engine.RunSeconds(0.5f);
        Object.FindObjectOfType<LeaderboardMenuNavigation>().GoToMainMenu();
        Engine.RunSeconds(0.5f);

        Object.FindObjectOfType<MainMenuNavigation>().GoToOverworld();
        Assert.True(Engine.RunUntil(() => ActiveScene == 5, 300));
        Object.FindObjectOfType<MenuPauseScreen>().NavigateToMenu();
        Assert.True(Engine.RunUntil(() => ActiveScene == 3, 300));
        Engine.RunSeconds(1f);
        AssertCameraOver("MainMenu");
        Assert.True(MainMenuNavigation.IsInTopMainMenu);
        AssertNoErrors();
    }

    [Fact]
    public void TheMenuOpensLinksGoesToTheOverworldAndQuits()
    {
        OpenMainMenu();
        Object.FindObjectOfType<WebLinks>().GoToDiscord();
        Assert.Equal(new[] { "https://discordapp.com/invite/example" }, Application.openedURLs);

        MainMenuNavigation menu = Object.FindObjectOfType<MainMenuNavigation>();
        menu.GoToOverworld();
        Assert.True(Engine.RunUntil(() => ActiveScene == 5, 300));
        Assert.Equal(new[] { 0, 1, 3, 2, 5 }, ScenesLoaded);

        menu.ExitGame();
        Assert.True(Application.quitRequested);
    }

    // Modes and tracks follow the unlocks: each mode's name with the number of its tracks.
    [Theory]
    [InlineData(new string[0], "Tutorial 3, Drift Track 2")]
    [InlineData(new[] { "WORLD_2_IS_UNLOCKED" }, "Tutorial 5, Drift Track 4, Driftkhana 2")]
    [InlineData(new[] { "WORLD_2_IS_UNLOCKED", "WORLD_3_IS_UNLOCKED", "WORLD_4_IS_UNLOCKED" }, "Tutorial 5, Drift Track 8, Driftkhana 7, Mtn Drift 2")]
    [InlineData(new[] { "WORLD_1_NIGHT_EVENT_UNLOCKED" }, "Tutorial 3, Drift Track 2, Midnight Drift 1")]
    [InlineData(new[] { "HAS_COMPLETED_GAME" }, "Tutorial 5, Drift Track 10, Driftkhana 9, Mtn Drift 4")]
    public void EventListFollowsTheUnlocks(string[] unlocked, string modes)
    {
        foreach (string key in unlocked)
        {
            SaveGame.SetInt(key, 1);
        }
        OpenMainMenu();
        ModeSelectOptions mode = Object.FindObjectOfType<ModeSelectOptions>();
        LeaderboardSelectOptions track = Object.FindObjectOfType<LeaderboardSelectOptions>();

        List<string> found = new List<string>();
        do
        {
            int tracks = 1;
            for (; Step(track, track.Next); tracks++)
            {
            }
            found.Add(Label(mode) + " " + tracks);
        }
        while (Step(mode, mode.Next));

        Assert.Equal(modes, string.Join(", ", found));
        AssertNoErrors();
    }

    [Fact]
    public void PickingAnEventShowsItAndPlayLoadsItsScene()
    {
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        SaveGame.SetInt("Driftkhana_Track_2c3", 1);
        OpenMainMenu();
        Object.FindObjectOfType<MainMenuNavigation>().GoToSelectEvent();
        ModeSelectOptions mode = Object.FindObjectOfType<ModeSelectOptions>();
        LeaderboardSelectOptions track = Object.FindObjectOfType<LeaderboardSelectOptions>();

        mode.Next();
        mode.Next();
        track.Next();

        Assert.Equal("Driftkhana", Label(mode));
        string picked = Label(track);
        Assert.Equal(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)Leaderboard.Driftkhana_Track_2], picked);
        Assert.Equal("DA2", track.trackImage.sprite.name);
        Assert.Equal(Leaderboard.Driftkhana_Track_2, LeaderboardScreenUpdater.GetCurrentLeaderboard());
        List<string> challenges = EventChallengeManager.Instance().GetChallengeDescriptions(Leaderboard.Driftkhana_Track_2);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(challenges[i], GameObject.Find("Challenges/Challenge" + (i + 1) + "/Label").GetComponent<Text>().text);
            Assert.Equal(i == 2, GameObject.Find("Challenges/Challenge" + (i + 1) + "/Complete") != null);
            Assert.Equal(i != 2, GameObject.Find("Challenges/Challenge" + (i + 1) + "/InComplete") != null);
        }

        track.Play();
        Assert.True(Engine.RunUntil(() => ActiveScene == (int)SceneIndexes.DRIFTKHANA_TRACK_2, 300));

        // Back in the menu, the event list is shown with the same event.
        SceneManager.LoadScene(3);
        Engine.RunFrames(2);
        AssertCameraOver("SelectEvent");
        Assert.Equal("Driftkhana", Label(Object.FindObjectOfType<ModeSelectOptions>()));
        Assert.Equal(picked, Label(Object.FindObjectOfType<LeaderboardSelectOptions>()));
        AssertNoErrors();
    }

    // Car, colour and livery are saved and shown on the menu's car; a new car starts from its first livery.
    [Fact]
    public void PickingCarColourAndLiveryInTheMenu()
    {
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 1);
        OpenMainMenu();
        CarSelectOptions car = Object.FindObjectOfType<CarSelectOptions>();
        ColorSelectOptions color = Object.FindObjectOfType<ColorSelectOptions>();
        LiverySelectOptions livery = Object.FindObjectOfType<LiverySelectOptions>();

        car.Next();
        livery.Next();
        livery.Next();
        color.Next();

        Assert.Equal(PlayerManager.SUPRA, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR));
        Assert.Equal(2, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR));
        Assert.Equal("the super", Label(car));
        Assert.Equal("selronex", Label(livery));
        Assert.Equal("Blue", Label(color));
        Assert.Null(GameObject.Find("Player_AE86_ModelOnly"));
        Assert.True(GameObject.Find("Player_Supra_ModelOnly/Liveries/Livery2") != null);
        Assert.Null(GameObject.Find("Player_Supra_ModelOnly/Liveries/Livery0"));
        Color blue = GameObject.Find("Player_Supra_ModelOnly/Mesh").GetComponent<Renderer>().material.color;
        Assert.NotEqual(Color.white, blue);

        car.Next();
        Assert.Equal(PlayerManager.BMW_E30, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY));
        Assert.Equal("blank", Label(livery));
        Assert.True(GameObject.Find("Player_E30_ModelOnly/Liveries/Livery0") != null);
        Assert.Equal(blue, GameObject.Find("Player_E30_ModelOnly/Mesh").GetComponent<Renderer>().material.color);
        AssertNoErrors();
    }

    // The car picked in the garage is the one driven next, in its colour.
    [Fact]
    public void TheGarageCarIsTheOneDrivenNext()
    {
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        GameHost.Open(4);
        Engine.RunFrames(1);
        Object.FindObjectOfType<CarSelectOptions>().Next();
        Object.FindObjectOfType<ColorSelectOptions>().Next();
        Color shown = GameObject.Find("Player_Supra_ModelOnly/Mesh").GetComponent<Renderer>().material.color;

        Object.FindObjectOfType<GarageMenuNavigation>().GoToFreeRoam();
        Assert.True(Engine.RunUntil(() => ActiveScene == 2, 300));
        Engine.RunFrames(1);

        GameObject driven = LoadingManager.playerManager.PlayerObject;
        Assert.StartsWith("Player_Supra", driven.name);
        Assert.Equal(shown, driven.transform.Find("Mesh").GetComponent<Renderer>().material.color);
        Assert.True(Engine.RunUntil(() => ActiveScene == 5, 300));
        AssertNoErrors();
    }

    // Only unlocked cars are offered; a saved car that is not unlocked yet is taken back to the last one that is.
    [Theory]
    [InlineData(new string[0], 1, PlayerManager.AE_86)]
    [InlineData(new[] { "WORLD_2_IS_UNLOCKED" }, 2, PlayerManager.SUPRA)]
    [InlineData(new[] { "WORLD_2_IS_UNLOCKED", "WORLD_3_IS_UNLOCKED", "WORLD_4_IS_UNLOCKED" }, 4, PlayerManager.SX_240)]
    [InlineData(new[] { "HAS_COMPLETED_GAME" }, 6, PlayerManager.MINIVAN)]
    public void LockedCarsStayLocked(string[] unlocked, int cars, int kept)
    {
        foreach (string key in unlocked)
        {
            SaveGame.SetInt(key, 1);
        }
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, PlayerManager.MINIVAN);
        OpenMainMenu();
        CarSelectOptions car = Object.FindObjectOfType<CarSelectOptions>();

        Assert.Equal(kept, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR));
        int offered = 1;
        for (; Step(car, car.Previous); offered++)
        {
        }
        Assert.Equal(cars, offered);
        AssertNoErrors();
    }

    // Each overworld car pad swaps the player's car for its own, with colour and livery back to the first, at the
    // pad's spawn point. Free roam has no event for a car that falls out of the world to end.
    [Fact]
    public void OverworldCarPadsSwapTheCar()
    {
        SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(5);
        foreach (CarSelection pad in Object.FindObjectsOfType<CarSelection>())
        {
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_COLOR, 3);
            GameObject oldCar = WorldManager.playerManager.PlayerObject;
            pad.gameObject.SendMessage("OnTriggerEnter", oldCar.transform.Find("Body").GetComponent<Collider>());
            Engine.RunSeconds(2f);

            GameObject car = WorldManager.playerManager.PlayerObject;
            Assert.True(oldCar == null);
            Assert.Equal(GameAssets.CarPrefabNames[pad.CAR_INDEX] + "(Clone)", car.name);
            Assert.Equal(pad.transform.parent.Find("PlayerSpawnPositionNew").position, car.transform.position);
            Assert.Equal(pad.CAR_INDEX, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR));
            Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR));
            Assert.False(pad.transform.parent.Find("PlayerSpawnPositionNew").gameObject.activeSelf);
        }
        Assert.Equal(6, Object.FindObjectsOfType<CarSelection>().Length);

        WorldManager.playerManager.PlayerObject.transform.position = new Vector3(0f, -151f, 0f);
        Engine.RunFrames(2);
        AssertNoErrors();
    }

    // On the way to the overworld the loading screen shows a hint: a circumstance the game noticed first, then the
    // ordinary hints by priority; on the way to an event it shows none.
    [Fact]
    public void TheLoadingScreenShowsHintsWhenGoingToTheOverworld()
    {
        OpenMainMenu();
        HintManager.instance.ActivateSpecialCircumstance(HintManager.HintSpecialType.Crashes);

        Assert.Equal("Crashing often? Brake before the corner, not in it.", HintOnTheWayToOverworld());
        Assert.Equal("Hold a drift to build your combo: it is banked after a few seconds without new points.", HintOnTheWayToOverworld());

        Object.FindObjectOfType<LeaderboardSelectOptions>().Play();
        Assert.True(Engine.RunUntil(() => ActiveScene == 2, 300));
        Assert.Null(GameObject.Find("LoadingCanvas/Hint"));
        AssertNoErrors();
    }

    private string HintOnTheWayToOverworld()
    {
        Object.FindObjectOfType<MainMenuNavigation>().GoToOverworld();
        Assert.True(Engine.RunUntil(() => ActiveScene == 2, 300));
        string hint = GameObject.Find("LoadingCanvas/Hint").GetComponent<Text>().text;
        Assert.True(Engine.RunUntil(() => ActiveScene == 5, 300));
        SceneManager.LoadScene(3);
        Engine.RunFrames(2);
        return hint;
    }

    // Opens the main menu after a first launch, once the start's fade is over (the menu takes no step during a fade).
    private void OpenMainMenu()
    {
        GameHost.Open(3);
        Assert.True(Engine.RunUntil(() => !AutoFade.Fading, 300));
    }

    // Presses an option's arrow; true if its value changed.
    private static bool Step(Option option, Action press)
    {
        int before = option.index;
        press();
        return option.index != before;
    }

    private static string Label(Option option)
    {
        return option.parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text;
    }

    private static void AssertCameraOver(string screen)
    {
        Vector3 target = GameObject.Find("Canvas/" + screen + "/CameraTarget").transform.position;
        Vector3 camera = GameObject.Find("Camera").transform.position;
        Assert.Equal(new Vector2(target.x, target.z), new Vector2(camera.x, camera.z));
    }
}
