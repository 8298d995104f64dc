using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // What the Unity player holds for the game: its assets and a builder for each scene it can load.
    public static class GameHost
    {
        public static void Register()
        {
            GameAssets.Register();
            StartScenes.Register();
            MenuScenes.Register();
            FreeRoamScene.Register();
            EventScenes.Register();
        }

        // Starts the game at scene 0, as the player does, and runs until the entry point has handed on.
        public static bool Boot()
        {
            SceneManager.LoadScene(0);
            return Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex > 0, 600);
        }

        // Opens a scene directly, as the editor's play button would once the game has booted (the platform, the save
        // and the singletons that scene 0 sets up): scene 0 first, then the scene asked for.
        public static void Open(int buildIndex)
        {
            if (buildIndex == 0 || Boot())
            {
                SceneManager.LoadScene(buildIndex);
                Engine.RunFrames(1);
            }
        }
    }
}
