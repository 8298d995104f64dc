/*
 * Keeps one persistent object that drives the vibration motors on player 0's Rewired joysticks.
 * Callers raise LeftMotorStrength and RightMotorStrength during a frame, either directly or
 * through timed coroutines. Each Update scales the values by the saved VibrationStrength setting,
 * sends them to every joystick that supports vibration, then zeroes them, so a motor keeps running
 * only while something asks for it every frame. Pause and ClearVibration stop the motors, and
 * loading any scene ends the pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using System.Collections;

public class VibrationSingleton : MonoBehaviour
{
    private static VibrationSingleton _instance = null;
    private bool isPaused = false;

    [HideInInspector]
    public float VibrationStrength = 1f;

    private float LeftMotorStrength = 0f;
    private float RightMotorStrength = 0f;

    #region Initialization
    /// <summary>
    /// Lets callers reach the object before its Awake has run: it finds the one placed in the scene
    /// and sets it up the way Awake would. An instance must already exist in the scene.
    /// </summary>
    public static VibrationSingleton instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType<VibrationSingleton>();
                DontDestroyOnLoad(_instance.gameObject);
                _instance.ResetMotorValues();
                _instance.Init();
            }
            return _instance;
        }
    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            ResetMotorValues();
            Init();
        }
        else
        {
            // Any later copy destroys its whole GameObject, so only the first instance stays.
            if (this != _instance)
            {
                Destroy(this.gameObject);
            }
        }
    }
    public void Init()
    {
        // The setting is stored as a whole number that defaults to 10, so 10 gives 1.0 and 5 gives
        // 0.5.
        VibrationStrength = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10) / 10f;
        print("VibrationSingleton Initialized. VibrationStrength: " + VibrationStrength);
    }
    #endregion Initialization

    private void Update()
    {
        if (!isPaused)
        {
            var joysticks = ReInput.players.GetPlayer(0).controllers.Joysticks;

            // Update Player's Cars Vibration
            foreach (var joystick in joysticks)
            {
                if (!joystick.supportsVibration) continue;
                joystick.SetVibration(LeftMotorStrength * VibrationStrength, RightMotorStrength * VibrationStrength);
            }
            // Zeroing after sending means the strongest request in each frame wins, and a motor
            // goes quiet one frame after requests stop; values raised after this Update are sent
            // on the next one.
            ResetMotorValues();
        }
        else
        {
            // While paused, the motors are stopped every frame but the stored strengths are kept,
            // so the highest value requested during the pause is sent once on the first Update
            // after it ends.
            var joysticks = ReInput.players.GetPlayer(0).controllers.Joysticks;
            foreach (var joystick in joysticks)
            {
                if (joystick == null) continue;
                if (joystick.supportsVibration)
                {
                    joystick.StopVibration();
                }
            }
        }
    }

    public void SetLeftMotorStrength (float strength)
    {
        // Only ever raises the value: calls of 0.3, then 0.7, then 0.5 in one frame leave 0.7.
        if (strength > LeftMotorStrength)
        {
            LeftMotorStrength = strength;
        }
    }
    public void SetRightMotorStrength(float strength)
    {
        if (strength > RightMotorStrength)
        {
            RightMotorStrength = strength;
        }
    }

    #region Generalized Functions
    public void VibrateLeftMotor(float time, float strength)
    {
        StartCoroutine(VibrateLeftMotorCoroutine(time, strength));
    }
    public void VibrateRightMotor(float time, float strength)
    {
        StartCoroutine(VibrateRightMotorCoroutine(time, strength));
    }

    IEnumerator VibrateLeftMotorCoroutine(float time, float strength)
    {
        float timer = 0f;
        // The timer grows after each yield, so the strength is requested once per frame until time
        // seconds have passed, which is about 30 frames for 0.5 s at 60 fps. A time of 0 or less
        // requests nothing.
        while (timer < time)
        {
            SetLeftMotorStrength(strength);
            yield return null;
            timer += Time.deltaTime;
        }
    }
    IEnumerator VibrateRightMotorCoroutine(float time, float strength)
    {
        float timer = 0f;
        while (timer < time)
        {
            SetRightMotorStrength(strength);
            yield return null;
            timer += Time.deltaTime;
        }
    }
    #endregion Generalized Functions
    IEnumerator IgnoreVibrationDuringLoading()
    {
        float timer = 0f;
        while (timer < 3f)
        {
            ResetMotorValues();
            yield return null;
            timer += Time.deltaTime;
        }
    }
    public void ResetMotorValues()
    {
        LeftMotorStrength = RightMotorStrength = 0f;
    }

    #region Scene Handling
    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        isPaused = false;
    }
    #endregion Scene Handling

    private void OnApplicationQuit()
    {
        ResetMotorValues();
        ClearVibration();
    }

    public void ClearVibration()
    {
        var joysticks = ReInput.players.GetPlayer(0).controllers.Joysticks;
        for (int i = 0; i < joysticks.Count; i++)
        {
            var joystick = joysticks[i];
            if (joystick == null) continue;
            if (joystick.supportsVibration)
            {
                ResetMotorValues();
                joystick.SetVibration(0f, 0f);
                joystick.StopVibration();
            }
        }
        // Also ends every coroutine on this object, including the timed motor vibrations, so they
        // cannot restart the motors afterward.
        StopAllCoroutines();
    }
    public void Pause()
    {
        isPaused = true;
        ClearVibration();
    }
    public void UnPause()
    {
        isPaused = false;
    }
}
