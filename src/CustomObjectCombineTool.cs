/*
 * Exposes two inspector settings: an object reference that is null by default, and a boolean flag.
 */
using UnityEngine;


public class CustomObjectCombineTool : MonoBehaviour {
	public GameObject objectToCombine=null;
	public bool findLocalPosition;
}
