// Stand-in for Unity's Animator: holds the parameters the scripts set; no state machine runs.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The parameters live outside the fields: a clone made by Instantiate starts with its own
        // (empty) set, as a new Animator starts from its controller's defaults.
        private class Parameters
        {
            public readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
            public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
            public readonly Dictionary<int, int> ints = new Dictionary<int, int>();
            public readonly HashSet<int> triggers = new HashSet<int>();
        }

        private static readonly ConditionalWeakTable<Animator, Parameters> table = new ConditionalWeakTable<Animator, Parameters>();

        private Parameters P { get { return table.GetValue(this, a => new Parameters()); } }

        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1f;

        // A stable hash of the name (CRC-32 of its UTF-8 bytes).
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { P.bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return P.bools.TryGetValue(id, out v) && v; }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { P.floats[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value); }
        /// <summary>
        /// Damping is ignored and the value is stored at once, while Unity moves the parameter
        /// toward it over dampTime.
        /// </summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return P.floats.TryGetValue(id, out v) ? v : 0f; }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { P.ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return P.ints.TryGetValue(id, out v) ? v : 0; }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no transition consumes it; in Unity the
        /// transition that uses a trigger clears it.
        /// </summary>
        public void SetTrigger(int id) { P.triggers.Add(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { P.triggers.Remove(id); }
    }
}
