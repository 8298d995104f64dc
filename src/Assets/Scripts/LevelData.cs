/*
 * Holds the selected game mode and the selected track for each category as static index and
 * name-array pairs that any scene can read or set. Each getter turns the current index into a
 * track name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData
{
	public static List<string> ModeStrings;

	public static int ModesPosition = 0;
	/// <summary>
	/// Modes has no getter here; callers index it with ModesPosition themselves.
	/// </summary>
	public static string[] Modes = { "Drift", "Gymkhana", "Mountain", "Tutorial", "TutorialNoDriftPoints", "NightEvent" };
	
	public static int GymkhanaTracksPosition = 0;
	public static string[] GymkhanaTracks = { "Nagano", "Sendai", "Sapporo", "Chiba", "Fukuoka", "Saitama", "Hiroshima", "Sakai", "Okayama" };
	
	/// <summary>
	/// Indexes must stay within their arrays because the getters index directly:
	/// DriftTracksPosition 9 yields "Suzuka", while 10 throws IndexOutOfRangeException.
	/// </summary>
	public static int DriftTracksPosition = 0;
	public static string[] DriftTracks = { "Hamamatsu", "Osaka", "Nagoya", "Yokohama", "Kobe", "Kyoto", "Tokyo",  "Yamaguchi", "Kochi", "Suzuka"};
	
	public static int MtnDriftTracksPosition = 0;
	public static string[] MtnDriftTracks = { "Mount Hotaka", "Mount Haruna", "Mount Kasa", "Mount Nikko" };
	
	public static int NightDriftTracksPosition = 0;
	public static string[] NightDriftTracks = { "Mount Kzumo", "Mount Naeba", "Mount Aka", "Mount Hokuchin", "Mount Hotakadake" };
	
	public static int TutorialTracksPosition = 0;
	public static string[] TutorialTracks = { "Drifting", "Bonus Blocks", "Clipping Points", "Donuts",  "Spin-Zones"};

	public static string getDriftTrackString() {
		return DriftTracks[DriftTracksPosition];
	}

	public static string getMtnDriftTrackString() {
		return MtnDriftTracks[MtnDriftTracksPosition];
	}

	public static string getGymkhanaTrackString() {
		return GymkhanaTracks[GymkhanaTracksPosition];
	}

	public static string getTutorialTrackString() {
		return TutorialTracks[TutorialTracksPosition];
	}

	public static string getNightDriftString() {
		return NightDriftTracks[NightDriftTracksPosition];
	}
}
