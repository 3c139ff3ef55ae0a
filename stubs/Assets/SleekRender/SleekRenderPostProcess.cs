// Stand-in for the SleekRender asset: the camera post-processing component, only switched on
// and off by the scripts (no image effect is drawn).
using UnityEngine;

namespace SleekRender
{
    public class SleekRenderPostProcess : MonoBehaviour
    {
    }
}
