// Stand-in for the Vehicle Physics Pro asset: the vehicle audio component (global namespace)
// with the engine audio sources the bus scripts switch off.
using UnityEngine;

public class VPAudio : MonoBehaviour
{
    [System.Serializable]
    public class Engine
    {
        public AudioSource audioSource;
        public AudioSource audioSource1;
        public AudioSource audioSource2;
        public AudioSource audioSource3;
        public AudioSource audioSource4;
        public AudioSource audioSource5;
        public AudioSource audioSource6;
    }

    public Engine engine = new Engine();
}
