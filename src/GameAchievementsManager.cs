/*
 * String identifiers for achievements, handed to the platform layer when one is unlocked;
 * VersionChecker, for example, passes MasterDrifer to Platform.Get().UnlockAchievement. Each field
 * is a static string whose value is the identifier sent to the platform, and the class holds no
 * other state or behaviour.
 */
using UnityEngine;

public class GameAchievementNames
{
	public static string BuzzControlTower = "ACH_BUZZ_CONTROL_TOWER";

	/// <summary>
	/// Four tiers of skill achievements; callers pass the field's value, so renaming a field
	/// changes no unlock as long as its string stays the same.
	/// </summary>
	public static string GoodSkills = "ACH_GOOD_SKILLS";
	public static string MadSkills = "ACH_MAD_SKILLS";
	public static string InsaneSkills = "ACH_INSANE_SKILLS";
	public static string MasterDrifer = "ACH_MASTER_DRIFTER";
	
	public static string SakeBombs = "ACH_SAKE_BOMBS";
	public static string HoonAirlines = "ACH_HOON_AIRLINES";
	public static string DoubleRainbow = "ACH_DOUBLE_RAINBOW";
	public static string CubicRuckus = "ACH_CUBIC_RUCKUS";
	public static string SpinDoctor = "ACH_SPIN_DOCTOR";
	public static string WashingMachine = "ACH_WASHING_MACHINE";
	public static string JellyFilledDonuts = "ACH_JELLY_FILLED_DONUTS";
	public static string BaconDonuts = "ACH_BACON_DONUTS";
	public static string TheLongDrift = "ACH_THE_LONG_DRIFT";
	public static string DriftLineApprentice = "ACH_DRIFT_LINE_APPRENTICE";
	public static string DriftLineMaster = "ACH_DRIFT_LINE_MASTER";
	public static string MultiplierMaster = "ACH_MULTIPLIER_MASTER";
	public static string MidnightDrifter = "ACH_MIDNIGHT_DRIFTER";
	public static string MidnightMaster = "ACH_MIDNIGHT_MASTER";
	public static string TheCompletionist = "ACH_THE_COMPLETIONIST";
}
