using UnityEngine;

public class CyveviaVPAeroSurface : MonoBehaviour
{
    //This is a simple script that aims at approximating
    //aerodynamic drag and downforce that a vehicle might
    //experience when moving through the air.

    //It doesn't aim to deliver a realistic simulation.
    //That would be very expensive.

    //But it delivers a soft and workable approximation
    //that improves things like straight-line stability at speed,
    //while being very easy to adjust and test.

    //dragCoefficient is multiplied by the square of velocity to
    //define how much drag should be applied to the vehicle as a
    //whole.

    //In reality the surface area also affects the drag amount,
    //but let's keep it simple for this.

    //Increase the coefficient to make the drag effect stronger,
    //and with that slow you down faster.
    public float dragCoefficient = 1;

    //Downforce pushes the vehicle down into the ground and
    //improves traction at high speeds, feeling smoother and
    //more secure in turns, especially if the center of gravity
    //is high.
    public float downforceCoefficient = 1;
    public Rigidbody rb;


    public bool showDebugLabel=false;

    void FixedUpdate()
    {
            Vector3 dragForce=-dragCoefficient*rb.velocity*rb.velocity.magnitude;
            Vector3 downforce = -downforceCoefficient * rb.velocity.sqrMagnitude * transform.up;

            rb.AddForceAtPosition(dragForce, this.transform.position);
            rb.AddForceAtPosition(downforce, this.transform.position);
    }
}
