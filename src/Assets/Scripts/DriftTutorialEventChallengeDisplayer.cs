/*
 * Shows up to five event challenges as in-world 3D text, with a description label and a progress
 * line for each, and fades out the ones that are finished. Start calls Init and then Refresh. Init
 * finds the ten TextMesh slots by scene path. Refresh calls LoadLabels, which writes the labels
 * once and hides finished challenges. Update then polls EventChallengeManager every frame,
 * rewriting the progress text of unfinished challenges and starting FadeTextOut coroutines for
 * finished ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriftTutorialEventChallengeDisplayer : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 4 match Challenge1 to Challenge5, and ChallengeProgressList uses the same indices
    /// for the progress text beside each label.
    /// </summary>
    private List<TextMesh> ChallengeLabelList;
    private List<TextMesh> ChallengeProgressList;

    void Start()
    {
        Init();
        Refresh();
    }

    private void Init()
    {
        ChallengeLabelList = new List<TextMesh>();
        ChallengeProgressList = new List<TextMesh>();

        // GameObject.Find returns only active objects, so each path must exist and be active at
        // Start, or GetComponent is called on null and throws.
        ChallengeLabelList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge1/Label").GetComponent<TextMesh>());
        ChallengeLabelList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge2/Label").GetComponent<TextMesh>());
        ChallengeLabelList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge3/Label").GetComponent<TextMesh>());
        ChallengeLabelList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge4/Label").GetComponent<TextMesh>());
        ChallengeLabelList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge5/Label").GetComponent<TextMesh>());

        ChallengeProgressList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge1/Progress").GetComponent<TextMesh>());
        ChallengeProgressList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge2/Progress").GetComponent<TextMesh>());
        ChallengeProgressList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge3/Progress").GetComponent<TextMesh>());
        ChallengeProgressList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge4/Progress").GetComponent<TextMesh>());
        ChallengeProgressList.Add(GameObject.Find("ChallengeDisplayInWorld/Challenge5/Progress").GetComponent<TextMesh>());
    }

    public void Refresh()
    {
        LoadLabels();
    }

    private void LoadLabels()
    {
        int i = 0;

        //get the progress reports for the challenges
        List<string> ProgressReports = EventChallengeManager.Instance().GetChallengeStatusDescriptions();
        // Completion states and descriptions both use the saved leaderboard, which defaults to 0
        // when none is stored, while the progress reports take no leaderboard argument.
        List<bool> completionStates = EventChallengeManager.Instance().GetChallengeCompletionStates((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0));

        foreach (string challengeDescription in EventChallengeManager.Instance().GetChallengeDescriptions((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0)))
        {
            // Without progress reports only the label is written; completion is not checked, and
            // the progress slot keeps whatever text it already has.
            if (ProgressReports != null)
            {
                // i pairs the nth description with slot n and entry n of completionStates and
                // ProgressReports, so there can be at most five descriptions and both lists must
                // be at least as long.
                if (completionStates[i])
                {
                    ChallengeLabelList[i].gameObject.SetActive(false);
                    ChallengeProgressList[i].gameObject.SetActive(false);
                    print("finished"+challengeDescription);
                }
                else
                {
                    ChallengeLabelList[i].text = challengeDescription;
                    ChallengeProgressList[i].text = ProgressReports[i];
                }
                
            }
            else
            {
                ChallengeLabelList[i].text = challengeDescription;
            }
            i++;

        }
    }

    /// <summary>
    /// Labels are left as LoadLabels set them; only progress text and fading change here.
    /// </summary>
    void Update()
    {
        List<string> ProgressReports = EventChallengeManager.Instance().GetChallengeStatusDescriptions();
        List<bool> completionStates = EventChallengeManager.Instance().GetChallengeCompletionStates((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0));
        List<string> ChallengeDescriptions = EventChallengeManager.Instance().GetChallengeDescriptions((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0));

        for (int i = 0; i < ChallengeDescriptions.Count; i++)
        {
            if (ProgressReports != null)
            {
                if (completionStates[i])
                {
                    // A fade starts every frame while a challenge is finished, but only the first
                    // one runs. It lowers alpha before its first yield, so every later call sees
                    // alpha below 1 and stops at once.
                    StartCoroutine(FadeTextOut(ChallengeLabelList[i],70f));
                    StartCoroutine(FadeTextOut(ChallengeProgressList[i],70f));
                    
                }
                else
                {
                    ChallengeProgressList[i].text = ProgressReports[i];
                }

            }
        }
    }

    IEnumerator FadeTextOut(TextMesh textmesh, float time)
    {
        if(textmesh.GetComponent<Renderer>().material.color.a != 1)
            yield break;

        float alpha = 1;
        // time counts frames, not seconds. With 70, alpha goes 1, 0.986, 0.971 and so on, and
        // stops after roughly 70 frames once it falls under 0.01.
        float rate = 1 / time;

        while(alpha >= 0.01f)
        {
            alpha -= rate;
            textmesh.GetComponent<Renderer>().material.color = new Color(textmesh.GetComponent<Renderer>().material.color.r, textmesh.GetComponent<Renderer>().material.color.g,
            textmesh.GetComponent<Renderer>().material.color.b, alpha);
            yield return null;
        }
        
    }
}
