// Values of ModeSelectOptions.selectedMode
public static class GameModes
{
    public const int TUTORIAL = 0;
    public const int DRIFT_TRACK = 1;
    public const int DRIFTKHANA = 2;
    public const int MTN_DRIFT = 3;
    public const int NEON_NIGHTS = 4;
}
