/*
 * Turns a name of the form song!artist, with underscores for spaces, into "song | artist".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ParseSongDetails : MonoBehaviour
{
	public static string GetGoodString(string audioFilename)
	{
		audioFilename = audioFilename.Replace('_', ' ');
		// Night_Drive!Some_Band gives "Night Drive | Some Band". With no "!", IndexOf returns -1
		// and Substring throws.
		string song = audioFilename.Substring(0, audioFilename.IndexOf("!"));
		string artist = audioFilename.Substring(audioFilename.IndexOf("!") + 1);
		return song + " | " + artist;
	}
}
