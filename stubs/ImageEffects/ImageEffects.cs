// Stand-in for Unity's Standard Assets image effects: camera components the project only enables and disables;
// they draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
    }

    public class BlurOptimized : MonoBehaviour
    {
    }
}
