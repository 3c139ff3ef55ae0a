// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): camera
// effects the scripts only switch on and off; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Antialiasing : MonoBehaviour
    {
    }

    public class Bloom : MonoBehaviour
    {
    }

    public class ScreenSpaceAmbientOcclusion : MonoBehaviour
    {
    }

    public class Tonemapping : MonoBehaviour
    {
    }
}
