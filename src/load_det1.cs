/*
 * When the extra-details preference is on, loads the map-wide scene "<map>_det1" additively once
 * on Start and then refreshes street lights and environment lighting; otherwise it destroys its
 * own GameObject. The load is bracketed with MEPCONTROL.contadorCenasCarregandoNaoTiled rather
 * than the tile counter, so tile loaders do not wait on it.
 */
using UnityEngine;
using System.Collections;
using Xefier.Threading.Asynchronous;

public class load_det1 : MonoBehaviour
{
    private string nomeCenaDetalhes1;
    private string nomeCenaDetalhes2;
    private bool podeCarregar;

    void Start()
    {
        if (CyveviaPrefs.GetInt("usarDetalhesExtras1", 0) == 1)
        {
            podeCarregar = true;

            // With no saved map the name falls back to "", which makes the scene name "_det1".
            string nomeMapa = CyveviaPrefs.GetString("mapa", "");

            nomeCenaDetalhes1 = nomeMapa + "_det1";
            nomeCenaDetalhes2 = nomeMapa + "_det2";

            StartCoroutine(CarregaCenaDetalhes(nomeCenaDetalhes1));
        }
        else
            Destroy(gameObject);
    }

    IEnumerator CarregaCenaDetalhes(string cenaPraCarregar)
    {

        if (podeCarregar == false)
            yield return null;

        podeCarregar = false;

        //CARREGA SO OS DETALHES
        Debug.Log("Vai carregar detalhes: " + cenaPraCarregar);

        MEPCONTROL.contadorCenasCarregandoNaoTiled++;

        AsyncOperation aSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(cenaPraCarregar, UnityEngine.SceneManagement.LoadSceneMode.Additive);

        // A null operation skips the wait, and the lighting refresh and counter decrement below
        // still run.
        while (aSync != null && !aSync.isDone)
            yield return null;

        Async.Run(MEPCONTROL.AtualizaLuzesDaRua);

        DynamicGI.UpdateEnvironment();

        // Restores the non-tiled counter to its value from before this load.
        MEPCONTROL.contadorCenasCarregandoNaoTiled--;
    }
}
