/// <summary>
/// Index of the sound effect AudioSources of AudioSingleton
/// (same order as Legacy AudioManagerIndices)
/// </summary>
public static class SoundEffectConstants
{
	public const int UI_CLICK = 0;
	public const int UI_SELECT = 1;
	public const int UI_TAP = 2;
	public const int BOOM = 3;
	public const int BELL_LOW = 4;
	public const int BELL_MED = 5;
	public const int BELL_HIGH = 6;
	public const int BONUS_BASSBUMP = 7;
	public const int WATERSPLASH = 8;
	public const int UI_POINTS_METER = 9;
	public const int MISSION_COMPLETE = 10;
	public const int BELL_2 = 11;
	public const int BEEP_LOW = 12;
	public const int BEEP_HIGH = 13;
	public const int UI_BASS_DROP = 14;
	public const int TUTORIAL_OVER = 15;
	public const int STONE_GRIND = 16;
	public const int WORLD_UNLOCKED = 17;
	public const int SPRAYPAINT1 = 18;
	public const int SPRAYPAINT2 = 19;
	public const int BONUS_DRIFT = 20;
	public const int BONUS_DRIFT_MULTIPLIER_UP = 21;
	public const int BONUS_DRIFT_MULTIPLIER_DOWN = 22;
	public const int CAR_SELECT1 = 23;
	public const int CAR_SELECT2 = 24;
	public const int BLOW_OFF_VALVE = 25;
}
