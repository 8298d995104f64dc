using UnityEngine;

/// <summary>
/// World manager. Singleton
/// This is just a simple controller. 
/// First we lookup Missions, progress through missions (i.e. unlock them)
/// and also check for tracks that have been successfuly unlocked thru missions.
/// Then we let our Player, that we instantiated as PlayerManager(), to take control.
/// </summary>
public class WorldManager : MonoBehaviour {
    public static MissionManager missionManager;
    public static PlayerManager playerManager;
    public static PointsManager pointsManager; // free roam keeps no score: stays null there
    TutorialCutscene tutorialCutscene;
    MenuPauseScreen menuPauseScreen;

    public static bool isAnimationOrCutsceneRunning;

    void Awake() {
        
        print("---------------------Free Roam---------------------");
        missionManager = new MissionManager ();
        PlayerSpawnSingleton.instance.InitWorldLocations();
        playerManager = new PlayerManager ();

        menuPauseScreen = GameObject.Find("OverworldPauseOverlay").GetComponent<MenuPauseScreen>();
        tutorialCutscene = GameObject.Find ("TutorialManager").GetComponent<TutorialCutscene> ();


        isAnimationOrCutsceneRunning = false;

        int isNewTutorialCutscenePlayed = SaveGame.GetInt (PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 0);

        // this is hacky, but will play the cutscene for players who haven't played the cutscene, but HAVE
        // completed the main missions. how weird...
        if ((isNewTutorialCutscenePlayed == 0) &&
            (SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFT_TUTORIAL, 0) == 1)) {
            isNewTutorialCutscenePlayed = 1;
            SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
            SaveGame.Save();
        }

        if (isNewTutorialCutscenePlayed == 0) {
            print("playing drift tutorial cutscene");
            SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
            tutorialCutscene.Play ();
            SaveGame.Save();
        } else {
            print("skipping drift tutorial cutscene");
            // Otherwise, skip the cutscene and show the world info (we don't need to show this, since tutorial)
            StartCoroutine(menuPauseScreen.HideWorldInfoOnly());
            tutorialCutscene.SkipCutscene ();
        }

        StartCoroutine(playerManager.StartInFirstGearHack());
    }

    void Update() {
        if (!isAnimationOrCutsceneRunning &&
            !tutorialCutscene.isAnimating) {
            playerManager.Update();   
        }
    }

    void OnDisable() {
        missionManager = null;
        playerManager = null;
    }
}
