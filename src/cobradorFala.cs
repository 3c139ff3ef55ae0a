/*
 * Plays a random noise clip through one AudioSource when tocaSomCobrador is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class cobradorFala : MonoBehaviour 
{
	public AudioSource somFonte;

	public AudioClip[] sonsCobradorFechouBarulhos;
	public AudioClip sonsCobradorFechouCampainha;
	public AudioClip[] sonsCobradorFechouVozesMulher;
	public AudioClip[] sonsCobradorFechouVozesHomem;

	public void tocaSomCobrador() {
		try {
            Debug.Log("Cobrador bateu o aviso");
            // Random.Range excludes its upper bound, so the index is always valid for a non-empty
            // array. An empty array or an unassigned source throws inside the try, and nothing
            // plays.
            somFonte.clip = sonsCobradorFechouBarulhos[Random.Range(0, sonsCobradorFechouBarulhos.Length)];
            somFonte.PlayOneShot(somFonte.clip);
        } catch {}
	}
}
