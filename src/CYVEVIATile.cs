/*
 * Each tile checks its distance from the main camera every 30 seconds. Past the unload radius, and
 * only when continuous loading is off or the camera is interior, it drops its name from
 * GerenciaTiles.listaDeCenas and unloads its additive scene, named map + "_" + object name. When
 * extra details are enabled and this tile is not itself a detail scene, it loads a matching
 * "_det1" scene two seconds after Start. It then hides that scene's root for one fixed step, moves
 * it onto this tile and shows it again. It shares the scene list and the contadorCenasCarregando
 * counter with the trigger loader.
 */
using UnityEngine;
using System.Collections;
using Xefier.Threading.Asynchronous;

public class CYVEVIATile : MonoBehaviour
{
    /// <summary>
    /// Grid coordinates of the tile; coordX 2 and coordY -1 give the detail scene name "2x-1_det1".
    /// </summary>
    public int coordX;
    public int coordY;

    /// <summary>
    /// When true, Start skips loading a further detail scene, so a detail tile never chains another
    /// one.
    /// </summary>
    public bool ehCenaDeDetalhes;

    /// <summary>
    /// Set by whichever loader has moved this tile's root into its final position.
    /// </summary>
    public bool jaEncaixouOTile;

    private Camera cameraAtual;

    private string nomeCenaDetalhes;

    private bool podeCarregar;

    [Tooltip("Criar todas as cenas com 3000 e setar acima disso , no maximo 3100")]
    public bool useCustomRadiusToDisable;
    public float customRadiusToDisable = 3001f;

    void Awake()
    {
        cameraAtual = Camera.main;
        // Application.backgroundLoadingPriority is global, so this Low and the High set in
        // GerenciaTiles.Awake override each other; the last Awake to run wins.
        Application.backgroundLoadingPriority = ThreadPriority.Low;
    }

    void Start()
    {
        if (ehCenaDeDetalhes == false && GerenciaTiles.carregarDetalhes1)
            Invoke("CarregaDetalhes", 2f);

        InvokeRepeating("DesativaQdTaLonge", 30f, 30f);

        // The empty catch absorbs any exception here, such as a null mobile-controls instance.
        try{CyveviaMobileControls.instance.AplicaOpTerrenosAtuais();}catch{}
    }


    void DesativaQdTaLonge()
    {
        float radius_to_disable;
        
        if(useCustomRadiusToDisable)
            radius_to_disable = customRadiusToDisable;
        else
            radius_to_disable = GerenciaTiles.distPraDesativar;

        // With the default radius, a tile centre 3200 units from the camera qualifies for
        // unloading and one 3000 units away does not.
        if (Vector3.Distance(transform.position, cameraAtual.transform.position) > radius_to_disable)
        {
            {
                bool hojeaCameraEhInternaVPDaPAU = true;
                //Desativa mais se ta dentro do carro e tals .. ;)
                if (GerenciaTiles.carregarTilesContinuamente)
                    hojeaCameraEhInternaVPDaPAU = MEPCONTROL.ehCameraInterna;

                if (hojeaCameraEhInternaVPDaPAU) //Significa que ta dentro do carro - desativa mais a fundo ;)
                {
                    GerenciaTiles.Loga("Vai descarregar: " + gameObject.name);

                    try
                    {
                        // Removing the name lets ChecaSeJaTaCarregada stop reporting this tile
                        // once its scene is gone, so a neighbour marker can load it again.
                        GerenciaTiles.listaDeCenas.Remove(gameObject.name);
                    }
                    catch { }

                    try
                    {
                        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + gameObject.name);
                    }
                    catch { }
                }
            }
        }
    }

    void CarregaDetalhes()
    {
        podeCarregar = true;

        nomeCenaDetalhes = coordX.ToString() + "x" + coordY.ToString() + "_det1";

        // Skips the load when the detail scene is already loaded or already listed as pending.
        if (GerenciaTiles.ChecaSeJaTaCarregada(nomeCenaDetalhes))
        {
            return;
        }

        StartCoroutine(CarregaCenaDetalhes());
    }

    IEnumerator CarregaCenaDetalhes()
    {
        if (podeCarregar == false)
            yield return null;

        podeCarregar = false;

        //CARREGA SO OS DETALHES
        Debug.Log("Vai carregar detalhes: " + nomeCenaDetalhes);

        // The name and counter are registered before loading starts, so a concurrent check sees
        // the detail scene as pending.
        GerenciaTiles.listaDeCenas.Add(nomeCenaDetalhes);
        GerenciaTiles.contadorCenasCarregando++;

        AsyncOperation aSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + nomeCenaDetalhes, UnityEngine.SceneManagement.LoadSceneMode.Additive);

        while (!aSync.isDone)
            yield return null;

        // GameObject.Find only returns active objects, and it relies on the detail scene's root
        // having the same name as the scene suffix.
        GameObject objCenaCarregada = GameObject.Find(nomeCenaDetalhes); //Procura qualquer obj que tenha o nome do tile
        if (objCenaCarregada)
            objCenaCarregada.SetActive(false);

        // The root stays inactive for one fixed step before it is moved and re-enabled.
        yield return new WaitForFixedUpdate();

        if (objCenaCarregada)
        {
            Debug.Log("ok " + nomeCenaDetalhes);

            Debug.Log("vai mover a cena " + nomeCenaDetalhes);
            GerenciaTiles.Loga("Posição da cena " + nomeCenaDetalhes + " solta: " + objCenaCarregada.transform.position.ToString());
            // Detail content is aligned to this tile's own position rather than offset from it.
            objCenaCarregada.transform.position = transform.position;
            GerenciaTiles.Loga("Posição da cena " + nomeCenaDetalhes + " encaixada: " + objCenaCarregada.transform.position.ToString());

            objCenaCarregada.SetActive(true);

            Async.Run(MEPCONTROL.AtualizaLuzesDaRua);
            DynamicGI.UpdateEnvironment();

            objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;

            GerenciaTiles.Loga("Carregou: " + nomeCenaDetalhes);

            try{CyveviaMobileControls.instance.AplicaOpTerrenosAtuais();}catch{}
        }
        else
        {
            // If no root was found, the name is removed so a later attempt is not blocked by the
            // list.
            GerenciaTiles.listaDeCenas.Remove(nomeCenaDetalhes);
        }

        // Reached on both branches, so the counter returns to its value from before this load.
        GerenciaTiles.contadorCenasCarregando--;
    }
}
