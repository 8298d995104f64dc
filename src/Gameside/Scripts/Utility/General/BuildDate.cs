/*
 * Turns the executing assembly's version numbers into a build date string.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class BuildDate : MonoBehaviour
{
	public static string GetDateString()
	{
		var version = Assembly.GetExecutingAssembly().GetName().Version;
		// Build counts days and Revision two-second steps past the fixed base; Build 1 and
		// Revision 30 give one day and 60 seconds after it.
		var buildDateTime = new System.DateTime(2000, 1, 1, 0, 0, 0) + new System.TimeSpan(version.Build, 0, 0, version.Revision * 2);
		Debug.Log ("Build Date: " + buildDateTime);
		return buildDateTime.ToString();
	}
}
