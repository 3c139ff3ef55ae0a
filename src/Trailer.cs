/*
 * Gives a trailer body its mass and centre of mass at Start, then keeps each wheel mesh aligned
 * with its wheel collider on every physics step.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Trailer : MonoBehaviour {
	
	public float PesoTrailer=3000;
	public Transform[] RodasMesh;
	public WheelCollider[] RodasCOLISOR; 
	public Transform CentroDaGravidade;

	private Rigidbody TrailerRigido;

	void Start () {

        GetComponent<Rigidbody>().centerOfMass = CentroDaGravidade.localPosition;
        GetComponent<Rigidbody>().mass = PesoTrailer;
	}
	
	
	void FixedUpdate () {
		// Meshes pair with colliders by index, so RodasMesh needs at least as many entries as
		// RodasCOLISOR or this loop throws.
		for(int i=0;i<RodasCOLISOR.Length;i++){
			Vector3 position; 
			Quaternion quat;
			RodasCOLISOR[i].GetWorldPose(out position, out quat);
			RodasMesh[i].position=position;
			RodasMesh[i].rotation=quat; 	        
		}
        
        
	}
}
