using UnityEngine;

namespace Host
{
    // Scene 3 (the main menu): the objects its scripts look up or bind.
    public static class MenuScenes
    {
        public static void Register()
        {
            Engine.RegisterScene(3, MainMenuScene);
        }

        static void MainMenuScene()
        {
            Build.Add<VersionChecker>("VersionChecker");
        }
    }
}
