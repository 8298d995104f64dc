using UnityEngine;

public class GlobalVolumeManager : MonoBehaviour {
}
