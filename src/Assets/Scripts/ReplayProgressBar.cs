/*
 * Stretches this Image horizontally every frame to the replay manager's current progress value,
 * keeping its Y and Z scale unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayProgressBar : MonoBehaviour {

	private Image progressImage;

	void Start () {
		progressImage = gameObject.GetComponent<Image>();
	}

	void Update () {
		float progress = ReplayManager.Instance().CurrentReplayProgressPCT();
		Vector3 scale = progressImage.rectTransform.localScale;
		progressImage.rectTransform.localScale = new Vector3(progress, scale.y, scale.z);
	}
}
