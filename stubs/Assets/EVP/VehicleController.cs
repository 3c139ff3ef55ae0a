// Stand-in for the EVP (vehicle physics) asset: the vehicle controller holds the inputs and the
// tuning the bus scripts set and read; speed follows throttle and brake in the simplest way, and
// the vehicle's Rigidbody and position follow the speed (nothing else is simulated).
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
        // Inputs, set by the input script: throttle -1..1 (negative = reverse), brakes 0..1,
        // steer -1..1.
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;
        public float steerInput;

        // Tuning.
        public float maxDriveForce = 2000f;
        public float maxSpeedForward = 27.8f;   // m/s
        public float maxSpeedReverse = 5f;      // m/s
        public float forceCurveShape = 0.5f;

        // A bus has four wheels (front right, front left, rear right, rear left).
        public Wheel[] wheels = new Wheel[] { new Wheel(), new Wheel(), new Wheel(), new Wheel() };

        // Speed along the vehicle's forward axis in m/s (negative when going back).
        public float speed;

        const float Acceleration = 2.5f;      // m/s^2 at full throttle
        const float BrakeDeceleration = 8f;   // m/s^2 at full brake
        const float CoastDeceleration = 0.5f; // m/s^2 with no input

        void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            float brake = Mathf.Max(Mathf.Clamp01(brakeInput), Mathf.Clamp01(handbrakeInput));
            float throttle = Mathf.Clamp(throttleInput, -1f, 1f);
            if (brake > 0f)
            {
                speed = Mathf.MoveTowards(speed, 0f, BrakeDeceleration * brake * dt);
            }
            else if (throttle != 0f)
            {
                float target = throttle > 0f ? throttle * maxSpeedForward : throttle * maxSpeedReverse;
                bool faster = Mathf.Abs(speed) < Mathf.Abs(target) || Mathf.Sign(speed) != Mathf.Sign(target);
                float rate = faster ? Acceleration * Mathf.Abs(throttle) : CoastDeceleration;
                speed = Mathf.MoveTowards(speed, target, rate * dt);
            }
            else
            {
                speed = Mathf.MoveTowards(speed, 0f, CoastDeceleration * dt);
            }

            Vector3 velocity = transform.forward * speed;
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = velocity;
            }
            transform.position += velocity * dt;
        }
    }
}
