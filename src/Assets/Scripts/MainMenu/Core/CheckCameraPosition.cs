using UnityEngine;

/*
 * Our Cameramover.cs depends on game objects from the main menu to work (i.e. the camera targets)
 * If we're not 'precise', then we want to always go right back to the top menu
 * If we are, we won't have to worry about starting at the right place
 * 
 * We need to do it at runtime...
 */
public class CheckCameraPosition : MonoBehaviour
{
    public CameraMover cameraMover;

    void Start()
    {
        // The flag is used once: cleared after placing the camera, so the next menu load starts at
        // the main menu.
        if (UIStateCache.SpawnInMainMenuEventList)
        {
            cameraMover.StartCameraAtEventSelection();
            UIStateCache.SpawnInMainMenuEventList = false;
        }
        else
        {
            cameraMover.StartCameraAtDefaultPosition();
        }
    }
}
