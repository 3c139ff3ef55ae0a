/*
 * Exposes a single inspector flag, combineAtStart, which is enabled by default.
 */
using UnityEngine;


public class CombineChildrenPlus : MonoBehaviour
{

	public bool combineAtStart = true;

}
