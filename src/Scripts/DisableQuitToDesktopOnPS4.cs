/*
 * Unity component whose Start method the engine calls, but which runs no statements.
 */
using UnityEngine;

public class DisableQuitToDesktopOnPS4 : MonoBehaviour
{
	void Start ()
	{
	}
}
