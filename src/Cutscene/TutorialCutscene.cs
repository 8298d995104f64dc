/*
 * Runs the tutorial intro. Play, called by the world manager, captures the placed positions of the
 * Buddah object and the PC control prompts, moves them out of view, hides the two instruction
 * texts and starts FSM. FSM shows the letterbox, raises the Buddah object with smoke and sound,
 * waits on GoThroughText to step through fourteen lines on key or button presses, sinks the
 * object, slides in the prompts and fades in the instructions. isAnimating is true from Play until
 * FSM ends, and the world manager skips player updates while it is set. SkipCutscene instead
 * deactivates the object, the instructions and all prompts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Rewired;

public class TutorialCutscene : MonoBehaviour {

	// For text box
	List<String> textList;
	/// <summary>
	/// Index of the line on screen; reaching textList.Count ends the dialogue.
	/// </summary>
	int textIndex;
	Text cutsceneText;

	public GameObject Buddah;

	public ParticleSystem smoke;

	Transform LeftControls;
	Transform RightControls;
	/// <summary>
	/// Placed positions captured in Play before the 140-unit offset; the slide-in returns the
	/// prompts here.
	/// </summary>
	Vector3 LeftControlsTargetPosition;
	Vector3 RightControlsTargetPosition;
	public GameObject PC_Controls_Left;
	public GameObject PC_Controls_Right;
	public GameObject PS4_Controls_Left;
	public GameObject PS4_Controls_Right;
	public GameObject Xbone_Controls_Left;
	public GameObject Xbone_Controls_Right;

	/// <summary>
	/// The target is the placed position and the initial one is 30 units lower, e.g. placed at y 10
	/// it starts at y -20.
	/// </summary>
	Vector3 BuddahTargetPosition;
	Vector3 BuddahInitialPosition;

	public TextMesh Instruction1;
	public TextMesh Instruction2;

	public bool isAnimating;


	/**
	 * This method is public, to call triggered from the WorldManager
	 */
	public void Play() {
		textIndex = 0;
		cutsceneText = GameObject.Find ("CameraAnimationOverlay/SafeRegionScale/Text").GetComponent<Text>();
		InitText ();
		cutsceneText.text = string.Empty;

		// Display the controls that are platform specific
		DisplayPlatformSpecificControls();

		// Set the original positions of the controls
		LeftControlsTargetPosition = LeftControls.position;
		// Captured before the offsets below; a prompt placed at x 0 starts at -140 (left) or 140
		// (right) and Move later brings it back to 0.
		RightControlsTargetPosition = RightControls.position;

		// move the controls off to the sides,
		// so we can right away animate them into their places
		LeftControls.position = new Vector3(LeftControls.position.x - 140, LeftControls.position.y, LeftControls.position.z);
		RightControls.position = new Vector3(RightControls.position.x + 140, RightControls.position.y, RightControls.position.z);

		// turn off the controls until they slide in
		LeftControls.gameObject.SetActive(false);
		RightControls.gameObject.SetActive(false);

		// save the position of Buddah
		BuddahTargetPosition = Buddah.transform.position;
		BuddahInitialPosition = new Vector3(BuddahTargetPosition.x, BuddahTargetPosition.y - 30, BuddahTargetPosition.z);
		Buddah.transform.position = BuddahInitialPosition;

		// hide and set to transparent the words on cutscene
		Material instructionMaterial = Instruction1.GetComponent<Renderer>().material;
		// The first instruction's RGB with alpha 0 is applied to both, so the second also takes
		// the first's color.
		Color newColor = new Color (Instruction1.GetComponent<Renderer>().material.color.r,
									Instruction1.GetComponent<Renderer>().material.color.g,
									Instruction1.GetComponent<Renderer>().material.color.b,
									0f);
		Instruction1.GetComponent<Renderer>().material.color = newColor;
		Instruction2.GetComponent<Renderer>().material.color = newColor;
		instructionMaterial.color = newColor;

		// Set before FSM starts so the world manager stops updating the player from the next
		// frame.
		isAnimating = true;
		StartCoroutine (FSM ());
	}

	/// <summary>
	/// Displays the platform specific controls.
	/// </summary>
	void DisplayPlatformSpecificControls() {
		// The PC pair is always chosen and the PS4 and Xbone pairs are turned off; no input device
		// is checked.
		LeftControls = PC_Controls_Left.transform;
		RightControls = PC_Controls_Right.transform;
		PS4_Controls_Left.SetActive (false);
		PS4_Controls_Right.SetActive (false);
		Xbone_Controls_Left.SetActive (false);
		Xbone_Controls_Right.SetActive (false);
	}

	void InitText () {
		textList = new List<string> ();

		textList.Add ("Hello my child...");
		textList.Add ("You are here to become a drifting master...");
		textList.Add ("drifting is the art of sliding sideways...");
		textList.Add ("let me give you some background to drifting:");
		textList.Add ("drifting was created in japan...");
		textList.Add ("by a race car driver...");
		textList.Add ("who had too much sake during lunchtime...");
		textList.Add ("so he couldn't drive in a straight line.");
		textList.Add ("becoming a drifting master...");
		textList.Add ("will require patience...");
		textList.Add ("and determination.");
		textList.Add ("the next time we see each other...");
		textList.Add ("you will be a drifting master...");
		textList.Add ("now go forth and hit walls- i mean drift.");
	}

	IEnumerator FSM () {
		cutsceneText.enabled = true;
		WorldManager.playerManager.UpdatePaused();

		GameObject.Find("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Show();
		yield return new WaitForSeconds (0.9f);

		WorldManager.playerManager.MuteAllAudioSources ();

		// Start the Smoke
		smoke.Play();
		yield return new WaitForSeconds (0.3f);

		// And the poof! sound
		AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.STONE_GRIND);

		yield return new WaitForSeconds (0.2f);
		// Yielding a started coroutine waits for it to finish, so the first line appears only
		// after the 5-second rise.
		yield return StartCoroutine (Move(Buddah.transform, BuddahTargetPosition, 5f));

		cutsceneText.text = textList[textIndex];

		WorldManager.playerManager.MuteAllAudioSources ();

		// Go back and Forth from textbox while there's more text
		yield return StartCoroutine (GoThroughText ());

		// and the Poof! sound
		AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.TUTORIAL_OVER);

		// Start the Smoke
		smoke.Play();

		// Put Buddah back under ground
		yield return StartCoroutine (Move(Buddah.transform, BuddahInitialPosition, 2.5f));
		// The sink takes 2.5 seconds, then 2.7 more pass before the object is deactivated.
		yield return new WaitForSeconds (2.7f);
		Buddah.SetActive (false);

		// Slide in the controls
		LeftControls.gameObject.SetActive (true);
		RightControls.gameObject.SetActive (true);
		// Uses the 0.8-second Move; the left prompt finishes before the right one starts, and each
		// is followed by a BOOM.
		yield return StartCoroutine(Move(LeftControls, LeftControlsTargetPosition));
		AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BOOM);
		yield return StartCoroutine(Move(RightControls, RightControlsTargetPosition));
		AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.BOOM);
		yield return new WaitForSeconds (1f);

		// Fade in text
		yield return StartCoroutine (FadeTextIn (Instruction1, 70f));
		yield return new WaitForSeconds(0.2f);
		// A time of 70 means 1/70 alpha per frame, so each fade lasts about 70 frames whatever the
		// frame rate.
		yield return StartCoroutine (FadeTextIn (Instruction2, 70f));

		GameObject.Find ("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Hide();
		yield return new WaitForSeconds(.35f);

		// Blank out textbox
		cutsceneText.enabled = false;
		isAnimating = false;

		// continue player manager functions, e.g. updating player.
		WorldManager.playerManager.UnMuteAllAudioSources();
	}

	IEnumerator GoThroughText() {
		while (true) {
			// Checked once per frame; a press on any key or any button of Rewired player 0
			// advances one line.
			if (Input.anyKeyDown || ReInput.players.GetPlayer(0).GetAnyButtonDown()) {
				textIndex += 1;
				AudioSingleton.instance.PlaySoundEffect (SoundEffectConstants.UI_TAP);
				// With fourteen lines, the fourteenth press makes textIndex 14, which clears the
				// box before it can index past the end.
				if (textIndex == textList.Count) {
					print ("finished");
					cutsceneText.text = string.Empty;
					break;
				} else {
					cutsceneText.text = textList[textIndex];
				}
			}
			yield return null;
		}
	}

	IEnumerator FadeTextIn(TextMesh textmesh, float time) {
		float alpha = 0;
		float rate = 1.0f / time;
		while(alpha <= 1.0f) {
			alpha += rate;
			textmesh.GetComponent<Renderer>().material.color = new Color(textmesh.GetComponent<Renderer>().material.color.r, 
			                                                                    textmesh.GetComponent<Renderer>().material.color.g, 
			                                                                    textmesh.GetComponent<Renderer>().material.color.b,
				alpha);
			yield return null;
		}
	}

	/// <summary>
	/// Eases from the position at call time over 0.8 seconds; t passes 1 on the last frame and
	/// SmoothStep clamps it, so the object ends exactly on target.
	/// </summary>
	public IEnumerator Move(Transform objectTransform, Vector3 target) {
		float time = 0.8f;
		float t = 0.0f;
		
		Vector3 startpos = objectTransform.position;
		
		while( t <= 1.0f ) {
			
			t += Time.deltaTime / time;
			
			objectTransform.position = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0.0f, 1.0f, t));
			
			yield return 0;
		}
	}

	/// <summary>
	/// Same as the default Move with a duration chosen by the caller; a time of 0 makes the object
	/// jump to target on the first frame.
	/// </summary>
	public IEnumerator Move(Transform objectTransform, Vector3 target, float time) {
		float t = 0.0f;
		
		Vector3 startpos = objectTransform.position;
		
		while( t <= 1.0f ) {
			
			t += Time.deltaTime / time;
			
			objectTransform.position = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0.0f, 1.0f, t));
			
			yield return 0;
		}
	}

	public void SkipCutscene() {
		// hide the buttons if they are visible.

		Buddah.gameObject.SetActive(false);
		Instruction1.gameObject.SetActive(false);
		Instruction2.gameObject.SetActive(false);

		// All six prompts are turned off because DisplayPlatformSpecificControls does not run on
		// this path.
		PC_Controls_Left.SetActive(false);
		PC_Controls_Right.SetActive(false);
		PS4_Controls_Left.SetActive(false);
		PS4_Controls_Right.SetActive(false);
		Xbone_Controls_Left.SetActive(false);
		Xbone_Controls_Right.SetActive(false);
	}
}
