using EVP; // required
using UnityEngine;

public class BusgirarCameraQdVira : MonoBehaviour {
    public VehicleStandardInputCyvevia scriptInput;

    float degree, angle;

	/// <summary>
	/// Steering held to one side sets the target to 30 degrees toward that side.
	/// Centred steering resets the target to 0.
	/// </summary>
	void Update () {
        if (scriptInput.steerInput > 0)
        {
            degree = 30;
        } else if (scriptInput.steerInput < 0)
        {
            degree = -30;
        } else
        {
            degree = 0;
        }

        angle = Mathf.LerpAngle(transform.rotation.z, degree, Time.deltaTime);

        // Each frame covers a Time.deltaTime share of the remaining rotation, so the camera eases
        // toward the target instead of snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, degree), Time.deltaTime);
	}
}
