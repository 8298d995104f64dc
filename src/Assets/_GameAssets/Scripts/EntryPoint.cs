/*
 * Boots the game: it caps the frame rate, creates the platform layer and the event challenge
 * manager, and waits for the save game to load. It then activates the singletons object and picks
 * the first scene from saved settings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EntryPoint : MonoBehaviour {
    public GameObject singletons;
    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 200;
        Platform.Create();
        EventChallengeManager.Instance();

        print("---------------------Entry Point---------------------");
        print("---------------------UNITY 5.6.0b11---------------------");
        // The scene choice reads SaveGame values, so a coroutine polls each frame until the
        // platform reports the save as loaded.
        StartCoroutine(WaitForSaveLoad());
    }

    IEnumerator WaitForSaveLoad()
    {
        while (!Platform.Get().IsSaveGameLoaded())
        {
            yield return null;
        }

        // Activated only after the save has loaded, so anything these objects run on activation
        // has save data available.
        singletons.SetActive(true);

        // The splash screen counts as on when the key is missing (default 1), and build index 1
        // then loads instead of the post-splash routing.
        if (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1) == 1)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            print("---------------------Skipping Splash Screen---------------------");
            DoPostSplashSceneLoading();
        }
    }

    void DoPostSplashSceneLoading()
    {
        // A missing GDPR key counts as not completed, which sends the player to build index 39;
        // otherwise index 3 loads, both through AutoFade.
        if (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 0) == 0)
        {
            print("---------------------displaying GDPR---------------------");
            AutoFade.LoadLevel(39, 0f, 1, Color.white);
        }
        else
            AutoFade.LoadLevel(3, 0f, 1, Color.white);
    }
}
