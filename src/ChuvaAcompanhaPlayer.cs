/*
 * Attaches an empty per-frame Update to a scene object, so it changes nothing.
 */
using UnityEngine;

public class ChuvaAcompanhaPlayer : MonoBehaviour
{
    void Update ()
    {
    }
}
