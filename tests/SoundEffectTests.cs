using Host;
using UnityEngine;
using Xunit;

// Sound effects: AudioSingleton plays an effect by its index only in the game states its code allows. Nothing is
// heard here; each effect's AudioSource keeps the clips it played.
public class SoundEffectTests : EventTest
{
    // The car runs into a trackside tyre, which plays its own bump.
    static void HitATyre()
    {
        GameObject tyre = new GameObject("Tyre");
        tyre.tag = "TracksideTire";
        ContactPoint contact = new ContactPoint { point = Car.transform.position, thisCollider = CarBody };
        Car.SendMessage("OnCollisionEnter", new Collision { collider = tyre.AddComponent<BoxCollider>(), relativeVelocity = new Vector3(12f, 0f, 0f), contacts = new[] { contact } });
    }

    [Fact]
    public void EffectsPlayInTheCountdownAndTheRun_PauseAndGameOverPlayOnlyTheirOwn()
    {
        OpenEvent(20);
        HitATyre();
        Engine.RunSeconds(1f);
        Assert.Equal(0, Played("bass_bump_1"));

        Level.screenManager.pregameScreen.Play();
        Assert.True(Engine.RunUntil(() => State == GameStates.CURRENT_STATE.RUNNING, 600));
        Assert.Equal(3, Played("countdown_beep_low"));
        Assert.Equal(1, Played("countdown_beep_high"));
        HitATyre();
        Assert.Equal(1, Played("bass_bump_1"));
        Slide(20f, 10f);
        Engine.RunSeconds(0.5f);
        Assert.InRange(Played("drift_effect"), 3, 5);
        Slide(0f, 0f);

        PressKey(KeyCode.Escape);
        Engine.RunSeconds(1f);
        Assert.Equal(GameStates.CURRENT_STATE.PAUSED, State);
        Assert.Equal(1, Played("boom"));
        HitATyre();
        Assert.Equal(1, Played("bass_bump_1"));

        GameObject.Find("LevelPauseOverlay").SendMessage("Finish");
        Engine.RunFrames(1);
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, State);
        Assert.Equal(1, Played("bass_drop_1"));
        AssertNoErrors();
    }

    // An event's effects play while counting down or running, the pause and game-over ones only when paused or over;
    // in free roam both play whatever state the last event left.
    [Theory]
    [InlineData(20, GameStates.CURRENT_STATE.RUNNING, true, false)]
    [InlineData(20, GameStates.CURRENT_STATE.GAME_OVER, false, true)]
    [InlineData(20, GameStates.CURRENT_STATE.REPLAY, false, false)]
    [InlineData(5, GameStates.CURRENT_STATE.GAME_OVER, true, true)]
    public void AnEffectPlaysOnlyInTheStatesItsCallAllows(int scene, GameStates.CURRENT_STATE state, bool plays, bool overridePlays)
    {
        SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
        GameHost.Open(scene);
        Engine.RunFrames(2);
        GameStates.SetState(state);

        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BOOM);
        Assert.Equal(plays ? 1 : 0, Played("boom"));
        AudioSingleton.instance.PlaySoundEffectOverrideGameState(SoundEffectConstants.WORLD_UNLOCKED);
        Assert.Equal(overridePlays ? 1 : 0, Played("world_unlocked"));
        AssertNoErrors();
    }
}
