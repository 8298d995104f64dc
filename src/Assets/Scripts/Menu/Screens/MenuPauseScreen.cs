/*
 * Toggles an in-game pause overlay. A debounced press of Escape or player 0's Start button runs
 * Show or Hide as coroutines, which swap input maps, mute the player's audio, drive the
 * PauseAnimation and change Time.timeScale. isActive flips at once on a press, before the
 * animation coroutine finishes. isWorldAnimationHappening blocks opening, closing, Continue and
 * ResetCar while HideWorldInfoOnly runs. Each time the overlay opens, its world label and progress
 * lines are rebuilt from the mission managers and EventChallengeProgress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Rewired;
using UnityEngine.UI;

public class MenuPauseScreen : MonoBehaviour 
{
    Canvas PauseScreen;
    Text WorldNumberText;
    Text MissionsCompleteText;
    Text EventChallengesCompleteText;
    GameObject FirstSelectedObject;
    GameObject GearDisplayGameobject;

    PauseAnimation pauseScreenAnimation;
    
    /// <summary>
    /// Becomes true as soon as a press opens the overlay and false as soon as a close is requested,
    /// before either animation ends.
    /// </summary>
    bool isActive;
    bool isWorldAnimationHappening;
    /// <summary>
    /// Seconds since the last toggle, counted in unscaled time so it keeps running after Show slows
    /// Time.timeScale to 0.001. A toggle needs more than TIME_OUT_TIME, 0.45 s.
    /// </summary>
    float timeOut;
    const float TIME_OUT_TIME = 0.45f;
    
    void Awake()
    {
        FirstSelectedObject = transform.Find("Canvas/SafeRegionScale/Screens/SelectionOptions/Continue").gameObject;

        // GetComponentInChildren only finds components on active objects by default, so the canvas
        // is fetched and the animation set up before the canvas is deactivated below.
        PauseScreen = GetComponentInChildren<Canvas>();
        pauseScreenAnimation = GetComponent<PauseAnimation>();
        pauseScreenAnimation.Init();

        PauseScreen.gameObject.SetActive(false);
        isActive = isWorldAnimationHappening = false;
        timeOut = 0.0f;
                
        // Both input maps start enabled for gameplay; Show later turns the default map off while
        // keeping UI navigation on.
        ControlSchemeManager.EnableDefaultMap(true);
        ControlSchemeManager.EnableUIMap(true);
        
        CheatManager.ResetPauseScreenCheats();
    }
    
    void Update()
    {
        timeOut += Time.unscaledDeltaTime;

        if (isActive == false)
        {
            // Runs on every closed frame, including the frames while the hide animation is still
            // playing, because isActive is already false by then.
            pauseScreenAnimation.DisableAudioFilter();
        }

        if (isActive == true)
        {
            // Pause-screen cheats are polled only while the overlay is open.
            CheatManager.UpdatePauseScreenCheats();
        }

        UpdateInput();
    }

    void ResetTimeOutTime()
    {
        timeOut = 0.0f;
    }

    void UpdateInput()
    {
        // GetButtonDown is true only on the frame the Start action is pressed, so holding the
        // button toggles once.
        if (Input.GetKeyDown(KeyCode.Escape) || ReInput.players.GetPlayer(0).GetButtonDown("Start"))
        {
            if (isWorldAnimationHappening == false)
            {
                // Opening and closing share the 0.45 s debounce and both reset it, so two quick
                // presses give a single toggle. Presses while the world info animation plays are
                // dropped entirely.
                if (isActive == true && timeOut > TIME_OUT_TIME)
                {
                    ResetTimeOutTime();
                    isActive = false;
                    StartCoroutine(Hide());
                    // Pairs with the Pause call in Show.
                    VibrationSingleton.instance.UnPause();
                }
                else if (isActive == false && timeOut > TIME_OUT_TIME)
                {
                    ResetTimeOutTime();
                    isActive = true;
                    StartCoroutine(Show());
                }
            }
        }
    }

    void InitText()
    {
        // The labels are looked up lazily with GameObject.Find, which only sees active objects, so
        // callers activate the canvas first. The null check covers two of the three fields, but
        // all three are reassigned together.
        if (WorldNumberText == null || MissionsCompleteText == null)
        {
            WorldNumberText = GameObject.Find("WorldInfo/WorldLabel").GetComponent<Text>();
            MissionsCompleteText = GameObject.Find("WorldInfo/MissionsComplete").GetComponent<Text>();
            EventChallengesCompleteText = GameObject.Find("WorldInfo/EventChallengesComplete").GetComponent<Text>();
        }
    }

    void UpdateText()
    {
        if( WorldNumberText != null || MissionsCompleteText != null)
        {
            // Worlds 1 to 5 get mission and event-challenge lines. Worlds 6 to 8 set only the
            // label and leave both strings empty, which clears the lines; any other number logs an
            // error and also clears them.
            int currentWorldNumber = PlayerSpawnSingleton.instance.GetCurrentWorldNumber();
            string text = string.Empty;
            string eventChallengeText = string.Empty;

            switch (currentWorldNumber)
            {
                case 1:
                    WorldNumberText.text = "World " + currentWorldNumber;
            
                    if ( WorldManager.missionManager.world_1_MissionManager.completedMissions == WorldManager.missionManager.world_1_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        text = "all missions complete";
                    }
                    else
                    {
                        // With 3 of 10 missions done, the line reads "3 | 10 missions complete".
                        text += WorldManager.missionManager.world_1_MissionManager.completedMissions;
                        text += " | "; 
                        text += WorldManager.missionManager.world_1_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        text += " missions complete";
                    }

                    // EventChallengeProgress takes a zero-based world index, so world 1 passes 0
                    // and world 5 passes 4.
                    if ( EventChallengeProgress.isAllEventChallengesComplete(0) == true)
                    {
                        eventChallengeText = "all event challenges complete";
                    }
                    else
                    {
                        eventChallengeText += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(0) ;
                        eventChallengeText += " | "; 
                        eventChallengeText += EventChallengeProgress.World_1_Num_Event_Challenges;
                        eventChallengeText += " event challenges complete";
                    }

                    break;

                case 2:
                    WorldNumberText.text = "World " + currentWorldNumber;
                    if (WorldManager.missionManager.world_2_MissionManager.completedMissions == WorldManager.missionManager.world_2_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        text = "all missions complete";
                    }
                    else
                    {
                        text += WorldManager.missionManager.world_2_MissionManager.completedMissions;
                        text += " | ";
                        text += WorldManager.missionManager.world_2_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        text += " missions complete";
                    }

                    if (EventChallengeProgress.isAllEventChallengesComplete(1) == true)
                    {
                        eventChallengeText = "all challenges complete";
                    }
                    else
                    {
                        eventChallengeText += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(1);
                        eventChallengeText += " | ";
                        eventChallengeText += EventChallengeProgress.World_2_Num_Event_Challenges;
                        eventChallengeText += " event challenges complete";
                    }
                   
                    break;
                case 3:
                    WorldNumberText.text = "World " + currentWorldNumber;
                    if (WorldManager.missionManager.world_3_MissionManager.completedMissions == WorldManager.missionManager.world_3_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        text = "all missions complete";
                    }
                    else
                    {
                        text += WorldManager.missionManager.world_3_MissionManager.completedMissions;
                        text += " | ";
                        text += WorldManager.missionManager.world_3_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        text += " missions complete";
                    }

                    if (EventChallengeProgress.isAllEventChallengesComplete(2) == true)
                    {
                        eventChallengeText = "all challenges complete";
                    }
                    else
                    {
                        eventChallengeText += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(2);
                        eventChallengeText += " | "; 
                        eventChallengeText += EventChallengeProgress.World_3_Num_Event_Challenges;
                        eventChallengeText += " event challenges complete";
                    }
                    break;
                case 4:
                    WorldNumberText.text = "World " + currentWorldNumber;
                    if (WorldManager.missionManager.world_4_MissionManager.completedMissions == WorldManager.missionManager.world_4_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        text = "all missions complete";
                    }
                    else
                    {
                        text += WorldManager.missionManager.world_4_MissionManager.completedMissions;
                        text += " | ";
                        text += WorldManager.missionManager.world_4_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        text += " missions complete";
                    }

                    if (EventChallengeProgress.isAllEventChallengesComplete(3) == true)
                    {
                        eventChallengeText = "all challenges complete";
                    }
                    else
                    {
                        eventChallengeText += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(3);
                        eventChallengeText += " | "; 
                        eventChallengeText += EventChallengeProgress.World_4_Num_Event_Challenges;
                        eventChallengeText += " event challenges complete";
                    }
                    break;
                case 5:
                    WorldNumberText.text = "World " + currentWorldNumber;
                    if (WorldManager.missionManager.world_5_MissionManager.completedMissions == WorldManager.missionManager.world_5_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        text = "all missions complete";
                    }
                    else
                    {
                        text += WorldManager.missionManager.world_5_MissionManager.completedMissions;
                        text += " | ";
                        text += WorldManager.missionManager.world_5_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        text += " missions complete";
                    }

                    if (EventChallengeProgress.isAllEventChallengesComplete(4) == true)
                    {
                        eventChallengeText = "all challenges complete";
                    }
                    else
                    {
                        eventChallengeText += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(4);
                        eventChallengeText += " | "; 
                        eventChallengeText += EventChallengeProgress.World_5_Num_Event_Challenges;
                        eventChallengeText += " event challenges complete";
                    }
                    break;
                case 6:
                    WorldNumberText.text = "World " + currentWorldNumber;
                    break;
                case 7:
                    WorldNumberText.text = "Drift Tutorial";
                    break;
                case 8:
                    WorldNumberText.text = "Driftkhana Tutorial";
                    break;
                default:
                    print("ERROR: MUST ADD WORLD X MISSIONS TO THE PAUSE SCREEN");
                    break;
            }

            // Written after the switch so that empty strings wipe any text left over from a world
            // shown earlier.
            MissionsCompleteText.text = text;
            EventChallengesCompleteText.text = eventChallengeText;
        }
        else
        {
            print("Pause Screen World Info Text is null");
        }
    }

    IEnumerator Show()
    {
        // Clears held axes and buttons so the press that opened the overlay is not read again as
        // game or menu input.
        Input.ResetInputAxes();
        
        // While paused, gameplay input is off and UI navigation stays on.
        ControlSchemeManager.EnableDefaultMap(false);
        ControlSchemeManager.EnableUIMap(true);
        PauseScreen.gameObject.SetActive(true);
        WorldManager.playerManager.gearDisplayGameObject.SetActive(false);

        VibrationSingleton.instance.Pause();

       // Every AudioSource under the player object is muted here and unmuted in Hide, whatever
       // mute state each had before.
       AudioSource[] playerAudio = WorldManager.playerManager.PlayerObject.GetComponentsInChildren<AudioSource>();

       foreach (AudioSource audio in playerAudio)
       {
           audio.mute = true;
       }

        // Both branches refresh the text; only the first resolves the label references, which
        // relies on the canvas being activated above.
        if (WorldNumberText == null || MissionsCompleteText == null)
        {
            InitText();
            UpdateText();
        }
        else
        {
            UpdateText();
        }

        yield return StartCoroutine (pauseScreenAnimation.Show());

        // The slowdown starts only once the show animation coroutine has completed; timeOut keeps
        // counting because it uses unscaled time.
        Time.timeScale = 0.001f;
    }

    IEnumerator Hide()
    {
        // Audio and button selection are restored before the hide animation. The canvas and
        // gameplay input come back only after it completes, so input stays on the UI map while the
        // overlay is still visible.
        AudioSource[] playerAudio = WorldManager.playerManager.PlayerObject.GetComponentsInChildren<AudioSource>();

       foreach (AudioSource audio in playerAudio)
       {
           audio.mute = false;
       }
        ResetSelectedObject();

        yield return StartCoroutine(pauseScreenAnimation.Hide());
        
        PauseScreen.gameObject.SetActive(false);
        
        ControlSchemeManager.EnableDefaultMap(true);
        pauseScreenAnimation.DisableBlur();
        
        // The gear display returns only when the transmission is manual.
        if (PlayerManager.isTransmissionAutomatic == false)
        {
            WorldManager.playerManager.gearDisplayGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Public coroutine for other scripts. It sets isWorldAnimationHappening so no toggle, Continue
    /// or ResetCar can start meanwhile, and activates the canvas so InitText can find the labels.
    /// </summary>
    public IEnumerator HideWorldInfoOnly()
    {
        isWorldAnimationHappening = true;
        PauseScreen.gameObject.SetActive(true);

         if (WorldNumberText == null || MissionsCompleteText == null)
        {
            InitText();
            UpdateText();
        }
        else
        {
            UpdateText();
        }

        yield return StartCoroutine(pauseScreenAnimation.HideWorldInfoOnly());
        
        // With a manual transmission the canvas is switched back off; with an automatic one it
        // stays active after the animation.
        if(PlayerManager.isTransmissionAutomatic == false)
        {
            PauseScreen.gameObject.SetActive(false);
        }
        // The flag is cleared only after the animation coroutine has completed, which re-enables
        // toggling.
        isWorldAnimationHappening = false;
    }

    public void Continue()
    {
        // Follows the same close path as a Start press, with the same debounce and world-animation
        // guard.
        if(isWorldAnimationHappening == false && isActive == true && timeOut > TIME_OUT_TIME)
        {
            ResetTimeOutTime();
            isActive = false;
            StartCoroutine(Hide());
            VibrationSingleton.instance.UnPause();
        }
    }

    /// <summary>
    /// Called from both Hide and RespawnPlayer, so the next opening starts on the Continue button.
    /// </summary>
    void ResetSelectedObject()
	{
		//  Resets Selected button to Continue button    
       EventSystem.current.SetSelectedGameObject(FirstSelectedObject, null);
	}

    /// <summary>
    /// Closes without the timeOut check and leaves the timer running; the respawn itself waits
    /// until the overlay is hidden.
    /// </summary>
    public void ResetCar()
    {
        if(isWorldAnimationHappening == false && isActive == true)
        {
            isActive = false;
            StartCoroutine(RespawnPlayer());
            VibrationSingleton.instance.UnPause();
        }
    }

    IEnumerator RespawnPlayer()
    {
        // Waits for the whole Hide coroutine, so the overlay is gone before the fade and respawn
        // start.
        yield return StartCoroutine(Hide());
        ResetSelectedObject();
        AutoFade.FadeForFun(999,0.9f, 0.0f, Color.white);
        yield return new WaitForSeconds(0.9f);

        // The spawn is skipped when there is no player manager, but the fade back still runs.
        if (WorldManager.playerManager != null)
        {
            WorldManager.playerManager.SpawnInOverworld();
        }

        AutoFade.FadeForFun(999,0.0f, 1.0f, Color.white);
        yield return new WaitForSeconds(0.1f);
    }

    public void NavigateToMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is restored to 1 here after
        // Show set it to 0.001.
        AutoFade.LoadLevel(3,0.9f, 1.0f, Color.white);
        Time.timeScale = 1.0f;
        VibrationSingleton.instance.UnPause();
    }


    public void ExitToDesktop()
    {
        VibrationSingleton.instance.UnPause();
        // Application.Quit has no effect in the Unity editor; vibration is unpaused first, as on
        // the other exit paths.
        Application.Quit();
    }
}
