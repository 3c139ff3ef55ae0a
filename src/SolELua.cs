/*
 * Turns the object around the world origin, about the X axis, at 100 degrees per second whenever
 * AlteraSolELua runs with its flag on.
 */
using UnityEngine;

public class SolELua : MonoBehaviour {

	bool rodarSolELua = false;
	private void AlteraSolELua()
	{
		if (rodarSolELua)
		{
			//Rotation Around

			transform.RotateAround(
				Vector3.zero, Vector3.right, 100.0f * Time.deltaTime);
		}
	}
}
