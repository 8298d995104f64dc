/*
 * Spawns a smoke effect and a tire-chunk particle effect as children of this object. Both are
 * turned on only while the player car slides sideways with all wheels on the ground. Start loads
 * both effects, finds the player through whichever manager exists, and scales smoke emission to
 * the saved quality setting. Update then checks the player's local velocity every frame.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
	private Vector3 velocityCur;
	private ParticleSystem smokeParticleSystem;
	private ParticleSystem.EmissionModule smokeModule;

	private ParticleSystem tireChunkParticleSystem;
	private ParticleSystem.EmissionModule tireParticleModule;
	private CarDynamics playerCarDynamics;

	private GameObject player;

	private void Start ()
	{

		LoadSmoke ();

		LoadTireChunks ();

		velocityCur = Vector3.zero;

		AssignPlayer ();

		// EmissionModule is a handle into its particle system, so setting the rate through
		// smokeModule changes the live effect.
		smokeModule = smokeParticleSystem.emission;
		tireParticleModule = tireChunkParticleSystem.emission;

		// Quality defaults to 2 (high) when nothing is saved. Other values keep the prefab's own
		// rate and particle limit.
		switch (SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2)) {
		case 0://low
			smokeModule.rate = new ParticleSystem.MinMaxCurve (1.0f);
			smokeParticleSystem.maxParticles = 1;
			break;
		case 1://med
			smokeModule.rate = new ParticleSystem.MinMaxCurve (5.0f);
			smokeParticleSystem.maxParticles = 200;
			break;
		case 2://high
			smokeModule.rate = new ParticleSystem.MinMaxCurve (20.0f);
			smokeParticleSystem.maxParticles = 800;
			break;
		case 3://ultra
			smokeModule.rate = new ParticleSystem.MinMaxCurve (30.0f);
			smokeParticleSystem.maxParticles = 1200;
			break;
		default:
			print ("unknown quality setting");
			break;
		}
	}

	private void LoadTireChunks ()
	{
		GameObject clone = Instantiate (Resources.Load ("Prefabs/CarEffects/TireChunks", typeof(GameObject))) as GameObject;
		clone.transform.parent = transform;
		clone.transform.position = transform.position;

		tireChunkParticleSystem = clone.GetComponent<ParticleSystem> ();
		tireParticleModule = tireChunkParticleSystem.emission;
		tireParticleModule.enabled = false;
	}

	private void LoadSmoke ()
	{
		GameObject clone;

		// A scene object with this name selects the night smoke prefab.
		if (GameObject.Find ("TheDarkKnightManager") != null) {
			clone = Instantiate (Resources.Load ("Prefabs/CarEffects/WhiteSmokeNight", typeof(GameObject))) as GameObject;
		} else {
			clone = Instantiate (Resources.Load ("Prefabs/CarEffects/WhiteSmoke", typeof(GameObject))) as GameObject;
		}

		clone.transform.parent = transform;
		clone.transform.position = transform.position;

		smokeParticleSystem = clone.GetComponent<ParticleSystem> ();
		smokeModule = smokeParticleSystem.emission;
		smokeModule.enabled = false;
	}

	private void Update ()
	{
		if (player != null) {
			velocityCur = Vector3.zero;
			velocityCur = player.GetComponent<Rigidbody> ().transform.InverseTransformDirection (player.GetComponent<Rigidbody> ().velocity);

			// Sideways speed above 2 in the car's local frame counts as sliding: velocity (3, 0,
			// 20) emits, while (1, 0, 20) does not.
			if (Mathf.Abs (velocityCur.x) > 2f && playerCarDynamics.AllWheelsOnGround()) {
				smokeModule.enabled = true;
				tireParticleModule.enabled = true;

			} else {
				smokeModule.enabled = false;
				tireParticleModule.enabled = false;
			}
		}
	}

	private void AssignPlayer ()
	{
		// WorldManager's player takes priority. If neither manager exists, player stays null and
		// Update does nothing.
		if (WorldManager.playerManager != null) {
			player = WorldManager.playerManager.PlayerObject;
		} else if (GameEntryPoint.levelManager != null) {
			player = GameEntryPoint.levelManager.playerManager.PlayerObject;
		} else {
			return;
		}

		playerCarDynamics = player.GetComponent<CarDynamics>();
	}
}
