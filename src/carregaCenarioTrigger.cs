using UnityEngine;
using UnityEngine.SceneManagement;

public class carregaCenarioTrigger : MonoBehaviour {
    
    public CYVEVIATile_Trigger meuCarregador;
    void OnTriggerEnter (Collider c) {

        try
        {
            if (c.CompareTag("Player"))
            {
                meuCarregador.TentaCarregar(true, false);//true aqui pra informar que é o trigger de fora da mesh e ignora
            }

        }catch (System.Exception e){
           Debug.LogError (meuCarregador == null ? "Faltou coisar o meucarregador no objeto do trigger extra" : e.ToString ());
        }
	}
}
