using System.IO;
using Xunit;

// J2: progress kept in GOG_cloud/SaveGame.dat under the data folder.
public class SaveTests : GameTest
{
    [Fact]
    public void AFullSaveReadsBackAfterANewLaunch()
    {
        StartGame();
        for (int i = 0; i < 300; i++)
        {
            SaveGame.SetInt("INT_" + i, i * 7);
            SaveGame.SetFloat("FLOAT_" + i, i / 4f);
            SaveGame.SetString("STRING_" + i, "value " + i);
        }
        SaveGame.Save();
        Assert.True(File.Exists(Path.Combine(DataDir, "GOG_cloud", "SaveGame.dat")));

        Relaunch();
        StartGame();

        for (int i = 0; i < 300; i++)
        {
            Assert.Equal(i * 7, SaveGame.GetInt("INT_" + i));
            Assert.Equal(i / 4f, SaveGame.GetFloat("FLOAT_" + i));
            Assert.Equal("value " + i, SaveGame.GetString("STRING_" + i));
        }
        AssertNoErrors();
    }

    [Fact]
    public void DeleteSaveLeavesNothingForTheNextLaunch()
    {
        StartGame();
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        SaveGame.Save();

        SaveGame.DeleteSave();
        Relaunch();
        StartGame();

        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0));
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void VersionCheckerMovesTheLegacyCompletionFlag()
    {
        StartGame();
        SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION, 1);
        SaveGame.Save();

        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        UnityEngine.Engine.RunFrames(1);

        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION_PLAYED, 0));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION, 0));
    }
}
