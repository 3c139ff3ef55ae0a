using UnityEngine;

public class Muehlenrad : MonoBehaviour {
    // Use this for initialization
    float zrot;

    void Start () {
        zrot = 0f;
    }
	
	// Update is called once per frame
	void Update () {
        // 50 degrees per second independent of frame rate, so a full turn takes 7.2 s.
        zrot+=Time.deltaTime*50f;
        transform.localEulerAngles=new Vector3(0f,0f,zrot);
    }
}
