using UnityEngine;

/*
 * All of our MenuNavigation.cs files for my menus are basically the same.
 * They're just distinguished by the destination of the camera
 */

public abstract class MenuNavigator : MonoBehaviour {

    /// <summary>
    /// Holds no state or behaviour; the navigation classes shown derive straight from
    /// MonoBehaviour.
    /// </summary>
    void Start()
    {
    }
    void Update()
    {
    }
}
