// Stand-in for the Vehicle Physics Pro asset (namespace VehiclePhysics): the engine, gearbox,
// steering-aid and driving-aid settings the bus scripts set on the vehicle controller.
namespace VehiclePhysics
{
    public class Engine
    {
        public enum ClutchType { DiskFriction, TorqueConverter, LockRatio }

        [System.Serializable]
        public class ClutchSettings
        {
            public ClutchType type = ClutchType.DiskFriction;
            public float lockRpm = 1000f;
            public float lockRatioBias = 0.5f;
        }
    }

    public class Gearbox
    {
        public enum Type { Manual, Automatic }

        [System.Serializable]
        public class Settings
        {
            public Type type = Type.Manual;
            public float[] forwardGearRatios = new float[] { 5f, 3f, 2f, 1.4f, 1f };
            public float[] reverseGearRatios = new float[] { 5f };
            public float automaticGearUpRevs = 2600f;
            public float automaticGearDownRevs = 1200f;
            public float auto2ndGearMinSpeed = 2f;
            public float automaticShiftInterval = 1f;
            public int automaticStartGear = 1;
            public float automaticTransitionTime = 0.3f;
        }
    }

    public class SteeringAids
    {
        public enum HelpMode { Disabled, AssistedSteerAngle }

        [System.Serializable]
        public class Settings
        {
            public HelpMode helpMode = HelpMode.Disabled;
            public float helpRatio = 0.5f;
        }
    }

    // On/off settings of a driving aid (ABS, TCS, ESC, ASR).
    [System.Serializable]
    public class DrivingAidSettings
    {
        public bool enabled = true;
    }
}
