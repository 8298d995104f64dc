using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

// On "PreGameScreens/Camera": moves the camera between the pre-game screen and its leaderboard,
// as CameraMover does between the main menu screens.
public class PreGameCameraMover : MonoBehaviour
{
    public Transform PreGameTarget;
    public Transform LeaderboardTarget;
    public GameObject PreGameFirstSelected;
    public GameObject LeaderboardFirstSelected;

    private bool isAnimating;

    public void MoveToLeaderboard()
    {
        MoveTo(LeaderboardTarget, LeaderboardFirstSelected);
    }

    public void MoveToPreGame()
    {
        MoveTo(PreGameTarget, PreGameFirstSelected);
    }

    void MoveTo(Transform target, GameObject firstSelected)
    {
        if (!isAnimating)
        {
            isAnimating = true;
            EventSystem.current.SetSelectedGameObject(firstSelected);
            StartCoroutine(MoveCamera(target.position));
        }
    }

    IEnumerator MoveCamera(Vector3 target)
    {
        // Keep the camera's height, only move across the screens' plane
        target = new Vector3(target.x, transform.position.y, target.z);
        float elapsedTime = 0f;
        float smoothTime = 0.15f;
        Vector3 velocity = Vector3.zero;
        while (elapsedTime < smoothTime)
        {
            // damp over a third of the move, so the camera has all but arrived when the move ends
            transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime / 3f);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        transform.position = target;
        isAnimating = false;
    }
}
