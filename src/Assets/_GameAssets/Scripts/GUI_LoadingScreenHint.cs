/*
 * Whenever the object is enabled, shows or hides the hint label from a static flag and fills it
 * with HintManager's next hint when shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUI_LoadingScreenHint : MonoBehaviour {

    /// <summary>
    /// Static, so one setting applies to every instance and persists across scene loads until
    /// changed.
    /// </summary>
    public static bool showHintOnLoad = false;

    public Text hintText;

    private void OnEnable()
    {
        hintText.gameObject.SetActive(showHintOnLoad);
        if (showHintOnLoad)
        {
            hintText.text = HintManager.instance.GetNextHint();
        }
    }
}
