/*
 * Scores drifting for the player's car as a per-frame combo. Each Update reads the rigidbody's
 * local velocity, turns sideways speed into combo points through AddPoints, and raises a
 * multiplier as the combo grows. DriftExpired banks the combo into totalPoints when no points have
 * come for a while, on a crash with a multiplier above one, or at game over. Game over also saves
 * a personal best, unlocks achievements and uploads the score with replay data. A detector
 * callback zeroes the score and ends the game, and subclasses decide through CheckCorrectDirection
 * whether the car is heading the scoring way.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public abstract class PointsManager : Manager
{
    /// <summary>
    /// Points earned in the current frame's drift; recomputed each Update before being passed to
    /// AddPoints.
    /// </summary>
    public ObscuredFloat currentNewPointsUpdate;
    public ObscuredFloat totalNewPoints;
    /// <summary>
    /// Unbanked combo points; DriftExpired scales them by the multiplier, rounds to tens, adds them
    /// to totalPoints and then clears them.
    /// </summary>
    public ObscuredFloat currentNewDriftPoints;

    /// <summary>
    /// Seconds during which Update skips all scoring after a combo is banked; DriftExpired writes
    /// it into timeSinceLastCrash.
    /// </summary>
    protected const float TIME_FOR_POINTS_COOLDOWN_ON_EXPIRATION = 1.5f;
    /// <summary>
    /// Combo points needed per multiplier step: the multiplier goes from m to m+1 once the combo
    /// exceeds m times this, so with 3000 it reaches 2 above 3000 and 3 above 6000.
    /// </summary>
    protected ObscuredInt NEXT_MULTIPLIER_THRESHOLD = 3000;
    protected const int MAX_MULTIPLIER = 99;

    /// <summary>
    /// Set to zero at the start of every Update; UpdateTimeSinceLastDrift only lets
    /// timeSinceLastDrift grow while it is zero.
    /// </summary>
    public ObscuredInt currentPointsUpdate;
	public ObscuredInt totalPoints;
	public ObscuredInt currentBonus;
    /// <summary>
    /// Seconds since points were last added; drives the HUD shake after one second and the combo
    /// expiry after six.
    /// </summary>
    public float timeSinceLastDrift;

    protected float timeSinceLastProgressSound;
    /// <summary>
    /// Used as a countdown, not an elapsed time: while positive, Update only decreases it and
    /// returns.
    /// </summary>
    protected float timeSinceLastCrash;

    /// <summary>
    /// Starts at 1, returns to 1 whenever a combo is banked, and AddPoints caps it at
    /// MAX_MULTIPLIER.
    /// </summary>
    protected ObscuredInt multiplier;

    public CarDynamics playerCarDynamics;

	float timeAccumulator;

	/// <summary>
	/// Length of the ongoing drift; zero means no drift is in progress, which is how Update counts
	/// a new drift.
	/// </summary>
	public float currentDriftDuration;

	public int numDrifts;
	public int numSpinouts;

	/// <summary>
	/// Last frame's spin-out state, kept so numSpinouts counts only the frame a spin-out begins.
	/// </summary>
	public bool spinningOut;

    /// <summary>
    /// Resets the scoring state, then starts the cheating detector with OnCheaterDetected as its
    /// callback.
    /// </summary>
    public PointsManager()
		: base()
	{
		Reset();

		ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
        ObscuredCheatingDetector.Instance.keepAlive = false;
    }

    /// <summary>
    /// Wipes both the banked score and the combo and ends the level without the finished flag, so
    /// nothing earned before detection is kept.
    /// </summary>
    void OnCheaterDetected()
    {
        currentPointsUpdate = 0;
        currentNewDriftPoints = 0;
        totalPoints = 0;
        currentBonus = 0;
        multiplier = 1;

        GameEntryPoint.levelManager.GameOver(finishedEvent: false);
    }

    /// <summary>
    /// Tells whether the car currently faces the direction in which drifting scores; Update awards
    /// no drift points when it returns false.
    /// </summary>
    public abstract bool CheckCorrectDirection();

    /// <summary>
    /// Adds positive points to the combo, tells the score HUD, and clears the idle timer so the
    /// combo stays alive; zero or negative input is ignored. The multiplier rises by at most one
    /// step per call, plays a sound, and at 15 or more unlocks an achievement.
    /// </summary>
    public virtual void AddPoints(int points)
    {
        if (points > 0)
        {
            currentNewDriftPoints += points;

            GameEntryPoint.levelManager.scoreHUD.AddPoints(points);

            ResetTimeSinceLastDrift();

            if (currentNewDriftPoints > multiplier * NEXT_MULTIPLIER_THRESHOLD && multiplier < MAX_MULTIPLIER)
            {
                multiplier++;
                AudioSingleton.instance.PlaySoundEffect((int)SFXSounds.MULTIPLIERUP);

                if (multiplier >= 15)
                {
                    Platform.Get().UnlockAchievement(GameAchievementNames.MultiplierMaster);
                }
            }
        }
    }

    /// <summary>
    /// Float version used by Update: the combo keeps the fraction, but the HUD is shown the amount
    /// rounded to the nearest ten, e.g. 47.3 becomes 50 and 4.2 becomes 0.
    /// </summary>
    public virtual void AddPoints(float points)
    {
        if (points > 0f)
        {
            currentNewDriftPoints += points;

            GameEntryPoint.levelManager.scoreHUD.AddPoints((int)Mathf.Round(points / 10f) * 10);

            ResetTimeSinceLastDrift();

            if (currentNewDriftPoints > multiplier * NEXT_MULTIPLIER_THRESHOLD && multiplier < MAX_MULTIPLIER)
            {
                multiplier++;
                AudioSingleton.instance.PlaySoundEffect((int)SFXSounds.MULTIPLIERUP);

                if (multiplier >= 15)
                {
                    Platform.Get().UnlockAchievement(GameAchievementNames.MultiplierMaster);
                }
            }
        }
    }

    // A flat score from a level piece, counted like any other points of the combo.
    public void Score(int points)
    {
        AddPoints(points);
    }

    /// <summary>
    /// Banks the combo only when there are combo points and the multiplier is above one, so a combo
    /// still at multiplier one survives the crash. The event challenge manager hears of every
    /// crash.
    /// </summary>
    public virtual void Crash()
	{
        if (currentNewDriftPoints > 0 && GetMultiplier() > 1) {
            AudioSingleton.instance.PlaySoundEffect((int)SFXSounds.DRIFT_EXPIRE);
            DriftExpired();
        }
        EventChallengeManager.Instance().NotifyCrashed();
    }

    /// <summary>
    /// After any cooldown, computes drift points from sideways speed, tracks drift length and
    /// spin-outs, and expires the combo once no points have been added for six seconds.
    /// </summary>
    public virtual void Update ()
	{
        if (timeSinceLastCrash > 0)
        {
            // Nothing else runs while cooling down, so drift, spin-out and expiry checks all pause
            // until it ends.
            timeSinceLastCrash -= Time.deltaTime;
            return;
        }

        // Velocity in the car's own axes: z is forward speed, x is sideways speed.
        Vector3 vecLocalCarVelocity = GameEntryPoint.levelManager.playerManager.playerRigidBody.transform.InverseTransformDirection(GameEntryPoint.levelManager.playerManager.playerRigidBody.velocity);

        currentNewPointsUpdate = 0;
        currentPointsUpdate = 0;
        bool isDrifting = false;
        if (CheckCorrectDirection())
        {
            InitCarDynamics();

            // A drift needs forward speed above 2, all wheels on the ground and sideways speed
            // above 11, in units per second.
            if (vecLocalCarVelocity.z > 2 && playerCarDynamics.AllWheelsOnGround())
            {
                isDrifting = Mathf.Abs(vecLocalCarVelocity.x) > 11;
                if (isDrifting)
                {
                    // Points scale with sideways distance covered this frame: at sideways speed 15
                    // and a 0.02 second frame, 10 * 5 * 15 * 0.02 gives 15 points.
                    currentNewPointsUpdate = 10 * (5f * Mathf.Abs(vecLocalCarVelocity.x * Time.deltaTime));
                    
                    UpdateProgressAudio();

                    AddPoints(currentNewPointsUpdate);
                }
                if (isDrifting)
                {
                    if (timeAccumulator >= 32f / 2000f)
                    {
                        timeAccumulator = 0;
                    }
                }
            }
        }

        if (isDrifting)
        {
            // A zero duration marks the first drifting frame, so each uninterrupted drift is
            // counted once.
            if (currentDriftDuration == 0)
            {
                numDrifts++;
            }
            currentDriftDuration += Time.deltaTime;
        }
        else
        {
            currentDriftDuration = 0;
        }

        // Met on every frame after ten seconds of continuous drifting, so the unlock call repeats
        // until the drift ends.
        if (currentDriftDuration > 10) {
            Platform.Get().UnlockAchievement(GameAchievementNames.TheLongDrift);
        }

        var carController = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<CarController>();

        // Moving backwards faster than 5 counts as a spin-out unless the controller is in reverse.
        bool newSpinningOut = vecLocalCarVelocity.z < -5 && !carController.reverse;
        if (newSpinningOut && !spinningOut)
        {
			if (Debug.isDebugBuild)
			{
				Debug.Log("Spun out!");
			}
            numSpinouts++;

			// The hint is raised on the fifth spin-out and on every one after it.
			if (numSpinouts > 4) {
				HintManager.instance.ActivateSpecialCircumstance (HintManager.HintSpecialType.Spinnouts);
			}
        }
        spinningOut = newSpinningOut;

        timeAccumulator += Time.deltaTime;

        UpdateTimeSinceLastDrift(Time.deltaTime);

        const float drift_shake_time = 1f;
        if (timeSinceLastDrift > drift_shake_time && currentNewDriftPoints > 0)
        {
            // Shake amount is 5, requested every frame from one second without points until the
            // combo expires.
            GameEntryPoint.levelManager.scoreHUD.pointsToAddText.GetComponent<ShakeText>().Shake(6.0f - drift_shake_time); // builds up until the combo expires (combo_expire_time)
        }

        const float combo_expire_time = 6.0f;

        // With combo_expire_time at 6, a combo is banked six seconds after the last points, which
        // also starts the 1.5 second cooldown.
        if (timeSinceLastDrift > combo_expire_time && currentNewDriftPoints > 0)
		{
			DriftExpired();
			AudioSingleton.instance.PlaySoundEffect((int)SFXSounds.DRIFT_EXPIRE);
        }
    }

    /// <summary>
    /// Skipped during replay playback; otherwise banks the open combo first, so totalPoints is
    /// final before it is saved, checked against the achievement thresholds and uploaded.
    /// </summary>
    public virtual void onGameOver()
	{
        Debug.Log("PointsManager.onGameOver.");

        if (ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback)
        {
            Debug.Log("Skipping onGameOver because we're in playback mode.");
            return;
        }

		DriftExpired();
        SetPersonalBest();

        // The upload takes an array of car types; this run contributes only the player's car
        // constant.
        int[] carTypes = { PlayerManager.GetCarConstant() };

        if (totalPoints > 500000) {
            Platform.Get().UnlockAchievement(GameAchievementNames.GoodSkills);
        }

        if (totalPoints > 1000000) {
            Platform.Get().UnlockAchievement(GameAchievementNames.MadSkills);
        }

        if (totalPoints > 2000000) {
            Platform.Get().UnlockAchievement(GameAchievementNames.InsaneSkills);
        }

        byte[] compressedReplayData = ReplayManager.Instance().GetlastReplayDataCompressed();
        int replayBytes = compressedReplayData != null ? compressedReplayData.Length : 0;
        if (Debug.isDebugBuild)
        {
                Debug.Log("Submitting score to Leaderboard: " + GameEntryPoint.levelManager.leaderboardEnum + 
                         "--- Score: " + totalPoints + " car: " + carTypes[0] + " replay bytes: " + replayBytes);
        }

        // Results come back through the four static callbacks below, which forward to the
        // leaderboard screen when one exists.
        Platform.Get().UploadScore(GameEntryPoint.levelManager.leaderboardEnum,
            totalPoints, carTypes, 
            compressedReplayData,
            OnScoreUploaded, ScoreUploadFailed,
            OnGhostUploaded, OnGhostUploadFailed);
	}

    static void OnScoreUploaded(bool newBestScore)
    {
        if (LeaderboardScreenUpdater.Instance())
        {
            LeaderboardScreenUpdater.Instance().OnScoreUploaded(newBestScore);
        }
    }

    static void ScoreUploadFailed(string error)
    {
        Debug.LogWarning("Couldn't upload score. Error: " + error);
        GameMessageDisplay.AddMessage("Couldn't upload score:\n" + error);
    }

    static void OnGhostUploaded()
    {
        if (LeaderboardScreenUpdater.Instance())
        {
            LeaderboardScreenUpdater.Instance().OnGhostUploaded();
        }
    }

    static void OnGhostUploadFailed(string error)
    {
        if (LeaderboardScreenUpdater.Instance())
        {
            LeaderboardScreenUpdater.Instance().OnGhostUploadFailed(error);
        }
    }

    /// <summary>
    /// Grows the idle timer while no points were recorded this frame; otherwise resets it, which
    /// also stops the HUD shake.
    /// </summary>
    public void UpdateTimeSinceLastDrift(float deltaTime)
    {
        if (currentPointsUpdate == 0)
        {
            timeSinceLastDrift += deltaTime;
        }
        else
        {
            ResetTimeSinceLastDrift();
        }
    }

    private void ResetTimeSinceLastDrift()
    {
        timeSinceLastDrift = 0;
        GameEntryPoint.levelManager.scoreHUD.pointsToAddText.GetComponent<ShakeText>().Cancel();
    }

    /// <summary>
    /// Score as if the combo expired now, rounded as in DriftExpired: 1234 combo points at
    /// multiplier 2 adds 2470.
    /// </summary>
    public int getTotalPointsIncludingCurrentCombo() {
        return totalPoints + (int)Mathf.Round(currentNewDriftPoints * multiplier / 10f) * 10;
    }

    /// <summary>
    /// Unmultiplied combo rounded to tens, e.g. 1234.6 gives 1230.
    /// </summary>
    public int getCurrentDriftPointsScore() {
        return (int)Mathf.Round(currentNewDriftPoints / 10f) * 10;
    }

	/// <summary>
	/// Banks the combo by rounding combo times multiplier to the nearest ten: 3456.7 at multiplier
	/// 2 is 6913.4, giving 6910. It then starts the scoring cooldown and resets combo, idle timer
	/// and multiplier, even when the combo was empty.
	/// </summary>
	public void DriftExpired()
    {
        Debug.Log("DRIFT EXPIRED " + (currentNewDriftPoints * multiplier));

        totalPoints += (int)Mathf.Round(currentNewDriftPoints * multiplier / 10f) * 10;

        if (currentNewDriftPoints > 0)
        {
            GameEntryPoint.levelManager.scoreHUD.PointsExpired();
        }
        
        timeSinceLastCrash = TIME_FOR_POINTS_COOLDOWN_ON_EXPIRATION;

        currentNewDriftPoints = 0f;
        timeSinceLastDrift = 0;
        multiplier = 1;
    }

    /// <summary>
    /// Plays the drift sound at most once per 0.12 seconds of accumulated frame time while
    /// drifting.
    /// </summary>
    public void UpdateProgressAudio()
    {
        timeSinceLastProgressSound += Time.deltaTime;

        if (timeSinceLastProgressSound > 0.12f)
        {
            timeSinceLastProgressSound = 0;
            AudioSingleton.instance.PlaySoundEffect((int)SFXSounds.DRIFTINPROGRESS);
        }
    }

    public int GetMultiplier()
    {
        return multiplier;
    }

    /// <summary>
    /// Clears score, bonus, multiplier and timers; the open combo and the drift and spin-out counts
    /// keep their values.
    /// </summary>
    public virtual void Reset()
    {
        currentPointsUpdate = 0;
        totalPoints = 0;
        currentBonus = 0;
        multiplier = 1;

        timeSinceLastCrash = timeSinceLastProgressSound = 0;

        timeAccumulator = 0f;
    }

	/// <summary>
	/// Caches the player's CarDynamics, looking it up again only while the field is unset or
	/// destroyed.
	/// </summary>
	public void InitCarDynamics()
	{
		if (!playerCarDynamics)
		{
			playerCarDynamics = GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<CarDynamics>();
		}
	}

	/// <summary>
	/// Saves totalPoints under the current leaderboard's key only when it beats GetPersonalBest,
	/// then flushes the save.
	/// </summary>
	public virtual void SetPersonalBest()
	{
		string pbString = GetPersonalBestStringConstant();

		if (totalPoints > GetPersonalBest()) {
			SaveGame.SetInt(pbString, totalPoints);
			SaveGame.Save ();
			Debug.Log("PR saved***********************");
		}
	}

	/// <summary>
	/// Takes the higher of the locally saved best and the leaderboard screen's best for the current
	/// leaderboard; when neither is above zero it returns the saved value.
	/// </summary>
	public virtual int GetPersonalBest()
    {
        string pbString = GetPersonalBestStringConstant();
        Leaderboard challengeEnum = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
        int dbBestScore = 0;

        int cachedBestScore = SaveGame.GetInt(pbString, 0);

        if (LeaderboardScreenUpdater.Instance())
        {
            dbBestScore = LeaderboardScreenUpdater.Instance().GetBestScore(challengeEnum);
        }
        int combinedBestScore = Mathf.Max(cachedBestScore, dbBestScore);

        if (combinedBestScore > 0)
        {
            return combinedBestScore;
        }

        return SaveGame.GetInt(pbString, 0);
    }

	/// <summary>
	/// The key is the name of the leaderboard stored in saved settings plus "_PB", so each
	/// leaderboard keeps its own best.
	/// </summary>
	public static string GetPersonalBestStringConstant()
	{
        Leaderboard challengeEnum = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, 0);
        string strViewingLeaderboardConst = challengeEnum.ToString();
        string newPersonalBestConstant = strViewingLeaderboardConst + "_PB";
		return newPersonalBestConstant;
	}
}
