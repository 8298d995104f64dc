/*
 * Groups child DriftLineDot objects into one drift line, counts how many the car drifts through,
 * and scores them as a batch. Each dot reports through ChildDrifted. The run is scored when every
 * dot is hit, or when one second passes without another hit; the line is then disabled. A disabled
 * line is re-armed when the lap number changes, or after ten seconds if autoReset is set.
 * EvaluateCurve returns a point on a quadratic Bézier from this transform through the two
 * local-space points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DriftLine : MonoBehaviour
{
	public bool autoReset;
	[HideInInspector]
	public static float SPACE_BETWEEN_DOTS = 5f;
	private static float AUTO_RESET_TIME = 10f;
	private static float DRIFT_FINISH_DELAY = 1f;

	private int lastLapIndex;
	public DriftLineDot dotPrefab;

	[NonSerialized] public List<DriftLineDot> childrenDots = new List<DriftLineDot> ();
	private int childrenDriftedCount;
	private bool disabled;

	[HideInInspector]
	public Color defaultColor = new Color (1.0f, 0.23f, 0.23f);
	[HideInInspector]
	public Color driftedColor = new Color (0.21f, 0.21f, 0.21f);
	[HideInInspector]
	public Color disabledColor = new Color (0.5f, 0.5f, 0.5f, 0.2f);

	private static int POINTS_PER_DOT_BASE = 100;
	private static int POINTS_PER_DOT_ADD = 20;

	private float SOUND_PITCH_MIN = 1.0f;
	private float SOUND_PITCH_MAX = 1.55f;

	public Vector3 endPointLocalSpace = new Vector3 (10, 0, 0);
	public Vector3 controlPointLocalSpace = new Vector3 (5, 0, 2);

	private void Start ()
	{
		// childrenDots is filled only here, and its Count is the total used for the pitch and
		// perfect-line checks.
		DriftLineDot[] driftLineDots = gameObject.GetComponentsInChildren<DriftLineDot> ();

		for (int x = 0; x < driftLineDots.Length; x++) {
			childrenDots.Add (driftLineDots [x]);
			driftLineDots [x].Init (this);
		}
	}

	private void Update ()
	{
		int currentLapIndex = (int)GameEntryPoint.levelManager.currentLap;

		// Only an already disabled line is reset, so a lap change never interrupts a line in
		// progress.
		if (currentLapIndex != lastLapIndex) {
			lastLapIndex = currentLapIndex;
			if (disabled) {
				ResetLine ();
			}
		}
	}

	private void ResetLine ()
	{
		Debug.Log ("Resetting line.");
		// Stopping AutoReset keeps a pending timer from resetting the line again after a
		// lap-triggered reset.
		StopCoroutine ("AutoReset");
		childrenDriftedCount = 0;
		for (int x = 0; x < childrenDots.Count; x++) {
			childrenDots [x].SetDotState (DriftLineDot.DotState.ReadyToDrift);
		}
		disabled = false;
	}

	public void ChildDrifted (DriftLineDot d)
	{
		// Pitch rises with the dots already drifted. With 5 dots, the first plays at 1.0 and the
		// third at 1.0 + 0.55 × 2/5 = 1.22.
		float soundPitch = Mathf.Lerp (SOUND_PITCH_MIN, SOUND_PITCH_MAX, (float)childrenDriftedCount / (float)childrenDots.Count);
		AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BELL_MED, soundPitch);

		childrenDriftedCount++;
		
		if (childrenDriftedCount >= childrenDots.Count) {
			DoPoints ();
			StopCoroutine ("ChildDriftCountdown");
		} else {
			StopCoroutine ("ChildDriftCountdown");
			StartCoroutine ("ChildDriftCountdown");
		}
	}

	private IEnumerator ChildDriftCountdown ()
	{
		yield return new WaitForSeconds (DRIFT_FINISH_DELAY);
		DoPoints ();
	}

	private IEnumerator AutoReset ()
	{
		print (" autorest waiting");
		yield return new WaitForSeconds (AUTO_RESET_TIME);
		ResetLine ();
		print (" autorest finished");
	}

	private void DisableLine ()
	{
		for (int x = 0; x < childrenDots.Count; x++) {
			childrenDots [x].SetDotState (DriftLineDot.DotState.Disabled);
		}
		disabled = true;
	}

	private IEnumerator TimedReset ()
	{
		yield return new WaitForSeconds (3f);
		ResetLine ();
	}

	private void DoPoints ()
	{
		if (childrenDriftedCount > 0) {
			int extraDots = childrenDriftedCount - 1;
			// Base of 100 per dot plus 20 × k(k+1)/2 for k extra dots. For 3 dots: 300 + 20 × 6 /
			// 2 = 360.
			int linePoints = POINTS_PER_DOT_BASE * childrenDriftedCount + POINTS_PER_DOT_ADD * (extraDots * (extraDots + 1)) / 2;
			int multiplier = GameEntryPoint.levelManager.pointsManager.GetMultiplier();
			bool perfect = false;
			// A perfect line doubles linePoints after the bonus text has used the undoubled value.
			// The stat is counted only outside replay playback.
			if (childrenDriftedCount >= childrenDots.Count) {
				// Drifted as to complete the line!
				AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.WORLD_UNLOCKED);
				BonusDisplay.AddBonus ("+" + (linePoints * multiplier) + " X2", 0);
				linePoints *= 2;
				perfect = true;

				if (ReplayManager.Instance ().CurrentState != ReplayManager.ReplayState.Playback) {
					Platform.Get ().IncrementStat (GameStatNames.PerfectDriftLineCount, 1);
				}
			} else {
				BonusDisplay.AddBonus ("+" + (linePoints * multiplier), 0);
			}

			//send event challenge notification to challenge manager
			EventChallengeManager.Instance ().NotifyDriftLine (linePoints*multiplier, perfect);

			if (GameEntryPoint.levelManager != null) {
				GameEntryPoint.levelManager.pointsManager.AddPoints (linePoints);
			} else {
				BonusDisplay.AddBonus (Mathf.Abs (linePoints), 0);
			}
		}

		// The line is locked after every scoring pass and stays locked until ResetLine runs.
		DisableLine ();
		if (autoReset) {
			StopCoroutine ("AutoReset");
			StartCoroutine ("AutoReset");
			print ("started autorest");
		}
	}

	// The Bezier curve formula using 3 points
	public Vector3 EvaluateCurve (float t)
	{
		Vector3 startPoint = transform.position;
		Vector3 middlePoint = transform.TransformPoint (controlPointLocalSpace);
		Vector3 endPoint = transform.TransformPoint (endPointLocalSpace);
		
		// At t = 0 this gives the object's position and at t = 1 the end point. At t = 0.5 it
		// gives 0.25 × start + 0.5 × control + 0.25 × end.
		var pos = ((1.0f - t) * (1.0f - t)) * startPoint + 2 * (1.0f - t) * t * middlePoint + (t * t) * endPoint;
		return pos;
	}
}
