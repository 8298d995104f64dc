/*
 * Picks a random adjective from one of five fixed word lists, tiered from low to monster, and
 * returns it with a trailing space.
 */
using UnityEngine;

public class RandomTrickString : MonoBehaviour
{
	public static string RandomWordStringLow()
	{
		string[] wordList = {
            "meh",
            "acceptable",
            "space-cadet",
            "tiny",
            "mini"
        };
        string str = string.Empty;
        // Random.Range with integer arguments excludes the upper bound, so every index in the list
        // can be chosen and none falls out of range.
        str += wordList[Random.Range(0, wordList.Length)] + " ";
        return str;
	}
    public static string RandomWordStringMedium()
    {
        // Shares "acceptable" with the low list, so that word can come from either tier.
        string[] wordList = {
            "alright",
            "surf-style",
            "decent",
            "acceptable"
        };
        string str = string.Empty;
        str += wordList[Random.Range(0, wordList.Length)] + " ";
        return str;
    }
    public static string RandomWordStringLarge()
    {
        string[] wordList = {
            "mad-decent",
            "steezy",
            "fly",
            "fabulous"
        };
        string str = string.Empty;
        str += wordList[Random.Range(0, wordList.Length)] + " ";
        return str;
    }
    public static string RandomWordStringHuge()
    {
        string[] wordList = {
            "huge",
            "mad-steezy",
            "breathtaking",
            "magnificent",
            "marvelous"
        };
        string str = string.Empty;
        str += wordList[Random.Range(0, wordList.Length)] + " ";
        return str;
    }
    public static string RandomWordStringMonster()
    {
        string[] wordList = {
            "holy $%##",
            "wow",
            "gruesome",
            "#swag",
            "nail-biting",
            "zed-approved"
        };
        string str = string.Empty;
        str += wordList[Random.Range(0, wordList.Length)] + " ";
        return str;
    }
}
