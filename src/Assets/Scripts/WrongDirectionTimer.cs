/*
 * Drives the wrong-direction warning HUD. Show turns it on and starts a six-second countdown, and
 * Hide turns it off and resets. Update, called each frame by its owner, ticks the countdown, beeps
 * whenever the whole-second display drops, and ends the level as lost once the time left is one
 * second or less. The HUD objects are found by path at construction.
 */
using UnityEngine;
using UnityEngine.UI;

public class WrongDirectionTimer
{
    private const float COUNTDOWN_TIME = 6.0f;

    private float currentCountdownTime;

    private bool isCountingDown;

    GameObject WarningHud;
    Text timerDisplay;
    

    public WrongDirectionTimer()
    {
        WarningHud = GameObject.Find("WarningGameHUD/Warning");
        timerDisplay = GameObject.Find("WarningGameHUD/Warning/WrongDirection/timer").GetComponent<Text>();
        WarningHud.SetActive(false);
        
        Reset();
    }

    public void Show()
    {
        Debug.Log("showing wrong direction timer");
       
        WarningHud.SetActive(true);
        isCountingDown = true;
    }

    public void Hide()
    {
        WarningHud.SetActive(false);
        Reset();
    }

    void Reset()
    {
        isCountingDown = false;
        currentCountdownTime = COUNTDOWN_TIME;
    }

    public void Update()
    {
        if (isCountingDown)
        {
            float prevCurrentCountdownTime = currentCountdownTime;
            currentCountdownTime -= Time.deltaTime;

            timerDisplay.text = string.Empty + (int)currentCountdownTime;

            // Beeps when the truncated value drops, e.g. from 3.02 to 2.99 the display shows 2 and
            // beeps once.
            if ((int)prevCurrentCountdownTime > (int)currentCountdownTime)
            {
                AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BEEP_LOW);
            }
        }
        else
        {
            WarningHud.SetActive(false);
        }

        if (currentCountdownTime <= 1.0f)
        {
            Debug.Log("---------------timer ran out: game over");
            GameEntryPoint.levelManager.GameOver(false);
            Hide();
            WarningHud.SetActive(false);
        }
    }

   
}
