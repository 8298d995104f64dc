/*
 * Spawns, configures and updates the player's car. RefreshPlayer takes the saved car, or the
 * replay's car during playback, and destroys any previous car. It then instantiates the prefab
 * through CreateCar, and InitializePlayer caches the car's physics and drivetrain, sets up the
 * gear display and applies the saved difficulty. CreateCar can also build non-colliding ghost cars
 * from replay data. Each frame, Update refreshes the manual gear label and releases the car from
 * kinematic mode, while UpdatePaused freezes it; static helpers read and write the car and paint
 * choices in SaveGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : Manager
{
    #region Member Functions

	public PlayerManager()
        : base()
    {
        // The car spawns during construction, so a spawn marker or the PlayerSpawnSingleton must
        // already be in the scene.
        RefreshPlayer();
    }

    /// <summary>
    /// Runs only after a car exists. The drivetrain must be cached before LoadDifficulty, which
    /// writes its power, torque and ratios.
    /// </summary>
    private void InitializePlayer()
    {
        playerRigidBody = PlayerObject.GetComponent<Rigidbody>();
        drivetrain = PlayerObject.GetComponent<Drivetrain>();

        //Get Audio
        carAudioSources = new List<AudioSource>();

        SetTransmission();

        // Collects every CarAudio-tagged AudioSource in the whole scene, not only those under this
        // car.
        GameObject[] carAudio = GameObject.FindGameObjectsWithTag("CarAudio");
        foreach (GameObject ca in carAudio)
        {
            carAudioSources.Add(ca.GetComponent<AudioSource>());
        }

        LoadDifficulty();
    }

    /// <summary>
    /// Saves the choice immediately; it takes effect the next time RefreshPlayer reads
    /// GetCarConstant.
    /// </summary>
    public static void SetSelectedCar(int carConstant)
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, carConstant);
        SaveGame.Save();
    }

    private void SetTransmission()
    {
        // The display is found by scene path once and kept in the public field, so a value
        // assigned beforehand is kept.
        if (gearDisplayGameObject == null)
        {
            gearDisplayGameObject = GameObject.Find("InGameOverlay/Canvas/SafeRegionScale/GearDisplay");
        }

        // Automatic (1) is the default when no setting is saved. It hides the display and never
        // sets gearDisplay, so Update skips the label.
        if (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 1) == 1)
        {
            gearDisplayGameObject.SetActive(false);
            isTransmissionAutomatic = true;
            Debug.Log("hide gear display");
        }
        else
        {
            gearDisplayGameObject.SetActive(true);
            gearDisplay = gearDisplayGameObject.transform.Find("label").GetComponent<Text>();
            isTransmissionAutomatic = false;
        }
    }

    public static void ResetColorAndLivery()
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_COLOR, 0);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
        SaveGame.Save();
    }

    public static void ResetLivery()
    {
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
        SaveGame.Save();
    }

    /// <summary>
    /// Can be called again to swap cars: the old car is destroyed and a new one is built from the
    /// current selection.
    /// </summary>
    public void RefreshPlayer()
    {
        if (PlayerObject != null)
        {
            UnityEngine.Object.Destroy(PlayerObject);
        }

        Debug.Log("RefreshPlayer");

        int currentCarConstant = GetCarConstant();
        // During replay playback, the recorded car overrides the saved selection.
        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
        {
            currentCarConstant = ReplayManager.Instance().CurrentReplayCarIndex();
        }
        // Each case passes its own constant, so the constant is also the index into
        // car_prefab_names; for example, SUPRA (1) loads Player_Supra. An unknown value creates no
        // car here.
        switch (currentCarConstant)
        {
            case BMW_E30:
                PlayerObject = CreateCar(BMW_E30);
                break;
            case AE_86:
                PlayerObject = CreateCar(AE_86);
                break;
            case SUPRA:
                PlayerObject = CreateCar(SUPRA);
                break;
            case SX_240:
                PlayerObject = CreateCar(SX_240);
                break;
            case AE_71:
                PlayerObject = CreateCar(AE_71);
                break;
            case MINIVAN:
                PlayerObject = CreateCar(MINIVAN);
                break;
            default:
                Debug.Log("ERROR: unknown car");
                break;
        }

        if (PlayerObject != null)
        {
            InitializePlayer();
        }
        else
        {
            Debug.Log("PlayerObject is null");
        }
    }

    /// <summary>
    /// Needs LoadLivery and LoadCarColor components somewhere under the current car.
    /// </summary>
    public void RefreshColorAndLivery()
    {
        PlayerObject.transform.GetComponentInChildren<LoadLivery>().LoadAndSaveRandomLivery();
        PlayerObject.transform.GetComponentInChildren<LoadCarColor>().LoadAndSaveRandomColor();
    }

    /// <summary>
    /// Passing replay data makes a ghost car; null makes a normal drivable car. The returned object
    /// is not stored in PlayerObject, so the caller decides where it goes.
    /// </summary>
    public GameObject CreateCar(int carConstant, ReplayManager.ReplayData ghostReplayData = null)
    {
        // The spawn pose is chosen in this order: a PlayerPrefabPosition marker, then the cached
        // marker pose (ghost cars only), then a PlayerSpawnPositionNew marker, then the overworld
        // spawn from PlayerSpawnSingleton.
        Vector3 spawnPos = Vector3.zero;
        Quaternion spawnRotation = Quaternion.identity;

        bool IsGhostCar = !(ghostReplayData == null);

        var spawnPositionObject = GameObject.Find("PlayerPrefabPosition");
        if (spawnPositionObject)
        {
            // First CreateCar usually happens with spawn location object
            spawnPos = spawnPositionObject.transform.position;
            spawnRotation = spawnPositionObject.transform.rotation;

            prefabSpawnPos = spawnPos;
            prefabSpawnRotation = spawnRotation;
            // The marker is destroyed once its pose is cached, so later ghosts reuse the cache. A
            // cached pose of exactly Vector3.zero counts as not cached.
            UnityEngine.Object.Destroy(spawnPositionObject);
        }
        else if (prefabSpawnPos != Vector3.zero && IsGhostCar)
        {
            // If there are multiple cars this will get called for subsequent cars
            spawnPos = prefabSpawnPos;
            spawnRotation = prefabSpawnRotation;
        }
        else if (GameObject.Find("PlayerSpawnPositionNew"))
        {
            Debug.Log("spawned in CAR??");
            var transformObject = GameObject.Find("PlayerSpawnPositionNew");
            spawnPos = transformObject.transform.position;
            spawnRotation = transformObject.transform.rotation;
        }
        else
        {
            Debug.Log("spawned in overworld");
            // Position is read before rotation because GetOverworldSpawnRotation clears a
            // level-set spawn, and a later position read would then fall back to the world marker.
            spawnPos = PlayerSpawnSingleton.instance.GetOverworldSpawnPosition();
            spawnRotation = PlayerSpawnSingleton.instance.GetOverworldSpawnRotation();
        }

        // The prefab path is Prefabs/Cars/ plus the name at carConstant; a constant outside 0 to 5
        // throws IndexOutOfRangeException.
        GameObject car = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Cars/" + car_prefab_names[carConstant]), spawnPos, spawnRotation) as GameObject;

        if (IsGhostCar)
        {
            SetupGhostCar(car, ghostReplayData);
        }
        return car;
    }

    /// <summary>
    /// Turns a spawned car into a visual-only copy that takes its paint from the recorded replay
    /// rather than the player's saved choices.
    /// </summary>
    private void SetupGhostCar(GameObject carObject, ReplayManager.ReplayData ghostReplayData)
    {
        // Make non collidable
        Collider[] colliders = carObject.GetComponentsInChildren<Collider>();
        foreach (Collider col in colliders)
        {
            col.enabled = false;
        }
        // Make non physics
        Rigidbody rb = carObject.GetComponentInChildren<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = true;
        }
        // Load car livery
        LoadLivery carLivery = carObject.GetComponentInChildren<LoadLivery>();
        if (carLivery)
        {
            carLivery.SetLivery(ghostReplayData.carLivery);
            carLivery.isGhost = true;
        }
        LoadCarColor carColor = carObject.GetComponentInChildren<LoadCarColor>();
        if (carColor)
        {
            carColor.SetColor(ghostReplayData.carColor);
            carColor.isGhost = true;
        }
        // Make skids gray
        if (carObject.transform.Find("Body/Wheels/WheelFL/Skidmarks") != null)
        {
            // The front-left check stands in for all four wheels: a car with that skidmark must
            // also have the other three.
            carObject.transform.Find("Body/Wheels/WheelFL/Skidmarks").GetComponent<Renderer>().material.color = Color.gray;
            carObject.transform.Find("Body/Wheels/WheelFR/Skidmarks").GetComponent<Renderer>().material.color = Color.gray;
            carObject.transform.Find("Body/Wheels/WheelRL/Skidmarks").GetComponent<Renderer>().material.color = Color.gray;
            carObject.transform.Find("Body/Wheels/WheelRR/Skidmarks").GetComponent<Renderer>().material.color = Color.gray;
        }
    }

    /// <summary>
    /// Moves an existing car to the overworld spawn and clears its motion and input. With no car,
    /// it rebuilds one instead, which spawns through CreateCar.
    /// </summary>
    public void SpawnInOverworld()
    {
        if (PlayerObject != null)
        {
            PlayerObject.transform.position = PlayerSpawnSingleton.instance.GetOverworldSpawnPosition();
            PlayerObject.transform.rotation = PlayerSpawnSingleton.instance.GetOverworldSpawnRotation();
            PlayerObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;//this is done to immediately stop any rigidbody spinning 
            PlayerObject.GetComponent<Rigidbody>().velocity = Vector3.zero;//this is done to immediately stop any rigidbody movement velocity
            // Clears held input so that axes pressed before the move do not carry over.
            Input.ResetInputAxes();
        }
        else
        {
            Debug.Log("Player is null in SpawnInOverworld()");
            RefreshPlayer();
        }
    }

    /// <summary>
    /// Overwrites engine values on the cached drivetrain from the saved difficulty, which defaults
    /// to 1. Any value other than 0 or 1 gets the same settings as 2. Easy also changes the ratio
    /// of the last entry in gearRatios.
    /// </summary>
    public void LoadDifficulty()
    {
        switch (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1))
        {
            case 0:
                // set easier difficulty
                drivetrain.maxPower = 370f;
                drivetrain.maxTorque = 370f;
                drivetrain.finalDriveRatio = 6.8f;
                drivetrain.gearRatios[drivetrain.gearRatios.Length - 1] = 1.2f;
                break;
            case 1:
                drivetrain.maxPower = 490f;
                drivetrain.maxTorque = 420f;
                drivetrain.finalDriveRatio = 5.8f;
                break;
            case 2:
                drivetrain.maxPower = 600f;
                drivetrain.maxTorque = 510f;
                drivetrain.finalDriveRatio = 4.5f;
                break;
            default:
                drivetrain.maxPower = 600f;
                drivetrain.maxTorque = 510f;
                drivetrain.finalDriveRatio = 4.5f;
                break;

        }
    }

    /// <summary>
    /// Returns AE_86 (0) when nothing has been saved.
    /// </summary>
    public static int GetCarConstant()
    {
        return SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0);
    }

    /// <summary>
    /// Index 0 fails the range check but falls back to AE_86, which is also index 0. So every
    /// in-range index returns its own name, and anything else returns the first name.
    /// </summary>
    public static string GetCurrentCarString(int index)
    {
        if (index > 0 && index < car_names.Length)
        {
            return car_names[index];
        }
        else
        {
            return car_names[AE_86];
        }
    }

    /// <summary>
    /// Returns the shared static array itself, so any change a caller makes is seen by every
    /// reader.
    /// </summary>
    public static string[] GetCarNamesArray()
    {
        return car_names;
    }

    public void Update()
    {
        // Manual transmission only. gear_names is indexed by drivetrain.gear, so gear 0 shows R, 1
        // shows N and 2 shows 1.
        if (!isTransmissionAutomatic && gearDisplay != null)
        {
            gearDisplay.text = string.Empty + gear_names[drivetrain.gear];
            // The label turns red within 200 rpm of maxRPM on either side; for example, maxRPM
            // 7000 with rpm 6850 gives 150, so it is red.
            if (Mathf.Abs(drivetrain.maxRPM - drivetrain.rpm) < 200)
            {
                gearDisplay.color = Color.red;
            }
            else
            {
                gearDisplay.color = Color.white;
            }
        }

        // Every running frame releases the car; together with UpdatePaused, this keeps the car
        // frozen until the state becomes RUNNING.
        DisableKinematic();
    }

    public void UpdatePaused()
    {
        MakeKinematic();
    }

    /// <summary>
    /// Checks first, so the property is written only when the state actually changes.
    /// </summary>
    public void MakeKinematic()
    {
        if (!PlayerObject.GetComponent<Rigidbody>().isKinematic)
        {
            PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    public void DisableKinematic()
    {
        if (PlayerObject.GetComponent<Rigidbody>().isKinematic)
        {
            PlayerObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// Gear 2 is the index of "1" in gear_names, since 0 and 1 are reverse and neutral.
    /// </summary>
    public void StartInFirstGear()
    {
        // start on first gear
        drivetrain.gear = 2;
    }

    /// <summary>
    /// Coroutine that sets gear 2 again every frame until about half a second of frame time has
    /// passed, roughly 30 frames at 60 fps. PlayerManager is not a MonoBehaviour, so a
    /// MonoBehaviour has to run it with StartCoroutine.
    /// </summary>
    public IEnumerator StartInFirstGearHack()
    {
        StartInFirstGear();

        float accumulateTime = 0;

        // Keep forcing first gear for half a second after the start
        while (accumulateTime < 0.5f)
        {
            drivetrain.gear = 2;
            accumulateTime += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Searches the scene by tag on every call, so it reaches each tagged source present at that
    /// moment; each one must carry an AudioSource.
    /// </summary>
    public void MuteAllAudioSources()
    {
        GameObject[] carAudio = GameObject.FindGameObjectsWithTag("CarAudio");
        foreach (GameObject ca in carAudio)
        {
            AudioSource s = ca.GetComponent<AudioSource>();
            s.mute = true;
        }
    }

    public void UnMuteAllAudioSources()
    {
        GameObject[] carAudio = GameObject.FindGameObjectsWithTag("CarAudio");
        foreach (GameObject ca in carAudio)
        {
            AudioSource s = ca.GetComponent<AudioSource>();
            s.mute = false;
        }
    }

    #endregion

    #region Member Variables

	/// <summary>
	/// The current car; RefreshPlayer replaces it and destroys the old one.
	/// </summary>
	public GameObject PlayerObject;
	public Rigidbody playerRigidBody;

	/// <summary>
	/// Pose of the PlayerPrefabPosition marker, cached when the marker is used; Vector3.zero means
	/// nothing is cached.
	/// </summary>
	private Vector3 prefabSpawnPos = Vector3.zero;
    private Quaternion prefabSpawnRotation = Quaternion.identity;

	/// <summary>
	/// The order matches drivetrain gear indices: 0 is reverse, 1 is neutral, and 2 to 7 are gears
	/// one to six.
	/// </summary>
	private string[] gear_names = new string[] 
	{ 
		"R",
		"N",
		"1",
		"2",
		"3",
		"4",
		"5",
		"6"
	};
	private List<AudioSource> carAudioSources;

	private Drivetrain drivetrain;
	private Text gearDisplay;

	public GameObject gearDisplayGameObject;

	/// <summary>
	/// Static, so it is shared by every PlayerManager and holds whatever the last SetTransmission
	/// call set.
	/// </summary>
	public static bool isTransmissionAutomatic;

	/// <summary>
	/// These constants are also the indices into car_names and car_prefab_names and the saved
	/// SELECTED_CAR values, so all three must keep the same order.
	/// </summary>
	public const int AE_86 = 0;
	public const int SUPRA = 1;
	public const int BMW_E30 = 2;
	public const int SX_240 = 3;
	public const int AE_71 = 4;
	public const int MINIVAN = 5;
	public static string[] car_names = new string[] { "the original",  "the super", "das whip", "missile", "hooniwagon", "hoonivan"};
	public string[] car_prefab_names = new string[] { "Player_AE86", "Player_Supra", "Player_E30", "Player_240", "Player_AE71", "Player_MINIVAN" };

    #endregion

}
