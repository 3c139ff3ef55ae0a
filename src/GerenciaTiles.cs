/*
 * Holds the shared static state of the tile streaming system and starts the first scene. Awake
 * resets the scene list and flags, then, unless this is a mod map, starts either a saved-game load
 * or CarregaCenaInicial. CarregaCenaInicial loads the entry-point tile additively and pins its
 * root to the origin. Tile loaders call ChecaSeJaTaCarregada before loading, add names to
 * listaDeCenas and bracket loads with contadorCenasCarregando, which the trigger loader waits on.
 * Loga keeps the latest status message in textoStatusTiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xefier.Threading.Asynchronous;

public class GerenciaTiles : MonoBehaviour
{
    public bool ehModMapa;

    public static bool loadSaveGame = false;

    public static bool carregarTilesContinuamente = true;

    public static int contadorCenasCarregando = 0;

    public static string nomeDoMapa = "Aricanduva";

    /// <summary>
    /// Offset between neighbouring tile roots, used by the trigger loader to place a new tile.
    /// </summary>
    public static float distPraMover = 3000f;
    /// <summary>
    /// Distance from the camera beyond which a tile unloads.
    /// </summary>
    public static float distPraDesativar = 3101f;
    /// <summary>
    /// Distance from the camera within which an edge marker tries to load its neighbour.
    /// </summary>
    public static float distPraAtivar = 2122f;

    public static bool jaCarregouCenaInicial = false;

    public static string textoStatusTiles = "";

    /// <summary>
    /// Tile names without the map prefix, such as "2x5", for tiles loaded or pending. The list is
    /// created in Awake, so it is null until then.
    /// </summary>
    public static List<string> listaDeCenas;

    public static bool carregarDetalhes1 = false;
    public static bool carregarDetalhesPC = false;

    void Awake()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;

        carregarDetalhes1 = CyveviaPrefs.GetInt("usarDetalhesExtras1", 0) == 1;

        carregarTilesContinuamente = true;
            carregarDetalhesPC = false;

        // A fresh list each Awake keeps names from a previous map from blocking loads.
        listaDeCenas = new List<string>();

        jaCarregouCenaInicial = false;

        // Mod maps skip scene loading; their tile is built from files instead.
        if (ehModMapa)
            return;

        loadSaveGame = CyveviaPrefs.GetInt("loadSaveGame", 0) == 1;

        if (loadSaveGame)
        {
            StartCoroutine(GerenciaSaveGames.LoadSaveGame());
        }
        else
        {
            StartCoroutine(CarregaCenaInicial());
        }
    }

    void OnDestroy()
    {
        loadSaveGame = false;
    }

    public static bool ChecaSeJaTemCenaNaLista(string nomeDaCena)
    {
        bool jaExiste = false;
        foreach (var cena in listaDeCenas)
        {
            if (cena.Equals(nomeDaCena))
            {
                jaExiste = true;
                break;
            }
        }
        return jaExiste;
    }

    public static bool ChecaSeJaTaCarregada(string nomeDaCena)
    {
        // Checks the real scene first, then the pending list, so a load still in progress also
        // counts as loaded.
        bool cenaEstaCarregada = SceneManager.GetSceneByName(nomeDoMapa + "_" + nomeDaCena).isLoaded;
        if (cenaEstaCarregada == false)
            cenaEstaCarregada = ChecaSeJaTemCenaNaLista(nomeDaCena);

        return cenaEstaCarregada;
    }

    public static void Loga(string s)
    {
        textoStatusTiles = s;
        Debug.Log(s);
    }

    public static IEnumerator CarregaCenaInicial()
    {
        // Incremented before loading so trigger loaders hold off until the first tile is in place.
        contadorCenasCarregando++;

        // The map name stored in preferences replaces the static default before the scene name is
        // built.
        nomeDoMapa = CyveviaPrefs.GetString("mapa", "Aricanduva");

        string nomeDaCena = CyveviaPrefs.GetString("tileQueTemOEntryPoint", "0x0");

        listaDeCenas.Add(nomeDaCena);

        AsyncOperation aSync = SceneManager.LoadSceneAsync(nomeDoMapa + "_" + nomeDaCena, LoadSceneMode.Additive);

        while (!aSync.isDone)
            yield return null;

        // Relies on the scene's root object being named exactly like the tile, such as "0x0".
        GameObject objCenaCarregada = GameObject.Find(nomeDaCena); //Procura qualquer obj que tenha o nome do tile
        if (objCenaCarregada)
        {
            Debug.Log("Carregou ok " + nomeDaCena);

            yield return new WaitForFixedUpdate();

            // The first tile is pinned to the origin; neighbours are later offset from it by
            // distPraMover.
            objCenaCarregada.transform.position = Vector3.zero;
            Debug.LogError("Moveu a cena "+ nomeDaCena+" para o 000");

            yield return new WaitForFixedUpdate();

            // Set only after the root has been moved.
            jaCarregouCenaInicial = true;

            Async.Run(MEPCONTROL.AtualizaLuzesDaRua);

            DynamicGI.UpdateEnvironment();

            contadorCenasCarregando--;

            // Marks the first tile as placed.
            objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;

            textoStatusTiles = "Carregou: " + nomeDaCena;
        }
        else
        {
            // Logs the missing root and ends the coroutine without setting jaCarregouCenaInicial.
            Debug.LogError("falhou " + nomeDaCena + " - Nao achou o obj dela!");
            yield break;
        }
    }
}
