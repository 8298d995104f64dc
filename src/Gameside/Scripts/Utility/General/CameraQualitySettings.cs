/*
 * Applies the saved quality level to the camera's SSAO component and to the skid-mark trails under
 * the object named Wheels. The two lowest levels also cap the frame rate. It runs at Start and
 * again whenever LoadSettings is called, as the car-selection trigger does after a car change.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraQualitySettings : MonoBehaviour
{
    public SSAOPro ssao;
    public Bloom bloom;

    void Start()
    {
        LoadSettings();
    }

    public void LoadSettings()
    {
        // GameObject.Find matches only active objects, and GetComponentsInChildren skips inactive
        // children by default. With no trails found, the loops below do nothing.
        TrailRenderer[] skidmarks = GameObject.Find("Wheels").GetComponentsInChildren<TrailRenderer>();
        if (skidmarks == null)
        {
            print("Error: Skidmarks are null");
            return;
        }

        // Falls back to level 2 (medium) when nothing is saved.
        switch (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2))
        {
            // Level 0 turns SSAO off entirely, while level 1 keeps it on with the cheapest
            // samples, no blur and downsampling 2.
            case 0:
                print("ultra low settings");
                ssao.enabled = false;
                foreach (TrailRenderer skid in skidmarks)
                {
                    skid.time = 10f;
                    skid.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
                // Only levels 0 and 1 assign targetFrameRate, so at higher levels any rate set
                // earlier stays in effect.
                Application.targetFrameRate = 60;
                break;
            case 1:
                print("low settings");
                ssao.enabled = true;
                ssao.Samples = SSAOPro.SampleCount.VeryLow;
                ssao.Blur = SSAOPro.BlurMode.None;
                ssao.Downsampling = 2;
                ssao.CutoffDistance = 150.0f;
                foreach (TrailRenderer skid in skidmarks)
                {
                    skid.time = 10f;
                    skid.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
                Application.targetFrameRate = 60;
                break;
            // Medium and high do not set Blur or Downsampling, so values left by an earlier
            // level-1 load remain.
            case 2:
                print("med settings");
                ssao.enabled = true;
                ssao.Samples = SSAOPro.SampleCount.Low;
                ssao.CutoffDistance = 170.0f;
                foreach (TrailRenderer skid in skidmarks)
                {
                    // Trail lifetime grows with level (10, 10, 20, 30 seconds), and trail shadows
                    // are off at every level.
                    skid.time = 20f;
                    skid.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
                break;
            case 3:
            // Levels 3 and 4 share the high case.
            case 4:
                print("high settings");
                ssao.enabled = true;
                ssao.Samples = SSAOPro.SampleCount.Medium;
                ssao.CutoffDistance = 190.0f;
                foreach (TrailRenderer skid in skidmarks)
                {
                    skid.time = 30f;
                    skid.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
                break;
            // Any other stored value changes nothing.
            default:
                print("unknown quality setting");
                break;
        }
    }
}
