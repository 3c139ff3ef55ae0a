// Stand-in for the Vehicle Physics Pro asset: the wheel collider component (global namespace);
// it only holds the rotation flag the scripts set.
using UnityEngine;

public class VPWheelCollider : MonoBehaviour
{
    public bool invertedRotation;
}
