/*
 * Plays a world-unlock cutscene. Begin saves the camera position and disables the follow script.
 * CameraAnimation then pauses the player, mutes audio, shows the letterboxing and pans to the
 * CameraTarget child. It triggers the WorldUnlocker animation with vibration and sound, then pans
 * back. Afterwards it re-enables following, hides the letterboxing, clears
 * WorldManager.isAnimationOrCutsceneRunning and restores audio. Start must run before Begin so
 * that BridgeTarget is set.
 */
using UnityEngine;

using System.Collections;

public class WorldUnlockingAnimation : MonoBehaviour
{
    private Vector3 BridgeTarget;

    private Vector3 CameraStartPosition;
    
    private Vector3 savedVelocity;
    
    private Vector3 savedAngularVelocity;

    private const float CAMERA_MOVE_TIME = 3f;

    private const float VIBRATION_TIME = 3.5f;

    private void Start()
    {
        this.BridgeTarget = transform.Find("CameraTarget").position;
    }

    public void Begin()
    {
        // The position is captured before following is disabled, so the return pan ends where the
        // camera was.
        this.CameraStartPosition = Camera.main.transform.position;
        GameObject.Find("Camera Main").GetComponent<CameraFollowIsometric>().enabled = false;
        StartCoroutine(this.CameraAnimation());
    }

    private IEnumerator CameraAnimation()
    {
        WorldManager.isAnimationOrCutsceneRunning = true;
        WorldManager.playerManager.UpdatePaused();
        WorldManager.playerManager.MuteAllAudioSources(); // Mute all audio sources
        GameObject.Find("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Show();
        yield return new WaitForSeconds(1.7f);
        // Each pan is awaited, so the unlock effects start only after the camera arrives, and both
        // pans last CAMERA_MOVE_TIME (3 s).
        yield return StartCoroutine(this.MoveCameraToBridge(GameObject.Find("Camera Main").transform.position, this.BridgeTarget, CAMERA_MOVE_TIME));
        GetComponent<WorldUnlocker>().PlayAnimation();
        VibrationSingleton.instance.VibrateRightMotor(2.5f, 0.6f);
        AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.WORLD_UNLOCKED);
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(this.MoveCameraToCar(GameObject.Find("Camera Main").transform.position, this.CameraStartPosition, CAMERA_MOVE_TIME));
        GameObject.Find("Camera Main").GetComponent<CameraFollowIsometric>().enabled = true;
        GameObject.Find("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Hide();
        WorldManager.isAnimationOrCutsceneRunning = false;
        WorldManager.playerManager.Update();
        WorldManager.playerManager.UnMuteAllAudioSources();
        // The new-car message appears only when HAS_COMPLETED_GAME is saved as 0 or absent.
        if (SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 0)
        {
            EventNotification.AddMessage("new car unlocked!");
        }
        yield break;
    }

    private IEnumerator MoveCameraToBridge(Vector3 startPosition, Vector3 endPosition, float time)
    {
        float t = 0f;
        // The bridge target is raised by the follow camera's distance value.
        var heightOfCameraOverCar = Camera.main.GetComponent<CameraFollowIsometric>().distance;

        while (t <= 1f)
        {
            // At 60 fps with time 3, each frame adds about 0.0056, so the pan takes about 180
            // frames. SmoothStep eases the motion at both ends.
            t += Time.deltaTime / time;
            
            Camera.main.transform.position = Vector3.Lerp(
                startPosition, 
                new Vector3(endPosition.x, endPosition.y + heightOfCameraOverCar, endPosition.z), 
                Mathf.SmoothStep(0f, 1f, t)
            );
            yield return 0;
        }
        yield break;
    }

    private IEnumerator MoveCameraToCar(Vector3 startPosition, Vector3 endPosition, float time)
    {
        float t = 0f;

        while (t <= 1f)
        {
            // This uses the same stepping as the bridge pan but ends exactly at the saved start
            // position, with no height offset.
            t += Time.deltaTime / time;
            
            Camera.main.transform.position = Vector3.Lerp(
                startPosition, 
                new Vector3(endPosition.x, endPosition.y, endPosition.z), 
                Mathf.SmoothStep(0f, 1f, t)
            );
            yield return 0;
        }
        yield break;
    }
}
