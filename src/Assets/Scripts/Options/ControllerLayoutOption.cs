/*
 * Lets the player pick one of four controller layouts. The saved position selects a label, a
 * preview object under the "Layouts" node of the parent's parent, and a layout ID. The chosen
 * layout is applied through ControlSchemeManager both at start and on save.
 */
using UnityEngine;
using System.Collections.Generic;


public class ControllerLayoutOption : Option
{
    /// <summary>
    /// Preview objects and IDs are matched to the labels by position, so all three lists must keep
    /// the same order and length.
    /// </summary>
    private List<GameObject> LayoutObjects;
    private List<int> LayoutIDs;

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0);
        
        stringList = new List<string>();
        stringList.Add("layout 1");
        stringList.Add("layout 2");
        stringList.Add("layout 3");
        stringList.Add("layout 4");

        optionListLength = stringList.Count - 1;

        // Both lists must exist before the layout is applied below and before
        // UpdateOptionTextAndArrows reads LayoutObjects.
        InitLayoutObjects();
        InitIDs();

        // A saved position outside 0 to 3 would make this lookup throw.
        ControlSchemeManager.LoadNewLayout(LayoutIDs[index]);

        base.Start();
    }

    private void InitLayoutObjects ()
    {
        LayoutObjects = new List<GameObject>();
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout1").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout2").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout3").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout4").gameObject);
    }

    private void InitIDs()
    {
        LayoutIDs = new List<int>();
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_1_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_2_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_3_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_4_ID);
    }

    public override void UpdateOptionTextAndArrows()
    {
        // Hides every preview first, so only the one for the current position stays visible.
        foreach(GameObject go in LayoutObjects)
        {
            go.SetActive(false);
        }

        LayoutObjects[index].SetActive(true);

        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        // Applies the layout immediately as well as storing the position for the next Start.
        ControlSchemeManager.LoadNewLayout(LayoutIDs[index]);
        
        SaveGame.SetInt (PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, index);
    }
}
