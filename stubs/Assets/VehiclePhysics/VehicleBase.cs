// Stand-in for the Vehicle Physics Pro asset (namespace VehiclePhysics): the vehicle base with
// its data bus, an int table read by channel and id (channel 0 = input, 1 = vehicle state).
using UnityEngine;

namespace VehiclePhysics
{
    public class VehicleData
    {
        public const int Channels = 2;
        public const int Ids = 16;

        readonly int[,] values = new int[Channels, Ids];

        public int Get(int channel, int id)
        {
            return values[channel, id];
        }

        public void Set(int channel, int id, int value)
        {
            values[channel, id] = value;
        }
    }

    public class VehicleBase : MonoBehaviour
    {
        public VehicleData data = new VehicleData();
    }
}
