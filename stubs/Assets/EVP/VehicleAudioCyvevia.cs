// Stand-in for the EVP (vehicle physics) asset's vehicle audio, in the studio's renamed copy
// (VehicleAudioCyvevia): the engine settings, the simulated gear and engine rpm the bus reads.
// The gear follows the speed of the controller on the same object in equal steps, and the rpm
// climbs from idle to max within each step.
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
            public int gears = 6;
            public float gearUpSpeed = 5f;   // m/s covered by each gear
        }

        public Engine engine = new Engine();

        // Current gear: 0 = stopped, -1 = going back, 1..gears forward.
        public int m_gear;

        public float simulatedEngineRpm;

        void Update()
        {
            VehicleController controller = GetComponent<VehicleController>();
            float speed = controller != null ? controller.speed : 0f;
            float throttle = controller != null ? Mathf.Clamp01(Mathf.Abs(controller.throttleInput)) : 0f;
            float step = Mathf.Max(engine.gearUpSpeed, 0.01f);
            float inGear;
            if (Mathf.Abs(speed) < 0.05f)
            {
                m_gear = 0;
                inGear = throttle;
            }
            else if (speed < 0f)
            {
                m_gear = -1;
                inGear = Mathf.Clamp01(-speed / step);
            }
            else
            {
                m_gear = Mathf.Clamp(1 + (int)(speed / step), 1, Mathf.Max(engine.gears, 1));
                inGear = Mathf.Clamp01((speed - (m_gear - 1) * step) / step);
            }
            simulatedEngineRpm = engine.idleRpm + inGear * (engine.maxRpm - engine.idleRpm);
        }
    }
}
