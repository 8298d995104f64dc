/*
 * Shared base for left/right selectors on a menu button. A subclass fills index, optionListLength
 * and stringList in its Start, then calls base.Start, which caches the arrow objects and draws the
 * current label. Previous and Next move index by one inside 0..optionListLength, call the subclass
 * Save right after each change and redraw. When a step is not possible, nothing is saved. After
 * every press a coroutine puts UI focus back on the parent button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parent class to different options
/// </summary>
public abstract class Option : MonoBehaviour
{
    /// <summary>
    /// Its Selected/Label and DeSelected/Label texts show the current entry, and it gets focus back
    /// after each press.
    /// </summary>
    public GameObject parentGameobject; //the button this is attached to

    //option list properties
    [HideInInspector]
    public int index = 0;
    /// <summary>
    /// The highest valid index, not a count: a list with two entries gives 1.
    /// </summary>
    [HideInInspector]
    public int optionListLength = 0;
    [HideInInspector]
    public List<String> stringList;

    //corresponding interior gameobjecst from the option prefab
    private GameObject lArrow_Selected;
    private GameObject rArrow_Selected;
    private GameObject lArrow_DeSelected;
    private GameObject rArrow_DeSelected;
    private GameObject PreviousOptionObject;
    private GameObject NextOptionObject;

    //===START FOUNDATION FUNCTIONS================================
    public virtual void Start()
    {
        StartInit();
    }
    public void StartInit()
    {
        //grab the selected/arrow gameObjects
        lArrow_Selected = transform.parent.Find("Selected/LArrow").gameObject;
        rArrow_Selected = transform.parent.Find("Selected/RArrow").gameObject;
        lArrow_DeSelected = transform.parent.Find("DeSelected/LArrow").gameObject;
        rArrow_DeSelected = transform.parent.Find("DeSelected/RArrow").gameObject;

        // Prev and Next are children of this object, while the arrows above are looked up under
        // its parent.
        PreviousOptionObject = transform.Find("Prev").gameObject;
        NextOptionObject = transform.Find("Next").gameObject;

        //do an update for the UI
        UpdateOptionTextAndArrows();
    }
    public abstract void Save();
    /// <summary>
    /// Reselects the button only at the end of the frame, so the selection is set after the rest of
    /// this frame's work.
    /// </summary>
    public IEnumerator WaitToSetSelectedGameObject()
    {
        yield return new WaitForEndOfFrame();
        EventSystem.current.SetSelectedGameObject(parentGameobject, null);
    }

    //===MOVE to previous or next value of this option=======================
    public virtual void Previous()
    {
        // Every successful step saves at once; there is no separate confirm step.
        if (index > 0)
        {
            index--;
            Save();
            UpdateOptionTextAndArrows();
        }
        else if (index == 0)
        {
            UpdateOptionTextAndArrows();
        }

        StartCoroutine(WaitToSetSelectedGameObject());
        
    }
    public virtual void Next()
    {
        // optionListLength is inclusive, so with 11 entries index stops at 10.
        if (index < optionListLength)
        {
            index++;
            Save();
            UpdateOptionTextAndArrows();
        }
        else if (index == 0)
        {
            UpdateOptionTextAndArrows();
        }

        StartCoroutine(WaitToSetSelectedGameObject());
    }

    //===UPDATE UI============================
    public virtual void UpdateOptionTextAndArrows()
    {
        // index must be within 0..Count-1, because the List indexer throws for a saved value
        // outside that range.
        parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text = stringList[index];
        parentGameobject.transform.Find("DeSelected/Label").GetComponent<Text>().text = stringList[index];

        UpdateArrows();
    }
    public void UpdateArrows()
    {
        // The first two tests must come before the index == optionListLength test. Otherwise a
        // one-entry list, where index and length are both 0, would fall into the last-entry case
        // and show the left arrows.
        if (index == 0 && index != optionListLength)
        {
            lArrow_Selected.SetActive(false);
            lArrow_DeSelected.SetActive(false);
            rArrow_Selected.SetActive(true);
            rArrow_DeSelected.SetActive(true);
            PreviousOptionObject.SetActive(false);
            NextOptionObject.SetActive(true);
        }
        else if (index == 0 && index == optionListLength)
        {
            lArrow_Selected.SetActive(false);
            lArrow_DeSelected.SetActive(false);
            rArrow_Selected.SetActive(false);
            rArrow_DeSelected.SetActive(false);
            PreviousOptionObject.SetActive(false);
            NextOptionObject.SetActive(false);
        }
        else if (index == optionListLength)
        {
            lArrow_Selected.SetActive(true);
            lArrow_DeSelected.SetActive(true);
            rArrow_Selected.SetActive(false);
            rArrow_DeSelected.SetActive(false);
            PreviousOptionObject.SetActive(true);
            NextOptionObject.SetActive(false);
        }
        else
        {
            lArrow_Selected.SetActive(true);
            lArrow_DeSelected.SetActive(true);
            rArrow_Selected.SetActive(true);
            rArrow_DeSelected.SetActive(true);
            PreviousOptionObject.SetActive(true);
            NextOptionObject.SetActive(true);
        }
    }
}
