using Xunit;

// The entry point creates the platform, loads the save, wakes the singletons and hands on to the first screen.
public class StartTests : GameTest
{
    [Theory]
    [InlineData(1, 0, new[] { 0, 1 })]
    [InlineData(0, 0, new[] { 0, 2, 39 })]
    [InlineData(0, 1, new[] { 0, 2, 3 })]
    public void EntryPointGoesToTheFirstScreen(int splashScreen, int consentGiven, int[] scenes)
    {
        if (splashScreen == 0)
        {
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 0);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, consentGiven);
            SaveGame.Save();
            Relaunch();
        }

        StartGame();
        UnityEngine.Engine.RunSeconds(5f);
        AssertNoErrors();

        Assert.Equal(scenes, ScenesLoaded);
        Assert.IsType<PlatformGOG>(Platform.Get());
        Assert.True(UnityEngine.GameObject.Find("Singletons").activeInHierarchy);
        AssertNoErrors();
    }
}
