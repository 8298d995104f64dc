/*
 * Toggles the assigned headlight object each time Z is pressed, tracking its state in a flag that
 * starts off.
 */
using UnityEngine;

public class TurnHeadlightsOn : MonoBehaviour
{
	public GameObject HeadlightGameobject;
	private bool active;

	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Z)) {
			print ("TOGGLING HEADLIGHTS");
			HeadlightGameobject.SetActive (!active);
			active = !active;
		}
	}
}
