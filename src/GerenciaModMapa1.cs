/*
 * Builds a mod map's starting tile at run time from loose .3ds files. Awake points the 3DS reader
 * at the map's textures folder and then calls CarregaTile. CarregaTile creates an empty root named
 * after the tile at the origin, gives it an Entrypoints child holding a TREINAMENTO point, and
 * parents each successfully imported model under that root. Start then sets
 * GerenciaTiles.jaCarregouCenaInicial, which GerenciaTiles skips setting for mod maps.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GerenciaModMapa1 : MonoBehaviour
{
    public static string nomeDoMapa = "Teste 1";
    public static string tileInicial = "0x0";

    public static string entrypoint = "DEFAULT";

    void CarregaTile(string nomeTile)
    {
        // The root takes the tile name, such as "0x0", which is the name the tile loaders search
        // for.
        GameObject tileMae = new GameObject(nomeTile);
        Transform tileMaeTransform = tileMae.transform;
        tileMaeTransform.position = Vector3.zero;

        GameObject entryPoints = new GameObject("Entrypoints");
        entryPoints.transform.SetParent(tileMaeTransform);
        entryPoints.transform.position = Vector3.zero;

        // The initial entry point sits at the world origin under Entrypoints.
        GameObject pontoDeEntradaInicial = new GameObject("TREINAMENTO");
        pontoDeEntradaInicial.transform.SetParent(entryPoints.transform);
        pontoDeEntradaInicial.transform.position = Vector3.zero;

        // With the defaults, the folder is pastaModsMapas + "Teste 1/tiles/0x0/".
        var pastaDoTile = ProtonPaths.pastaModsMapas + nomeDoMapa + "/tiles/" + nomeTile + "/";
        List<string> listaDos3DS = PegaTodos3DSDaPasta(pastaDoTile);
        foreach (var caminhoItem in listaDos3DS)
        {
            if (File.Exists(caminhoItem))
            {
                GameObject objItemCarregado = null;
                try
                {
                    // An import that throws is logged and the file is skipped; the remaining files
                    // still load.
                    objItemCarregado = _3DSReader.Import3DS(caminhoItem);
                }
                catch
                {
                    Debug.LogError("Falhou ao carregar o 3d do mapa " + caminhoItem);
                }

                // Only a non-null import is kept and parented under the tile root.
                if (objItemCarregado == null)
                    Destroy(objItemCarregado);
                else
                    objItemCarregado.transform.SetParent(tileMaeTransform);
            }
        }
    }

    void Awake()
    {
        // The texture path must be set before CarregaTile imports, because the reader resolves
        // material textures from it.
        _3DSReader.TexturePath = ProtonPaths.pastaModsMapas + nomeDoMapa + "/textures/";

        CarregaTile(tileInicial);
    }

    private void Start() {
        GerenciaTiles.jaCarregouCenaInicial = true;
    }

    public List<string> PegaTodos3DSDaPasta(string caminho)
    {
        List<string> lista3DS = new List<string>();
        DirectoryInfo dir = new DirectoryInfo(caminho);
        // A missing folder yields an empty list instead of an exception; only files directly in
        // the folder are found.
        foreach (var arquivo in dir.Exists ? dir.GetFiles("*.3ds") : new FileInfo[0])
        {
            lista3DS.Add(arquivo.FullName);
        }

        return lista3DS;
    }
}
