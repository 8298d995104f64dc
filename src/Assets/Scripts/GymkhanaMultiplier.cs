/*
 * Tracks a score multiplier through three states, advanced by an outside call to Update each
 * frame. AddPoints adds to currentValue and switches to ACTIVE; while active, the text and slider
 * follow progress toward the current level's target, and a value above that target rolls its
 * excess into the next level, up to five levels. After five seconds without points it moves to
 * FADING, which drains the value and steps back down a level each time it empties, until level 0
 * empties and it returns to IDLE. The constructor looks up three UI objects by name, so they must
 * exist in the scene when it is built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GymkhanaMultiplier
{
    public CURRENT_STATE currentState;

    public enum CURRENT_STATE
    {
        IDLE, ACTIVE, FADING
    }

    public float fadeWaitTime;
    public float fadingDeltaTime;
    public float timeSinceLastProgressSound;

    public float timeSincePointsAddedLast;
    public const float TIME_TILL_IDLE = 5.0f;
    private const int MAX_MULTIPLIER = 5;

    /// <summary>
    /// Every level's target is 250, so reaching 260 at level 0 carries 10 into level 1.
    /// </summary>
    private const int MULTIPLIER_1 = 250;
    private const int MULTIPLIER_2 = 250;
    private const int MULTIPLIER_3 = 250;
    private const int MULTIPLIER_4 = 250;
    private const int MULTIPLIER_5 = 250;

    public Text multiplierText;
    public Text currentValueText;
    private Slider multiplierSlider;
    
    [HideInInspector]
    public GameObject player;

    public List<int> multiplierValues;
    public int currentMultiplier;
    public int currentValue;

    public GymkhanaMultiplier()
    {
        SetState(CURRENT_STATE.IDLE);
        fadingDeltaTime = fadeWaitTime = timeSincePointsAddedLast = 0.0f;

        multiplierValues = new List<int>();
        multiplierValues.Add(MULTIPLIER_1);
        multiplierValues.Add(MULTIPLIER_2);
        multiplierValues.Add(MULTIPLIER_3);
        multiplierValues.Add(MULTIPLIER_4);
        multiplierValues.Add(MULTIPLIER_5);
        currentMultiplier = 0;

        multiplierText = GameObject.Find("GUI_MultiplierDisplay").GetComponent<Text>();
        currentValueText = GameObject.Find("GUI_MultiplierValue").GetComponent<Text>();
        multiplierSlider = GameObject.Find("Slider").GetComponent<Slider>();

    }

    public void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }

    public void Update()
    {
        switch (currentState)
        {
            case CURRENT_STATE.IDLE:
                UpdateIdle();
                break;

            case CURRENT_STATE.ACTIVE:
                UpdateActive();
                break;

            case CURRENT_STATE.FADING:
                UpdateFading();
                break;

            default:
                break;
        }

    }

    private void UpdateIdle()
    {
    }

    private void UpdateActive()
    {
        // The displayed level is one-based: currentMultiplier 0 shows "1".
        multiplierText.text = string.Empty + (currentMultiplier + 1);

        currentValueText.text = "value: " + currentValue + "/" + multiplierValues[currentMultiplier];

        // The slider eases toward value/target, closing about 2 * deltaTime of the remaining gap
        // each frame instead of jumping.
        multiplierSlider.value = Mathf.Lerp(multiplierSlider.value, (float)currentValue / (float)multiplierValues[currentMultiplier], Time.deltaTime * 2.0f);

        // The last level (index 4) never rolls over, so currentValue can grow past 250 there.
        if (currentMultiplier < MAX_MULTIPLIER - 1)
        {
            // Only one level is gained per frame, and only when the value is strictly above the
            // target; exactly 250 stays put. Example: 600 at level 0 becomes 350 at level 1 this
            // frame, then 100 at level 2 on the next.
            if (currentValue > multiplierValues[currentMultiplier])
            {
                currentValue -= multiplierValues[currentMultiplier];
                currentMultiplier++;
            }
        }

        timeSincePointsAddedLast += Time.deltaTime;

        if (timeSincePointsAddedLast > TIME_TILL_IDLE)
        {
            SetState(CURRENT_STATE.FADING);
            Debug.Log("IDLE");
        }
    }

    private void UpdateFading()
    {
        fadingDeltaTime += Time.deltaTime;

        // Each tick longer than 0.5 s removes 5 points, clamped at 0, so a full 250 drains in 50
        // ticks, about 25 s.
        if (fadingDeltaTime > 0.5f)
        {
            currentValue = Mathf.Max(currentValue - 5, 0);
            multiplierSlider.value = (float)currentValue / (float)multiplierValues[currentMultiplier];

            if (currentValue <= 0)
            {
                // Dropping a level refills the value to that level's target, so draining continues
                // from a full bar.
                if (currentMultiplier > 0)
                {
                    currentMultiplier--;
                    currentValue = multiplierValues[currentMultiplier];
                    multiplierText.text = string.Empty + (currentMultiplier + 1);
                   AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
                }
                else
                {
                    SetState(CURRENT_STATE.IDLE);
                    Debug.Log("idle");
                }
            }

            fadingDeltaTime = 0.0f;
        }
    }

    /// <summary>
    /// Clearing all three timers restarts the five-second idle countdown; points added during
    /// FADING put it back into ACTIVE at the current level.
    /// </summary>
    public void AddPoints(int points)
    {
        currentValue += points;
        SetState(CURRENT_STATE.ACTIVE);
        fadeWaitTime = fadingDeltaTime = timeSincePointsAddedLast = 0.0f;
    }

    /// <summary>
    /// Leaves the state, the text and the slider unchanged.
    /// </summary>
    public void ResetMultiplier()
    {
        currentMultiplier = currentValue = 0;
    }

   
}
