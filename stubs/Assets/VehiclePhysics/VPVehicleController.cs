// Stand-in for the Vehicle Physics Pro asset: the vehicle controller (global namespace, as the
// bus scripts name it without `using VehiclePhysics`). It holds the settings they set and, in the
// simplest way, turns the input channel of its data bus (0: steer, throttle, brake, handbrake in
// 1/10000; manual gear; automatic gear 2 R, 3 N, 4 D; key -1 off, 0 on, 1 start) into the vehicle
// channel (1: speed in mm/s, rpm in 1/1000, engine running 0/1), moving its Rigidbody and position.
using UnityEngine;
using VehiclePhysics;

public class VPVehicleController : VehicleBase
{
    public DrivingAidSettings antiLock = new DrivingAidSettings();
    public DrivingAidSettings antiSpin = new DrivingAidSettings();
    public DrivingAidSettings stabilityControl = new DrivingAidSettings();
    public DrivingAidSettings tractionControl = new DrivingAidSettings();
    public Engine.ClutchSettings clutch = new Engine.ClutchSettings();
    public Gearbox.Settings gearbox = new Gearbox.Settings();
    public SteeringAids.Settings steeringAids = new SteeringAids.Settings();

    public float maxSpeedForward = 27.8f;   // m/s
    public float maxSpeedReverse = 5f;      // m/s
    public float idleRpm = 700f;
    public float maxRpm = 2600f;

    // Forward speed in m/s (negative when going back).
    public float speed;

    const float Acceleration = 2.5f;
    const float BrakeDeceleration = 8f;
    const float CoastDeceleration = 0.5f;

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        int key = data.Get(0, 9);
        if (key == 1)
        {
            data.Set(1, 3, 1);
        }
        else if (key == -1)
        {
            data.Set(1, 3, 0);
        }
        bool running = data.Get(1, 3) == 1;

        // Direction the gearbox drives: 1 forward, -1 back, 0 neutral.
        int direction;
        if (gearbox.type == Gearbox.Type.Automatic)
        {
            int g = data.Get(0, 6);
            direction = g == 4 ? 1 : g == 2 ? -1 : 0;
        }
        else
        {
            int g = data.Get(0, 5);
            direction = g > 0 ? 1 : g < 0 ? -1 : 0;
        }

        float throttle = Mathf.Clamp01(data.Get(0, 1) / 10000f);
        float brake = Mathf.Max(Mathf.Clamp01(data.Get(0, 2) / 10000f), Mathf.Clamp01(data.Get(0, 3) / 10000f));
        if (brake > 0f)
        {
            speed = Mathf.MoveTowards(speed, 0f, BrakeDeceleration * brake * dt);
        }
        else if (running && direction != 0 && throttle > 0f)
        {
            float target = direction > 0 ? throttle * maxSpeedForward : -throttle * maxSpeedReverse;
            speed = Mathf.MoveTowards(speed, target, Acceleration * throttle * dt);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0f, CoastDeceleration * dt);
        }

        float rpm = running ? idleRpm + throttle * (maxRpm - idleRpm) : 0f;
        data.Set(1, 0, Mathf.RoundToInt(speed * 1000f));
        data.Set(1, 1, Mathf.RoundToInt(rpm * 1000f));

        Vector3 velocity = transform.forward * speed;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.velocity = velocity;
        }
        transform.position += velocity * dt;
    }
}
