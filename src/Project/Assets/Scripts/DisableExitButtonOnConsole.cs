/*
 * Defines a component whose Start method is empty, so attaching it changes nothing.
 */
using UnityEngine;

public class DisableExitButtonOnConsole : MonoBehaviour
{
	void Start ()
	{
	}
}
