/*
 * Drives a scrape AudioSource from a short downward ray. While the ray hits a collider the volume
 * rises; otherwise it falls, and the source is switched off once it reaches zero. Loudness is
 * capped by bus speed.
 */
using UnityEngine;


public class triggerSanfona : MonoBehaviour {

	public AudioSource ASsomSanfonaRaspando;
	private bool podeTocar=false;
	private float volumeTemp=0;
	public Cyvevia.CYVEVIAControlesBus scriptCyveviaCtrlBus;

	void Awake(){
		// Without an AudioSource the component logs an error and removes itself, since Update
		// reads the source every frame.
		if (!ASsomSanfonaRaspando){
			Debug.LogError ("Faltou add o som raspando no trigger da sanfona!");
			Destroy (this);
		}
	}

	public float dist=0.15f;
	private RaycastHit hit;
	private Vector3 dir=new Vector3(0,-1,0);
	void Update(){
		// Mask -5 has every bit set except bit 2, so only layer 2 is skipped. Triggers are
		// ignored, and dist sets the ray length (0.15 by default).
		if (Physics.Raycast (transform.position, dir, out hit, dist, -5, QueryTriggerInteraction.Ignore)) {
			podeTocar = true;
		} else {
			podeTocar = false;
		}
		// The running volume is read back from the source each frame, so the AudioSource itself
		// carries the fade state between frames.
		volumeTemp = ASsomSanfonaRaspando.volume;
		if (podeTocar) {
			ASsomSanfonaRaspando.enabled = true;
			// At 2 per second the volume goes from 0 to 1 in 0.5 s; fading out at 0.3 per second
			// takes about 3.3 s.
			volumeTemp += Time.deltaTime*2;
		} else {
			volumeTemp -= Time.deltaTime*0.3f;
			if (volumeTemp <= 0) {
				ASsomSanfonaRaspando.enabled = false;
			}
		}
		// The cap is speedkmh/20. At 10 km/h the volume is held to 0.5, at 20 km/h or more the
		// next clamp limits it to 1, and at a standstill it is 0 even while the ray hits.
		volumeTemp=Mathf.Clamp (volumeTemp, 0, scriptCyveviaCtrlBus.speedkmh/20);
		ASsomSanfonaRaspando.volume = Mathf.Clamp (volumeTemp, 0, 1);
	}


}
