// Stand-in for the virtual-joystick input asset (global namespace): the on-screen stick's
// direction, x = left/right, z = up/down; it stays zero unless the host sets it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public static Vector3 InputDirection = Vector3.zero;
}
