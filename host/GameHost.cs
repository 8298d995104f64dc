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
        }

        // Loads a scene as the player does at start (the first frame builds it).
        public static void Open(int buildIndex)
        {
            SceneManager.LoadScene(buildIndex);
            Engine.RunFrames(1);
        }
    }
}
