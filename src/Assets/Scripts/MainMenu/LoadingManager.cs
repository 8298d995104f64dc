using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    public static PlayerManager playerManager;

    private void Start()
    {
        // A fresh PlayerManager each time this scene starts; static so other scenes can reach it.
        playerManager = new PlayerManager();
        StartCoroutine(GoToNavigateToScene());
    }

    // AutoFade comes through this loading scene on its way to the scene it was asked for: go on there once its fade has ended.
    IEnumerator GoToNavigateToScene()
    {
        while (AutoFade.Fading)
        {
            yield return null;
        }
        // A negative index means no scene is waiting, and this scene stays loaded.
        if (AutoFade.m_Instance.NavigateToScene >= 0)
        {
            SceneManager.LoadScene(AutoFade.m_Instance.NavigateToScene);
        }
    }
}
