/*
 * Destroys its own GameObject on Awake when MEPCONTROL.usarPontosNaDireitaEmCorredores is false.
 */
using UnityEngine;

public class PontoDireitaOpcionalNoCorredor : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		if (!MEPCONTROL.usarPontosNaDireitaEmCorredores) {
			Destroy (this.gameObject);
		}
	}
	
}
