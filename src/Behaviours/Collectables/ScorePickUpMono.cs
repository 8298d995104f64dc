/*
 * Same pickup handling: objects on the IgnoreCollisions layer are ignored, and a player touch adds
 * 500 points when WorldManager has a points manager, plays a bass bump, rumbles by speed and
 * counts the pickup. The object is only deactivated and is not destroyed, so it stays in the
 * scene.
 */
using UnityEngine;
using XInputDotNetPure;

public class ScorePickUpMono : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("IgnoreCollisions"))
        {
            return;
        }

        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("++++ ENTERED SCORE PICKUP");

            if (WorldManager.pointsManager != null)
            {
                WorldManager.pointsManager.AddPoints(500);
            }

            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BONUS_BASSBUMP);

            if (other.rigidbody.velocity.magnitude < 15.0f)
            {
                VibrationSingleton.instance.VibrateRightMotor(0.2f, 0.4f);
            }
            else
            {
                VibrationSingleton.instance.VibrateRightMotor(0.4f, 0.3f);
            }

            ProgressionManager.instance.scorePickUpCount++;

            gameObject.SetActive(false);
        }
    }
}
