/*
 * Plain data holder pairing a save key with the integer stored under it.
 */
using UnityEngine;

public class Level 
{
	public string playerPrefsKey;
	public int playerPrefsValue;

	public Level(string playerPrefsKey, int playerPrefsValue)
    {
		this.playerPrefsKey = playerPrefsKey;
		this.playerPrefsValue = playerPrefsValue;
	}
}
