/*
 * Holds a coroutine that turns off both assigned audio filters for five seconds, then turns them
 * back on. It does nothing unless both filters are set.
 */
using UnityEngine;
using System.Collections;

public class TempDisableHighPassFilterOnAwake : MonoBehaviour
{
	public AudioHighPassFilter hiFilter;
	public AudioLowPassFilter lowFilter;

	void Start () {
	
	}
	
	IEnumerator TempDisableAudioUI()
	{
		if (hiFilter && lowFilter) {
			hiFilter.enabled = false;
			lowFilter.enabled = false;

			yield return new WaitForSeconds (5.0f);

			hiFilter.enabled = true;
			lowFilter.enabled = true;
		}
	}
}
