// Stand-in for the SSAO Pro image effect: a camera component that holds its settings; it draws nothing.
using UnityEngine;

public class SSAOPro : MonoBehaviour
{
    public enum BlurMode
    {
        None
    }

    public enum SampleCount
    {
        VeryLow,
        Low,
        Medium
    }

    public SampleCount Samples = SampleCount.Medium;
    public BlurMode Blur = BlurMode.None;
    public int Downsampling = 1;
    public float CutoffDistance = 150f;
}
