/*
 * Writes the descriptions of up to five event challenges into UI Text labels and switches a
 * Complete or InComplete marker for each. Inside a level it mirrors all of this on a second
 * pause-screen panel. The constructor finds every slot by scene path, and the pause panel is found
 * only when GameEntryPoint.levelManager is set. Refresh first writes the labels, adding progress
 * reports when isDuringOrAfterEvent is true, and then sets the markers. Outside a level the
 * leaderboard comes from LeaderboardScreenUpdater; inside one it is the value saved in SaveGame.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventChallengeDisplayer
{
    /// <summary>
    /// Slots run from 0 to 4. For slot n, the Complete object in CompletionListON and the
    /// InComplete object in CompletionListOFF are always set to opposite states.
    /// </summary>
    private List<GameObject> CompletionListON;
    private List<GameObject> CompletionListOFF;
    private List<UnityEngine.UI.Text> ChallengeList;

    /// <summary>
    /// These pause-screen lists stay empty unless a level manager existed at construction. The
    /// level path indexes them, so levelManager must be in the same state at Refresh as when the
    /// displayer was built.
    /// </summary>
    private List<GameObject> CompletionListONPause;
    private List<GameObject> CompletionListOFFPause;
    private List<UnityEngine.UI.Text> ChallengeListPause;

    public EventChallengeDisplayer()
    {
        Init();
    }

    private void Init()
    {
        ChallengeList = new List<UnityEngine.UI.Text>();
        CompletionListON = new List<GameObject>();
        CompletionListOFF = new List<GameObject>();

        ChallengeListPause = new List<UnityEngine.UI.Text>();
        CompletionListONPause = new List<GameObject>();
        CompletionListOFFPause = new List<GameObject>();

        // GameObject.Find returns only active objects, so each path must be active when the
        // displayer is constructed, or the chained GetComponent or .gameObject call throws.
        ChallengeList.Add(GameObject.Find("Challenges/Challenge1/Label").GetComponent<UnityEngine.UI.Text>());
        ChallengeList.Add(GameObject.Find("Challenges/Challenge2/Label").GetComponent<UnityEngine.UI.Text>());
        ChallengeList.Add(GameObject.Find("Challenges/Challenge3/Label").GetComponent<UnityEngine.UI.Text>());
        ChallengeList.Add(GameObject.Find("Challenges/Challenge4/Label").GetComponent<UnityEngine.UI.Text>());
        ChallengeList.Add(GameObject.Find("Challenges/Challenge5/Label").GetComponent<UnityEngine.UI.Text>());

        CompletionListON.Add(GameObject.Find("Challenges/Challenge1/Complete").gameObject);
        CompletionListON.Add(GameObject.Find("Challenges/Challenge2/Complete").gameObject);
        CompletionListON.Add(GameObject.Find("Challenges/Challenge3/Complete").gameObject);
        CompletionListON.Add(GameObject.Find("Challenges/Challenge4/Complete").gameObject);
        CompletionListON.Add(GameObject.Find("Challenges/Challenge5/Complete").gameObject);

        CompletionListOFF.Add(GameObject.Find("Challenges/Challenge1/InComplete").gameObject);
        CompletionListOFF.Add(GameObject.Find("Challenges/Challenge2/InComplete").gameObject);
        CompletionListOFF.Add(GameObject.Find("Challenges/Challenge3/InComplete").gameObject);
        CompletionListOFF.Add(GameObject.Find("Challenges/Challenge4/InComplete").gameObject);
        CompletionListOFF.Add(GameObject.Find("Challenges/Challenge5/InComplete").gameObject);

        if (GameEntryPoint.levelManager != null)
        {
            ChallengeListPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge1/Label").GetComponent<UnityEngine.UI.Text>());
            ChallengeListPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge2/Label").GetComponent<UnityEngine.UI.Text>());
            ChallengeListPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge3/Label").GetComponent<UnityEngine.UI.Text>());
            ChallengeListPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge4/Label").GetComponent<UnityEngine.UI.Text>());
            ChallengeListPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge5/Label").GetComponent<UnityEngine.UI.Text>());

            CompletionListONPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge1/Complete").gameObject);
            CompletionListONPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge2/Complete").gameObject);
            CompletionListONPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge3/Complete").gameObject);
            CompletionListONPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge4/Complete").gameObject);
            CompletionListONPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge5/Complete").gameObject);

            CompletionListOFFPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge1/InComplete").gameObject);
            CompletionListOFFPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge2/InComplete").gameObject);
            CompletionListOFFPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge3/InComplete").gameObject);
            CompletionListOFFPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge4/InComplete").gameObject);
            CompletionListOFFPause.Add(GameObject.Find("ChallengesPauseScreen/Challenge5/InComplete").gameObject);
        }
    }

    /// <summary>
    /// The label and marker steps each fetch the completion states themselves, using the same
    /// leaderboard source.
    /// </summary>
    public void Refresh(bool isDuringOrAfterEvent)
    {
        LoadLabels(isDuringOrAfterEvent);
        LoadChallengesComplete();
    }


    private void LoadLabels(bool isDuringOrAfterEvent)
    {
        int i = 0;

        // Outside a level only the bare description is shown, with no progress report and no pause
        // copy.
        if (GameEntryPoint.levelManager == null)
        {
            foreach (string challengeDescription in EventChallengeManager.Instance().GetChallengeDescriptions(LeaderboardScreenUpdater.GetCurrentLeaderboard()))
            {
               ChallengeList[i++].text = challengeDescription;
            }
        }
        else
        {
            // Whether a scene object with this name exists decides the progress colour on the main
            // list only, #3B3B3B instead of grey; the pause list always uses grey.
            bool isMorph = GameObject.Find("TheDarkKnightManager") != null;

            //get the progress reports for the challenges
            List<string> ProgressReports = isDuringOrAfterEvent ? EventChallengeManager.Instance().GetChallengeStatusDescriptions() : null;
            List<bool> completionStates = EventChallengeManager.Instance().GetChallengeCompletionStates((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0));

            foreach (string challengeDescription in EventChallengeManager.Instance().GetChallengeDescriptions((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0)))
            {
                if (ProgressReports != null)
                {
                    // A finished challenge shows only its description, with its state shown by the
                    // Complete marker. An unfinished one gets its progress added in a rich-text
                    // colour tag, so description A with report 2/5 becomes "A <color=grey>|
                    // 2/5</color>".
                    if (completionStates[i])
                    {
                        ChallengeList[i].text = challengeDescription;
                        ChallengeListPause[i].text = challengeDescription;
                    }
                    else
                    {
                        if (isMorph)
                        {
                            ChallengeList[i].text     = challengeDescription + " <color=#3B3B3B>| " + ProgressReports[i] + "</color>";
                            ChallengeListPause[i].text = challengeDescription + " <color=grey>| " + ProgressReports[i] + "</color>";
                        }
                        else
                        {
                            ChallengeList[i].text     = challengeDescription + " <color=grey>| " + ProgressReports[i] + "</color>";
                            ChallengeListPause[i].text = challengeDescription + " <color=grey>| " + ProgressReports[i] + "</color>";
                        }
                    }
                }
                else
                {
                    ChallengeList[i].text = challengeDescription;
                    ChallengeListPause[i].text = challengeDescription;
                }
                // Going past five descriptions, or having completion or report lists shorter than
                // the descriptions, would index out of range.
                i++;
            }
        }
    }

    private void LoadChallengesComplete()
    {
        int i = 0;

        if (GameEntryPoint.levelManager == null)
        {
            foreach (bool isComplete in EventChallengeManager.Instance().GetChallengeCompletionStates(LeaderboardScreenUpdater.GetCurrentLeaderboard()))
            {
                // Outside a level the markers use the leaderboard from LeaderboardScreenUpdater,
                // the same one LoadLabels used, so text and markers describe the same challenges.
                CompletionListON[i  ].SetActive(isComplete);
                CompletionListOFF[i++].SetActive(!isComplete);
            }
        }
        else
        {
            // Check for completion states
            foreach (bool isComplete in EventChallengeManager.Instance().GetChallengeCompletionStates((Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0)))
            {
                // In a level the saved leaderboard enum, defaulting to 0, drives both panels, and
                // each pause-screen marker copies its main-screen counterpart for the same slot.
                CompletionListON[i].SetActive(isComplete);
                CompletionListOFF[i].SetActive(!isComplete);
                CompletionListONPause[i].SetActive(isComplete);
                CompletionListOFFPause[i++].SetActive(!isComplete);
            }
        }
    }
}
