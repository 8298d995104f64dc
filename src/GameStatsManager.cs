/*
 * Names the game's tracked statistics and records, in allStats, whether each one holds an integer
 * or a float. The name constants are reused as the ids in that table, so code that walks allStats
 * can read or write every stat with the right numeric type without listing the stats again. Adding
 * a stat means adding both a constant and a matching allStats entry.
 */
using UnityEngine;

public class GameStatNames
{
	public static string TotalLevelsPlayed = "TotalLevelsPlayed";
	public static string DriftTracksPlayed = "DriftTracksPlayed";
	public static string DriftkhanasPlayed = "DriftkhanasPlayed";
	public static string MtnLevelsPlayed = "MtnLevelsPlayed";
	public static string FellIntoWaterCount = "FellIntoWaterCount";
	public static string TimeAirborneInFreeRoam = "TimeAirborneInFreeRoam";
	public static string PaintJobCount = "PaintJobCount";
	public static string BlocksSmashedCount = "BlocksSmashedCount";
	public static string SpinZoneCount = "SpinZoneCount";
	public static string DonutCount = "DonutCount";
	public static string PerfectDriftLineCount = "PerfectDriftLineCount";

	/// <summary>
	/// Chooses which numeric form a stat's value is read and written as.
	/// </summary>
	public enum StatType
	{
		Int,
		Float
	}

	/// <summary>
	/// Pairs one stat id with its value type; both fields are set by the initializers in allStats.
	/// </summary>
	public class StatInstance
	{
		public string id;
		public StatType type;
	}
	
	/// <summary>
	/// Holds one entry for each of the eleven name constants above. All are Int except
	/// TimeAirborneInFreeRoam, which is Float because it measures time rather than counting events.
	/// </summary>
	public static StatInstance []allStats = 
	{
		new StatInstance(){id = TotalLevelsPlayed, type = StatType.Int}, 
		new StatInstance(){id = DriftTracksPlayed, type = StatType.Int},
		new StatInstance(){id = DriftkhanasPlayed, type = StatType.Int},
		new StatInstance(){id = MtnLevelsPlayed, type = StatType.Int},
		new StatInstance(){id = FellIntoWaterCount, type = StatType.Int},
		new StatInstance(){id = TimeAirborneInFreeRoam, type = StatType.Float},
		new StatInstance(){id = PaintJobCount, type = StatType.Int},
		new StatInstance(){id = BlocksSmashedCount, type = StatType.Int},
		new StatInstance(){id = SpinZoneCount, type = StatType.Int},
		new StatInstance(){id = DonutCount, type = StatType.Int},
		new StatInstance(){id = PerfectDriftLineCount, type = StatType.Int}
	};
}
