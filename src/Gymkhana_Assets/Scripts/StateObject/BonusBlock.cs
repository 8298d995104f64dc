/*
 * A one-shot trigger block that awards 100 points the first time a car collider enters it. It also
 * records stats and triggers a controller vibration.
 */
using UnityEngine;

public class BonusBlock : MonoBehaviour
{

    private bool isActive;

    private const int POINTS = 100;

    void Start()
    {
        isActive = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Colliders named "ColliderWall" on the car are ignored. isActive together with disabling
        // the collider below makes the award happen once.
        if (other.CompareTag("Car") && other.name != "ColliderWall" && isActive == true)
        {
            if (GameEntryPoint.levelManager != null)
            {
                // The displayed bonus is POINTS times the current multiplier, while AddPoints
                // receives the base 100.
                BonusDisplay.AddBonus(POINTS * GameEntryPoint.levelManager.pointsManager.GetMultiplier(), 0.0f);
                GameEntryPoint.levelManager.pointsManager.AddPoints(POINTS);
            }

            isActive = false;
            this.GetComponent<Collider>().enabled = false;
            
            // track stats, but not during replays
            if (ReplayManager.Instance().CurrentState != ReplayManager.ReplayState.Playback)
            {
                Platform.Get().IncrementStat(GameStatNames.BlocksSmashedCount, 1);
            }

            EventChallengeManager.Instance().NotifyBonusBlock(); // track stats for event challenges

            // Hits below speed 15 give a softer, longer rumble (0.3 for 0.5s); faster hits give
            // 0.6 for 0.2s.
            if (other.attachedRigidbody.velocity.magnitude < 15)
                VibrationSingleton.instance.VibrateRightMotor(0.3f, 0.5f);
            else
                VibrationSingleton.instance.VibrateRightMotor(0.6f, 0.2f);

        }
    }
}
