/*
 * Leaderboard names, filter options and the record shape for one leaderboard row. The two name
 * arrays run in parallel: both hold 33 entries, and the entry at a given index in
 * k_LeaderboardNamesForDisplay is the label for the board named at that index in
 * k_LeaderboardNames.
 */
using UnityEngine;

public class LeaderboardTypes
{
	/// <summary>
	/// Names sent to the leaderboard service; each is the display name followed by "_ZE", so index
	/// 0 is "Drifting_ZE".
	/// </summary>
	public static string []k_LeaderboardNames =
	{
		"Drifting_ZE",
		"Bonus Blocks_ZE",
		"Clipping Points_ZE",
		"Donuts_ZE",
		"Spin-Zones_ZE",
		"Nagano_ZE",
		"Sendai_ZE",
		"Sapporo_ZE",
		"Chiba_ZE",
		"Fukuoka_ZE",
		"Saitama_ZE",
		"Hiroshima_ZE",
		"Sakai_ZE",
		"Okayama_ZE",
		"Hamamatsu_ZE",
		"Osaka_ZE",
		"Nagoya_ZE",
		"Yokohama_ZE",
		"Kobe_ZE",
		"Kyoto_ZE",
		"Tokyo_ZE",
		"Yamaguchi_ZE",
		"Kochi_ZE",
		"Suzuka_ZE",
		"Mount Hotaka_ZE",
		"Mount Haruna_ZE",
		"Mount Kasa_ZE",
		"Mount Nikko_ZE",
		"Mount Kzumo_ZE",
		"Mount Naeba_ZE",
		"Mount Aka_ZE",
		"Mount Hokuchin_ZE",
		"Mount Hotakadake_ZE"
	};

	/// <summary>
	/// Labels shown to the player; the order must match k_LeaderboardNames exactly, or a board
	/// would appear under the wrong name.
	/// </summary>
	public static string []k_LeaderboardNamesForDisplay =
	{
		"Drifting",
		"Bonus Blocks",
		"Clipping Points",
		"Donuts",
		"Spin-Zones",
		"Nagano",
		"Sendai",
		"Sapporo",
		"Chiba",
		"Fukuoka",
		"Saitama",
		"Hiroshima",
		"Sakai",
		"Okayama",
		"Hamamatsu",
		"Osaka",
		"Nagoya",
		"Yokohama",
		"Kobe",
		"Kyoto",
		"Tokyo",
		"Yamaguchi",
		"Kochi",
		"Suzuka",
		"Mount Hotaka",
		"Mount Haruna",
		"Mount Kasa",
		"Mount Nikko",
		"Mount Kzumo",
		"Mount Naeba",
		"Mount Aka",
		"Mount Hokuchin",
		"Mount Hotakadake"
	};

	/// <summary>
	/// Chooses which set of rows a leaderboard query returns.
	/// </summary>
	public enum LeaderboardFilter
	{
		Global,
		AroundUser,
		Friends,
		OnlyMe,
	}

	/// <summary>
	/// Chooses whose recorded run, if any, is used as the ghost car.
	/// </summary>
	public enum GhostCarFilterType
	{
		None,
		OnlyMe,
		Global
	}
		
	
	/// <summary>
	/// Holds one leaderboard row; replayInfo stores the data that goes with the row's run.
	/// </summary>
	public struct LeaderboardEntry
	{
		public string platformUserID;
		public string platformUserName;  
		public int rank;
		public int score;
		public int scoreDetails;
		public string replayInfo;
	}
}
