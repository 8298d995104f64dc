using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    public static PlayerManager playerManager;

    private void Start()
    {
        playerManager = new PlayerManager();
    }
}
