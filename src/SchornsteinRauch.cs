/*
 * Removes its own object on wake one time in four: Range(0, 8) yields 0 to 7, and only 0 or 1
 * destroy it.
 */
using UnityEngine;

public class SchornsteinRauch : MonoBehaviour {

    void Awake()
    {
        if (Random.Range(0, 8) < 2) Destroy(gameObject);
    }
}
