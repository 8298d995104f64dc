using UnityEngine;

/// <summary>
/// Base scene component. Subclasses do their setup in Awake, which Unity runs before any Start in
/// the scene, so the saved mode and track are set before GameEntryPoint.Start reads them.
/// </summary>
public class LevelInitializer : MonoBehaviour
{
    public virtual void Awake()
    {
        // Put code that needs to execute on level start here,
        // like setting different game modes and levels.
    }
}
