/*
 * Loads the neighbouring tile in one direction from a tile edge marker. tipoTile picks the
 * direction like a numeric keypad: 4 is -x, 6 is +x, 8 is +z and 2 is -z; any other value loads
 * nothing. TentaCarregar runs on a timer when continuous loading is on, or once at Start with
 * loadAtStart. It requires the camera to be within distPraAtivar unless forced, on the matching
 * side of the marker unless the call comes from a trigger, and the neighbour not already loaded or
 * pending. CarregaCena then waits until no other tile load is running, loads map_XxY additively
 * and places its root distPraMover away from this marker along that axis.
 */
using UnityEngine;
using System.Collections;
using Xefier.Threading.Asynchronous;

public class CYVEVIATile_Trigger : MonoBehaviour
{
    /// <summary>
    /// Tile whose coordX and coordY are the base for the neighbour's coordinates.
    /// </summary>
    public CYVEVIATile scriptTile;

    private const string strTagPlayer = "Player";
    /// <summary>
    /// Direction code; see the switch in TentaCarregar.
    /// </summary>
    public int tipoTile;
    public bool loadAtStart;

    private bool podeCarregar;

    private Camera cameraAtual;

    void Awake()
    {
        cameraAtual = Camera.main;

        // Random.Range is evaluated once here, so each marker keeps a fixed repeat rate between 8
        // and 10 seconds, which spreads the markers' checks apart in time.
        if (GerenciaTiles.carregarTilesContinuamente)
            InvokeRepeating("TentaCarregarAuto", 10f, Random.Range(8f, 10f));

    }

    void Start()
    {
        try
        {
            // Removing the box collider at start means physics contact with this marker no longer
            // reaches it.
            Destroy(GetComponent<BoxCollider>());
        }
        catch { }

        if (loadAtStart)
        {
            Debug.LogError("Vai carregar cenario forcado pq ta no LoadAtStart do trigger... ");
            // Forced and trigger flags bypass both the distance check and the side check.
            TentaCarregar(true, true);
        }
    }

    void TentaCarregarAuto()
    {
        TentaCarregar(false, false);
    }

    bool jaTrigouSaPorra;
    float contadorJaTrigou;

    public void TentaCarregar(
    bool veioDoTrigger = false,
    bool loadForcado = false
    )
    {
        jaTrigouSaPorra = true;

        // With the default distPraAtivar of 2122, a camera 2000 units from the marker passes and
        // one 2500 units away does not.
        if (loadForcado || Vector3.Distance(transform.position, cameraAtual.transform.position) < GerenciaTiles.distPraAtivar)
        {
            // Unit vector from the marker toward the camera; only the sign of its x or z is used
            // below.
            Vector3 dir = cameraAtual.transform.position - transform.position;
            float d = dir.magnitude;

            dir /= d;

            int x = scriptTile.coordX;
            int y = scriptTile.coordY;

            podeCarregar = true;

            switch (tipoTile)
            {
                // For tile 3x5, a camera left of the marker (dir.x below 0) loads "2x5"; a camera
                // on the right returns unless the call came from a trigger.
                case 4: // carrega a esquerda
                    if (dir.x >= 0f)
                        if (veioDoTrigger == false)
                            return;

                    x--;
                    if (GerenciaTiles.ChecaSeJaTaCarregada(x.ToString() + "x" + y.ToString()))
                        return;

                    StartCoroutine(CarregaCena(x, y));

                    break;

                // For tile 3x5, a camera right of the marker loads "4x5".
                case 6: // carrega a direira
                    if (dir.x <= 0f)
                        if (veioDoTrigger == false)
                            return;

                    x++;
                    if (GerenciaTiles.ChecaSeJaTaCarregada(x.ToString() + "x" + y.ToString()))
                        return;

                    StartCoroutine(CarregaCena(x, y));

                    break;

                // Up means +z; for tile 3x5 it loads "3x6".
                case 8: // carrega acima 
                    if (dir.z <= 0f)
                        if (veioDoTrigger == false)
                            return;

                    y++;
                    if (GerenciaTiles.ChecaSeJaTaCarregada(x.ToString() + "x" + y.ToString()))
                        return;

                    StartCoroutine(CarregaCena(x, y));

                    break;

                // Down means -z; for tile 3x5 it loads "3x4".
                case 2: // carrega abaixo

                    if (dir.z >= 0f)
                        if (veioDoTrigger == false)
                            return;

                    y--;
                    if (GerenciaTiles.ChecaSeJaTaCarregada(x.ToString() + "x" + y.ToString()))
                        return;

                    StartCoroutine(CarregaCena(x, y));
                    break;
            }


        }
    }

