/*
 * Spawns a randomly chosen tree prefab at every object carrying a given tag, copying each
 * placeholder's position and rotation, but only when ColocaAgora is called.
 */
using UnityEngine;

public class ColocaArvoreEmTalPonto : MonoBehaviour 
{
	public GameObject[] arvores;
	public string tagDasPlaceholders;

	public void ColocaAgora() {
		int quantasOpcoes = arvores.Length;
		if (quantasOpcoes > 0) {
			GameObject[] arvoresPlaceholders = GameObject.FindGameObjectsWithTag (tagDasPlaceholders);

			foreach (GameObject referencia in arvoresPlaceholders) {
				// The integer overload of Random.Range excludes its upper bound, so with three
				// prefabs escolha is 0, 1 or 2.
				int escolha = Random.Range (0, quantasOpcoes);
				Instantiate (arvores [escolha], referencia.transform.position, referencia.transform.rotation);
			}
		}
	}
}
