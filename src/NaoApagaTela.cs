/*
 * Keeps the device screen from sleeping once this object wakes.
 */
using UnityEngine;

public class NaoApagaTela : MonoBehaviour
{
	private void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
