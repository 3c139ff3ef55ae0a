// Stand-in for the EVP (vehicle physics) asset's vehicle audio, in the studio's renamed copy
// (VehicleAudioCyvevia): the engine settings, the gear and the simulated engine rpm the bus reads.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleAudioCyvevia : MonoBehaviour
    {
        [Serializable]
        public class Engine
        {
            public AudioSource audioSource;
            public float idleRpm = 800f;
            public float maxRpm = 2600f;
        }

        public Engine engine = new Engine();

        // Current gear (0 = neutral); no gearbox is simulated, so it stays where it is set.
        public int m_gear;

        public float simulatedEngineRpm;

        void Update()
        {
            // The rpm follows the throttle of the controller on the same object.
            VehicleController controller = GetComponent<VehicleController>();
            float throttle = controller != null ? Mathf.Clamp01(Mathf.Abs(controller.throttleInput)) : 0f;
            simulatedEngineRpm = engine.idleRpm + throttle * (engine.maxRpm - engine.idleRpm);
        }
    }
}
