using System.Collections.Generic;
using UnityEngine;

// Picks the hint the loading screen shows. Hints come from the HintCollection beside it; a hint written for
// a circumstance the game has noticed (spin-outs, no drifting, too low a difficulty, crashes) comes first,
// once, and otherwise the ordinary hints take turns, highest priority first.
public class HintManager : MonoBehaviour
{
    public enum HintSpecialType
    {
        None,
        Spinnouts,
        NoDrifting,
        DifficultyTooLow,
        Crashes
    }

    public static HintManager instance;

    private List<HintSpecialType> activeCircumstances = new List<HintSpecialType>();
    private int nextOrdinaryHint;

    void Awake()
    {
        instance = this;
    }

    public void ActivateSpecialCircumstance(HintSpecialType circumstance)
    {
        if (!activeCircumstances.Contains(circumstance))
        {
            activeCircumstances.Add(circumstance);
        }
    }

    public string GetNextHint()
    {
        List<GameplayHint> hints = new List<GameplayHint>(GetComponent<HintCollection>().hints);
        hints.Sort((a, b) => b.priority.CompareTo(a.priority));

        foreach (HintSpecialType circumstance in activeCircumstances)
        {
            GameplayHint hint = hints.Find(h => h.specialType == circumstance);
            if (hint != null)
            {
                activeCircumstances.Remove(circumstance);
                return hint.text;
            }
        }

        List<GameplayHint> ordinary = hints.FindAll(h => h.specialType == HintSpecialType.None);
        if (ordinary.Count == 0)
        {
            return string.Empty;
        }
        GameplayHint next = ordinary[nextOrdinaryHint % ordinary.Count];
        nextOrdinaryHint++;
        return next.text;
    }
}