    IEnumerator CarregaCena(int tileX, int tileY)
    {

        if (podeCarregar == false)
            yield return null;


        podeCarregar = false;

        string nomeDaCena = tileX.ToString() + "x" + tileY.ToString();

        GerenciaTiles.Loga("Vai carregar: " + nomeDaCena);

        // The name is listed before the wait, so other markers see this tile as pending and do not
        // queue it again.
        GerenciaTiles.listaDeCenas.Add(nomeDaCena);

        // Waits while any tile load is in progress; the random 0.5 to 1.5 second retry staggers
        // markers that are waiting at the same time.
        while (GerenciaTiles.contadorCenasCarregando > 0)
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));

        GerenciaTiles.contadorCenasCarregando++;

        AsyncOperation aSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + nomeDaCena, UnityEngine.SceneManagement.LoadSceneMode.Additive);

        while (!aSync.isDone)
            yield return null;

        // Relies on the loaded scene's root object having exactly the tile name, such as "2x5".
        GameObject objCenaCarregada = GameObject.Find(nomeDaCena); //Procura qualquer obj que tenha o nome do tile
        if (objCenaCarregada)
        {
            Debug.Log("ok " + nomeDaCena);

            Debug.Log("vai mover a cena " + nomeDaCena);
            Vector3 posMover = Vector3.zero;
            // The offset is taken from this marker, not from the tile centre; a +x marker at x
            // 6000 places the root at x 9000 with the default distPraMover of 3000.
            switch (tipoTile) //Move pra posição desejada
            {
                case 4: // carrega a esquerda
                    posMover = new Vector3(transform.position.x - GerenciaTiles.distPraMover, transform.position.y, transform.position.z);
                    break;

                case 6: // carrega a direira
                    posMover = new Vector3(transform.position.x + GerenciaTiles.distPraMover, transform.position.y, transform.position.z);
                    break;

                case 8: // carrega acima 
                    posMover = new Vector3(transform.position.x, transform.position.y, transform.position.z + GerenciaTiles.distPraMover);
                    break;

                case 2: // carrega abaixo
                    posMover = new Vector3(transform.position.x, transform.position.y, transform.position.z - GerenciaTiles.distPraMover);
                    break;
            }

            GerenciaTiles.Loga("Posição da cena " + nomeDaCena + " solta: " + objCenaCarregada.transform.position.ToString());
            objCenaCarregada.transform.position = posMover;
            GerenciaTiles.Loga("Posição da cena " + nomeDaCena + " encaixada: " + objCenaCarregada.transform.position.ToString());

            Async.Run(MEPCONTROL.AtualizaLuzesDaRua);
            DynamicGI.UpdateEnvironment();

            // Marks the new tile as placed.
            objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;

            GerenciaTiles.Loga("Carregou: " + nomeDaCena);
        }
        else
        {
            // Without a root object the name is dropped, so a later attempt can retry.
            GerenciaTiles.listaDeCenas.Remove(nomeDaCena);
        }

        // Releases the slot that other waiting markers poll.
        GerenciaTiles.contadorCenasCarregando--;
    }
}
