// Stand-in for the XFrame FPS optimizer asset: the camera component holding the settings the
// scripts set (no resolution is changed); ScreenPointToRay hands on to the camera.
using UnityEngine;

namespace XFrameEffect
{
    public enum XFRAME_DOWNSAMPLING_METHOD { Disabled, FixedDownsampling, AdaptativeDownsampling }

    public class XFrameManager : MonoBehaviour
    {
        public static XFrameManager instance;

        public XFRAME_DOWNSAMPLING_METHOD method = XFRAME_DOWNSAMPLING_METHOD.AdaptativeDownsampling;
        public int targetFPS = 30;
        public float downsampling = 1f;
        public float staticCameraDownsampling = 1f;
        public bool manageShadows;
        public bool reducePixelLights;
        public int antialias = 1;

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public Ray ScreenPointToRay(Camera camera, Vector3 screenPosition)
        {
            return camera.ScreenPointToRay(screenPosition);
        }
    }
}
