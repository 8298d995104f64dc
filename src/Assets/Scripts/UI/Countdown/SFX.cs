// Sound effect indices (SoundEffectConstants) played by CountdownTimer
public static class SFX
{
    public const int COUNTDOWN_BEEP = 12;
    public const int COUNTDOWN_GO = 13;
}
