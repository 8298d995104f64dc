/*
 * Colour picker built on Option: it lists CarColorStrings.carColors starting from the saved colour
 * index, and Save stores the index and reloads the car colour.
 */
using UnityEngine;

public class ColorSelectOptions : Option
{
    public override void Start ()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR, 0); 
        InitColors ();
        optionListLength = stringList.Count - 1;
        base.Start ();
    }

    void InitColors ()
    {
        for (int i = 0; i < CarColorStrings.carColors.Length; i++)
        {
            stringList.Add (CarColorStrings.carColors [i]);
        }
    }

    public override void Save ()
    {       
        SaveGame.SetInt (PlayerPrefsConstants.SELECTED_COLOR, index); 
        // Reloads through the first LoadCarColor under the object named "Mesh", which must be
        // active for GameObject.Find to return it.
        GameObject.Find ("Mesh").GetComponentInChildren<LoadCarColor>().Load ();
    }
}
