/*
 * Holds a shared static text constant, MODE, readable without an instance.
 */
using UnityEngine;

public class StringsForGUI : MonoBehaviour
{
    public static string MODE = "Mode";
}
