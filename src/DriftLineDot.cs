/*
 * One scorable dot of a DriftLine: it reports to its owner and changes colour when the car passes
 * through it while sliding in the correct direction. The owner must call Init before any other
 * use, and then drives the dot's state. Each state change fades the sprite colour over a quarter
 * second and enables the trigger only in ReadyToDrift.
 */
using System.Collections;
using UnityEngine;

public class DriftLineDot : MonoBehaviour
{
	public enum DotState
	{
		ReadyToDrift,
		Drifted,
		Disabled
	}

	private DriftLine myOwner;
	public SpriteRenderer mySprite;
	public Collider myCollider;

	private float COLLISION_RADIUS_DEFAULT = 1.2f;

	public void Init (DriftLine owner)
	{
		myOwner = owner;
		if (!mySprite) {
			mySprite = GetComponent<SpriteRenderer> ();
		}
		if (!myCollider) {
			myCollider = GetComponent<Collider> ();
		}
		// Calculate the collision radius depending on the scale of the object, so its always more or less the same
		SphereCollider sphere = myCollider as SphereCollider;
		if (sphere) {
			float xScale = transform.localScale.x;
			sphere.radius = COLLISION_RADIUS_DEFAULT / xScale;
		}
	}

	private void OnTriggerEnter (Collider other)
	{
		// Dots never initialised by an owner ignore all triggers.
		if (!myOwner) {
			return;
		}

		if (other.GetComponent<Collider> ().CompareTag ("Car")) {
			//check direction
			if (DirectionChecker.state != DirectionChecker.STATE.CORRECT_DIRECTION) {
				return;
			}

			Vector3 v = GameEntryPoint.levelManager.playerManager.PlayerObject.transform.InverseTransformDirection (GameEntryPoint.levelManager.playerManager.PlayerObject.GetComponent<Rigidbody> ().velocity);
			float driftX = Mathf.Abs (v.x);
			float driftZ = Mathf.Abs (v.z);
			// Both sideways speed above 4.5 and forward or backward speed above 2 are needed, so a
			// pure sideways slide or plain straight driving doesn't count.
			if (driftX > 4.5f && driftZ > 2.0f) {
				//one dot add
				SetDotState (DotState.Drifted);
				myOwner.ChildDrifted (this);
			}
		}
	}

	public void SetDotState (DotState state)
	{
		Color targetColor = Color.white;
		bool colliderEnabled = false;

		switch (state) {
		case DotState.Disabled:
			targetColor = myOwner.disabledColor;
			colliderEnabled = false;
			break;
		case DotState.Drifted:
			targetColor = myOwner.driftedColor;
			colliderEnabled = false;
			break;
		case DotState.ReadyToDrift:
			targetColor = myOwner.defaultColor;
			colliderEnabled = true;
			break;
		}

		// The colours come from myOwner, so this needs Init first. Each fade starts from the
		// sprite's current colour.
		StartCoroutine (SetDotColor (targetColor));
		GetComponent<Collider> ().enabled = colliderEnabled;
	}

	private IEnumerator SetDotColor (Color targetColor)
	{
		float lerpTime = 0.25f;
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();
		Color startColor = sr.color;
		float time = 0.0f;
		// The last step is clamped to 1, so the sprite ends exactly on the target colour.
		while (time < lerpTime) {
			time += Time.deltaTime;
			float pct = Mathf.Clamp01 (time / lerpTime);
			sr.color = Color.Lerp (startColor, targetColor, pct);
			yield return null;
		}
	}
}
