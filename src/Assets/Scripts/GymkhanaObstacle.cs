/*
 * Base for trigger-driven obstacles that run a small state machine: Update sends IDLE, FADING and
 * COMPLETE to hooks each subclass supplies, while subclass trigger code advances ACTIVE and
 * coroutines drive COOLDOWN. Start caches the text meshes and red target renderers found under the
 * parent object. The cooldown coroutines then fade those renderers between red and white and show
 * or hide the text before returning the obstacle to IDLE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public abstract class GymkhanaObstacle : MonoBehaviour
{
	/// <summary>
	/// Placeholder score; subclasses overwrite it in Start, as SpinZone does with 3000.
	/// </summary>
	[HideInInspector] public int POINTS = 99;
	public enum CURRENT_STATE {IDLE, ACTIVE, FADING, COMPLETE, COOLDOWN};
	[HideInInspector] public GymkhanaObstacle.CURRENT_STATE currentState;
	/// <summary>
	/// Timers for subclass fading logic; Start zeroes both.
	/// </summary>
	[HideInInspector] public float fadeWaitTime;
	[HideInInspector] public float fadingDeltaTime;
	[HideInInspector] public float timeSinceLastProgressSound;


	private TextMesh[] textMeshes;
	private List<MeshRenderer> targetMeshes;
	private Material redMaterial;
	private Material whiteMaterial;

	// Use this for initialization
	public virtual void Start ()
	{
		SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
		fadingDeltaTime = 0.0f;
		fadeWaitTime = 0.0f;
		InitMeshes();
	}
	
	/// <summary>
	/// Searches the parent rather than this object, so the text and targets can sit anywhere under
	/// the same parent.
	/// </summary>
	void InitMeshes ()
	{
		// Cache reference to all child objects that are text meshes
		textMeshes = transform.parent.gameObject.GetComponentsInChildren<TextMesh>();

		// Cache reference to all child mesh renderers named "Target" that use the red material
		targetMeshes = new List<MeshRenderer>();
		var meshRenderers = transform.parent.gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach (var meshRend in meshRenderers) {
			// Reading .material gives each renderer its own instance, whose name gains the "
			// (Instance)" suffix; only renderers named Target that hold that red instance are
			// kept.
			if(meshRend.material.name == "Red (Instance)" && meshRend.gameObject.name == "Target"){
				targetMeshes.Add(meshRend);
			}
		}

		// Both colours are loaded from assets under a Resources folder and serve only as Lerp
		// endpoints.
		redMaterial = (Material)Resources.Load("Materials/Red", typeof(Material));
		whiteMaterial = (Material)Resources.Load("Materials/white", typeof(Material));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		switch (currentState) {
			case GymkhanaObstacle.CURRENT_STATE.IDLE:
			UpdateIdle();
			break;
			
			// ACTIVE does nothing here; subclasses advance it from trigger callbacks through
			// UpdateActive.
			case GymkhanaObstacle.CURRENT_STATE.ACTIVE:
			break;
			
			case GymkhanaObstacle.CURRENT_STATE.FADING:
			UpdateFading();
			break;

			case GymkhanaObstacle.CURRENT_STATE.COMPLETE:
			UpdateComplete();
			break;

			case GymkhanaObstacle.CURRENT_STATE.COOLDOWN:
			break;

			default:
			break;
		}
	}

	public virtual void UpdateProgressAudio(float newAngle) {}

	public void SetState(GymkhanaObstacle.CURRENT_STATE newState) {
		currentState = newState;
	}

	public abstract void UpdateIdle();

	public abstract void UpdateActive(Collider other);

	public abstract void UpdateFading();

	public abstract void UpdateComplete();

	/// <summary>
	/// Sets COOLDOWN first so trigger code ignores the car, then runs each fade in turn: about 20
	/// frames of text fade-in, one second to white, five seconds held, about 50 frames of text
	/// fade-out, then one second back to red.
	/// </summary>
	public IEnumerator CooldownWithText() {
		SetState(GymkhanaObstacle.CURRENT_STATE.COOLDOWN);
		yield return StartCoroutine(FadeInText());
		yield return StartCoroutine(FadeToWhite());
		yield return new WaitForSeconds(5.0f);
		yield return StartCoroutine(FadeOutText());
		yield return StartCoroutine(FadeToRed());
		SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
	}

	public IEnumerator CooldownWithoutText() {
		SetState(GymkhanaObstacle.CURRENT_STATE.COOLDOWN);
		yield return StartCoroutine(FadeToWhite());
		yield return new WaitForSeconds(5.0f);
		yield return StartCoroutine(FadeToRed());
		SetState(GymkhanaObstacle.CURRENT_STATE.IDLE);
	}

	public IEnumerator FadeInText()
	{
		// Null only when a fade is called before Start has cached the meshes.
		if(textMeshes != null) {
			float time = 20.0f;
			float alpha = 0.0f;
			// The step is applied per frame, not per second, so the fade length follows the frame
			// rate.
			float rate = 1.0f/time;
			while(alpha <= 1.0f) {
				alpha += rate;
				foreach (var text in textMeshes) {
					text.GetComponent<Renderer>().material.color = new Color(text.GetComponent<Renderer>().material.color.r, text.GetComponent<Renderer>().material.color.g, text.GetComponent<Renderer>().material.color.b, alpha);
				}
				yield return null;
			}
		}else {
			Debug.Log("Text Meshes are null");
		}
	}

	public IEnumerator FadeOutText()
	{
		if(textMeshes != null) {
			float time = 50.0f;
			float alpha = 1.0f;
			float rate = 1.0f/time;
			while(alpha >= 0.0f) {
				alpha -= rate;
				foreach (var text in textMeshes) {
					text.GetComponent<Renderer>().material.color = new Color(text.GetComponent<Renderer>().material.color.r, text.GetComponent<Renderer>().material.color.g, text.GetComponent<Renderer>().material.color.b, alpha);
				}
				yield return null;
			}
		}else {
			Debug.Log("Text Meshes are null");
		}
	}

	public IEnumerator FadeToWhite()
	{
		if(targetMeshes != null) {
			float time = 1.0f;
			float elapsedTime = 0.0f;
			while (elapsedTime < time) {

				foreach (var meshRend in targetMeshes) {

					foreach (var mat in meshRend.materials) {
						// elapsedTime / time runs from 0 toward 1, so at 0.5 s each material is
						// halfway between red and white.
						mat.color = Color.Lerp(redMaterial.color, whiteMaterial.color, elapsedTime / time);
					}
				}
				elapsedTime += Time.deltaTime;

				yield return null;
			}
		}else {
			Debug.Log("Model Meshes are null");
		}
	}

	public IEnumerator FadeToRed()
	{
		if(targetMeshes != null) {
			float time = 1.0f;
			float elapsedTime = 0.0f;
			while (elapsedTime < time) {

				foreach (var meshRend in targetMeshes) {

					foreach (var mat in meshRend.materials) {
						mat.color = Color.Lerp(whiteMaterial.color, redMaterial.color, elapsedTime / time);
					}
				}
				elapsedTime += Time.deltaTime;

				yield return null;
			}
		}else {
			Debug.Log("Model Meshes are null");
		}
	}
}
