/*
 * Shows the ghost download state on two icon sets, pre-game and post-game, each with a downloading
 * pair and a failed pair. Other code only sets the status; Update applies it every frame and,
 * while downloading, pulses the downloading icons' alpha. The pulse uses unscaled time, so it
 * keeps moving while the game's time scale is slowed or zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGhostDownloadStatus : MonoBehaviour {
	public Image PreGame_DownloadingIconSelected;

	public Image PreGame_DownloadingIconDeSelected;

	public Image PreGame_DownloadFailedIconSelected;

	public Image PreGame_DownloadFailedIconDeSelected;

	public Image PostGame_DownloadingIconSelected;

	public Image PostGame_DownloadingIconDeSelected;

	public Image PostGame_DownloadFailedIconSelected;

	public Image PostGame_DownloadFailedIconDeSelected;

	/// <summary>
	/// Direction of the pulse: true while alpha falls.
	/// </summary>
	private bool isFadingOut;

	private Color initialColorWhite;
	private Color initialColorBlack;

	public enum DownloadStatus {
		DOWNLOADING,
		DOWNLOADED,
		DOWNLOADFAILED,
		HIDDEN
	}

	/// <summary>
	/// Until SetDownloadStatus is called, this holds the default first value, DOWNLOADING.
	/// </summary>
	private DownloadStatus downloadStatus;

	void Start () {
		
		initialColorWhite = Color.white;
		initialColorBlack = new Color(0.125f, 0.125f, 0.125f);

		ResetColors();
	}

	public void SetDownloadStatus(DownloadStatus downloadStatus) {
		this.downloadStatus = downloadStatus;
	}

	void Update () {
		// Icon enabled flags are reapplied on every frame, not only when the status changes.
		switch (downloadStatus) {
			case DownloadStatus.DOWNLOADING:
				ShowDownloadingStatus();
				UpdateDownloadingAnimation();
				break;
			case DownloadStatus.DOWNLOADED:
				ShowDownloadedStatus();
				break;
			case DownloadStatus.DOWNLOADFAILED:
				ShowDownloadFailedStatus();
				break;
			case DownloadStatus.HIDDEN:
				ShowHiddenStatus();
				break;			
		}
	}

	private void UpdateDownloadingAnimation() {
		// Alpha is read from the two pre-game downloading icons and written to all four, keeping
		// both sets in step.
		Color colorWhite = PreGame_DownloadingIconSelected.color;
		Color colorBlack = PreGame_DownloadingIconDeSelected.color;

		// Alpha moves 1 per real second, falling until below 0.3 and rising until above 0.99; from
		// full alpha the fall takes about 0.7 seconds. Only the white icon's alpha decides the
		// turn.
		if (isFadingOut) {
			colorWhite.a -= Time.unscaledDeltaTime * 1f;
			colorBlack.a -= Time.unscaledDeltaTime * 1f;
			SetAlphaValues(colorWhite, colorBlack);
			if (colorWhite.a < 0.3f) isFadingOut = false;
		} else {
			colorWhite.a += Time.unscaledDeltaTime * 1f;
			colorBlack.a += Time.unscaledDeltaTime * 1f;
			SetAlphaValues(colorWhite, colorBlack);
			if (colorWhite.a > 0.99f) isFadingOut = true;
		}
	}

	private void SetAlphaValues(Color colorWhite, Color colorBlack) {
		PreGame_DownloadingIconSelected.color = colorWhite;
		PreGame_DownloadingIconDeSelected.color = colorBlack;
		PostGame_DownloadingIconSelected.color = colorWhite;
		PostGame_DownloadingIconDeSelected.color = colorBlack;
	}

	/// <summary>
	/// Since this script is a part of the pause overlay, we want to reset colors when re-pausing it.
	/// </summary>
	public void ResetColors() {
		// Restores full alpha with white and a dark grey at 0.125, and sets the pulse to rising,
		// so the next frame flips it to fading out from full.
		SetAlphaValues(initialColorWhite, initialColorBlack);
		isFadingOut = false;
	}

	private void ShowDownloadingStatus() {
		PreGame_DownloadingIconSelected.enabled = true;
		PreGame_DownloadingIconDeSelected.enabled = true;
		PreGame_DownloadFailedIconSelected.enabled = false;
		PreGame_DownloadFailedIconDeSelected.enabled = false;
		PostGame_DownloadingIconSelected.enabled = true;
		PostGame_DownloadingIconDeSelected.enabled = true;
		PostGame_DownloadFailedIconSelected.enabled = false;
		PostGame_DownloadFailedIconDeSelected.enabled = false;
	}

	private void ShowDownloadedStatus() {
		// Downloaded and hidden look the same: no icons at all.
		HideAll();
	}

	private void ShowHiddenStatus() {
		HideAll();
	}

	private void ShowDownloadFailedStatus() {
		PreGame_DownloadingIconSelected.enabled = false;
		PreGame_DownloadingIconDeSelected.enabled = false;
		PreGame_DownloadFailedIconSelected.enabled = true;
		PreGame_DownloadFailedIconDeSelected.enabled = true;
		PostGame_DownloadingIconSelected.enabled = false;
		PostGame_DownloadingIconDeSelected.enabled = false;
		PostGame_DownloadFailedIconSelected.enabled = true;
		PostGame_DownloadFailedIconDeSelected.enabled = true;
	}

	public void HideAll() {
		PreGame_DownloadingIconSelected.enabled = false;
		PreGame_DownloadingIconDeSelected.enabled = false;
		PreGame_DownloadFailedIconSelected.enabled = false;
		PreGame_DownloadFailedIconDeSelected.enabled = false;
		PostGame_DownloadingIconSelected.enabled = false;
		PostGame_DownloadingIconDeSelected.enabled = false;
		PostGame_DownloadFailedIconSelected.enabled = false;
		PostGame_DownloadFailedIconDeSelected.enabled = false;
	}
}
