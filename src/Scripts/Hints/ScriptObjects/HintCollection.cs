/*
 * Component holding an inspector-editable array of GameplayHint entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintCollection : MonoBehaviour
{
    public GameplayHint[] hints;
}
