/*
 * Serializable data for one hint: its text, special type and priority.
 */
using UnityEngine;

[System.Serializable]
public class GameplayHint
{
    public string text;
    public HintManager.HintSpecialType specialType;
    public int priority;
}
