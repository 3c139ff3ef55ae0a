/*
 * Spins the object around its own up axis at 15 degrees per second.
 */
using UnityEngine;

public class spawnBusuSkin : MonoBehaviour {

    void Update()
    {
        transform.RotateAround(
                transform.position, transform.up, Time.deltaTime * 15.0f);
    }
}
