// Stand-in for the EVP (vehicle physics) asset: the vehicle controller holds the inputs and the
// tuning the bus scripts set and read; speed follows throttle and brake in the simplest way.
using System;
using UnityEngine;

namespace EVP
{
    [Serializable]
    public class Wheel
    {
        public Transform wheelTransform;
    }

    public class VehicleController : MonoBehaviour
    {
        // Inputs, set by the input script (range 0..1, steer -1..1).
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;
        public float steerInput;

        // Tuning.
        public float maxDriveForce = 2000f;
        public float maxSpeedForward = 27.8f;   // m/s
        public float forceCurveShape = 0.5f;

        // A bus has four wheels (front right, front left, rear right, rear left).
        public Wheel[] wheels = new Wheel[] { new Wheel(), new Wheel(), new Wheel(), new Wheel() };

        // Forward speed in m/s.
        public float speed;

        const float Acceleration = 2.5f;      // m/s^2 at full throttle
        const float BrakeDeceleration = 8f;   // m/s^2 at full brake
        const float CoastDeceleration = 0.5f; // m/s^2 with no input

        void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            float brake = Mathf.Max(Mathf.Clamp01(brakeInput), Mathf.Clamp01(handbrakeInput));
            if (brake > 0f)
            {
                speed = Mathf.MoveTowards(speed, 0f, BrakeDeceleration * brake * dt);
            }
            else if (throttleInput > 0f)
            {
                float target = Mathf.Clamp01(throttleInput) * maxSpeedForward;
                float rate = speed < target ? Acceleration * Mathf.Clamp01(throttleInput) : CoastDeceleration;
                speed = Mathf.MoveTowards(speed, target, rate * dt);
            }
            else
            {
                speed = Mathf.MoveTowards(speed, 0f, CoastDeceleration * dt);
            }
        }
    }
}
