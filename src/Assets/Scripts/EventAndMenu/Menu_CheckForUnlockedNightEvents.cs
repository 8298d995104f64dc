/*
 * Attaches to a menu object; its Awake handler has an empty body.
 */
using UnityEngine;

public class Menu_CheckForUnlockedNightEvents : MonoBehaviour {

	void Awake () {
	}
}
