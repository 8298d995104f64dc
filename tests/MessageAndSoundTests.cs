using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Messages and music: the persistent displays and the music manager that scene 0 sets up.
public class MessageAndSoundTests : GameTest
{
    [Fact]
    public void ToastsAndBannersShowOneAfterAnother()
    {
        StartGame();
        Text toast = Object.FindObjectOfType<GameMessageDisplay>().messageLabel;
        Text banner = GameObject.Find("EventNotifier/SafeRegionScale/Panel/Label").GetComponent<Text>();

        GameMessageDisplay.AddMessage("Couldn't upload score");
        GameMessageDisplay.AddMessage("Couldn't update rank");
        EventNotification.AddMessage("challenge one complete");
        EventNotification.AddMessage("challenge two complete");
        Engine.RunFrames(2);
        Assert.Equal("Couldn't upload score", toast.text);
        Assert.Equal("challenge one complete", banner.text);

        // A banner stays 2 s while another waits (3 s when alone), a toast 4 s, each with a 1 s slide in and out.
        Engine.RunSeconds(4.5f);
        Assert.Equal("Couldn't upload score", toast.text);
        Assert.Equal("challenge two complete", banner.text);

        Engine.RunSeconds(2f);
        Assert.Equal("Couldn't update rank", toast.text);
        AssertNoErrors();
    }

    [Fact]
    public void MusicPlaysThePlaylistShowsEachTitleSkipsOnNextSongAndStopsAtVolumeZero()
    {
        StartGame();
        MusicAudioManager music = MusicAudioManager.instance;
        Text title = GameObject.Find("SongDisplayer/SafeRegionScale/SongDisplay/Mask/SongLabel").GetComponent<Text>();
        Assert.True(music.isPlaying);
        Assert.Equal("Sideways Sunday | Hooniverse", title.text);

        Engine.RunSeconds(180f);
        Assert.Equal("Late Apex | Hooniverse", title.text);

        Rewired.ReInput.players.GetPlayer(0).SetButton("Next Song", true);
        Engine.RunFrames(2);
        Assert.Equal("Tire_Smoke!Hooniverse", music.audio1.clip.name);
        Assert.Equal("Tire Smoke | Hooniverse", title.text);

        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 0);
        Object.FindObjectOfType<SettingsManager>().UpdateSettings();
        Assert.False(music.isPlaying);
        Assert.False(music.enabled);
        AssertNoErrors();
    }
}
