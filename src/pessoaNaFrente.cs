/*
 * Trigger detector on a child of a pedestrian; it sets the movement script's
 * temGenteNaFrenteAndando when another active pedestrian's collider is ahead. OnTriggerStay
 * collects colliders, Update tests them, and FixedUpdate clears the list for the next physics
 * step. Pedestrians with tipoMovimento 0 are ignored. While blocked, LateUpdate flips pulaFrame
 * every 2 seconds, which pauses detection for the next 2 seconds; during that pause the movement
 * flag keeps its last value.
 */
using System.Collections.Generic;
using UnityEngine;

public class pessoaNaFrente : MonoBehaviour
{
	public PedsCYVEVIASegueWayPoint scriptMovimento;
	public Passageiros scriptPassageiro;

	public string strTagAtual;
    string strTagBarriga = "BarrigaDoPed";
    bool pulaFrame;
	List<Collider> listaColisores = new List<Collider>();
    Transform objPessoaAtual, objPessoaNaFrente;
    public bool ehPraParar;
    private float temporizador;

    void Awake()
	{
		if (scriptPassageiro == null || scriptMovimento == null) {
			Debug.LogError ("Faltou configurar o script na pessoa " + transform.parent.gameObject.name);
		}

		strTagAtual = "CYVEVIAPeds";
		// The parent is the pedestrian itself, and colliders sharing this parent are skipped in
		// Update so it never blocks itself.
		objPessoaAtual = transform.parent;
	}

	void OnTriggerStay(Collider c)
	{
		if (pulaFrame) {
			return;
		}
		if (scriptMovimento.tipoMovimento != 0) {
			if (!listaColisores.Contains (c)) {
				listaColisores.Add (c);
			}
		}
	}

	void FixedUpdate()
	{
		if (pulaFrame) {
			return;
		}
		if (scriptMovimento.tipoMovimento != 0) {
			listaColisores.Clear ();
		}
	}

	void LateUpdate()
	{
		if (ehPraParar) 
		{
			temporizador += Time.deltaTime;
			// The timer only advances while blocked and resets to 0 at each flip; otherwise it
			// holds its value.
			if (temporizador > 2) {
				temporizador = 0;
				pulaFrame = !pulaFrame;
			}
		}
	}

	void Update()
	{
		if (pulaFrame) {
			return;
		}

		if (scriptMovimento.tipoMovimento == 0) {
			return;		//As pessoas que soh ficam parada nao tem AI
		}

		ehPraParar = false;
		for (int i = 0; i < listaColisores.Count; i++) {
			// An exception, for example from a destroyed collider, is swallowed and that entry
			// skipped.
			try {
				Collider coli = listaColisores [i];

				objPessoaNaFrente = coli.transform.parent;

				// Counts only active colliders tagged CYVEVIAPeds that belong to another
				// pedestrian.
				if (coli.gameObject.activeInHierarchy && coli.gameObject.CompareTag (strTagAtual) && objPessoaNaFrente != objPessoaAtual) {

					Vector3 forward = objPessoaAtual.TransformDirection (Vector3.forward);
                    Vector3 vectorNaFrente = objPessoaNaFrente.position - objPessoaAtual.position;

                    float valorForwardMinimoParaParar = 0f;
                    // The threshold applies to the cosine of the angle between forward and the
                    // direction to the other pedestrian. A passenger about to get off stops only
                    // for someone within about 25.8 degrees of straight ahead, since acos(0.9) is
                    // about 25.8; anyone else stops for a pedestrian anywhere in the front half,
                    // where the dot product is above 0.
                    if (scriptPassageiro.vaiDescer) {
                        valorForwardMinimoParaParar = 0.9f;
                    } else {
                        valorForwardMinimoParaParar = 0f;
                    }

                    if (Vector3.Dot (forward, vectorNaFrente.normalized) > valorForwardMinimoParaParar) {
                        ehPraParar = true;
						break;
					}

				}
			} catch {
			}
		}

		scriptMovimento.temGenteNaFrenteAndando = ehPraParar;
	}



}
