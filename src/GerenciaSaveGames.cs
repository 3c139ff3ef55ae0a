/*
 * Saves the current run into an INI file under the persistent data folder and later rebuilds a run
 * from that file, both as coroutines. SaveSaveGame gathers the vehicle choices from CyveviaPrefs,
 * the transform of the object tagged Player, and the name and position of each non-detail tile,
 * then writes them under the strSec section. LoadSaveGame does the reverse. It copies the saved
 * choices back into CyveviaPrefs and hands the saved pose to
 * CarregaBusNoInicio.entryPointPraPosicionar through transformEntryPointDinamico. It then loads
 * each saved tile scene additively, one after another. Both methods must be run as coroutines,
 * because they yield between steps.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using XenStudio.UI;

/// <summary>Gerencia os saveGames, que servem para retomar o jogo depois de fechado, para o BusMod.</summary>
public class GerenciaSaveGames : MonoBehaviour
{
    /// <summary>Nome da seção de Iniciamento (Initialization Section)
    /// </summary>
    public static string strSec = "savegame";

    /// <summary>Variável que guarda posição e rotação do savegame pra ser recuperado após o carregamento do jogo.</summary>
    public static Transform transformEntryPointDinamico;

    /// <summary>Salva o savegame.</summary>
    /// <remarks>
    /// Eh feito um ini com informacoes da cena, posicao do bus, tiles carregados, etc.
    /// </remarks>
    public static IEnumerator SaveSaveGame(string nomeDoSave, bool mostrarConfirmacao = true)
    {
        // Saving needs at least one active CYVEVIATile in the loaded scenes; the same array is
        // used later as the source of the tile entries.
        CYVEVIATile[] objsTiles = FindObjectsOfType(typeof(CYVEVIATile)) as CYVEVIATile[];
        bool ehMapaContinuo = objsTiles.Length != 0;
        if (!ehMapaContinuo)
        {
            if (mostrarConfirmacao)
            {
                EasyMessageBox.Show("Este recurso funciona só no mapa Aricanduva!");
            }

            // Ends before any file is touched, so an existing save with this name stays as it was.
            yield break;
        }

        string arqSavegames = Application.persistentDataPath + "/savegames/";
        // Any exception from checking or creating the folder is ignored, and the method goes on.
        try
        {
            if (!Directory.Exists(arqSavegames))
            {
                Directory.CreateDirectory(arqSavegames);
            }
        }
        catch
        {
        }

        // nomeDoSave is appended as it is, so it must be a bare file name: "save1.ini" becomes
        // persistentDataPath/savegames/save1.ini.
        string arqPraSalvar = arqSavegames + nomeDoSave;
        Debug.Log("Vai salvar o savegame: " + arqPraSalvar);
        INIParser ini = new INIParser();

        // Antes de salvar o novo, deleta o antigo
        try
        {
            if (File.Exists(arqPraSalvar))
            {
                Debug.Log("Deletando o savegame antigo: " + arqPraSalvar);
                // If the delete fails, the error is ignored and saving still goes ahead.
                File.Delete(arqPraSalvar);
            }
        }
        catch
        {
        }

        ini.Open(arqPraSalvar);
        // The coroutine waits one FixedUpdate before reading any transform, so the positions
        // written below come from after that physics step.
        yield return new WaitForFixedUpdate();
        // Stays true unless a write below throws, and only this flag decides whether the success
        // message is shown.
        bool salvouOk = true;
        try
        {
            // Mapa
            ini.WriteValue(strSec, "mapa", CyveviaPrefs.GetString("mapa", "Aricanduva"));

            // Ponto de spawn
            ini.WriteValue(strSec, "entrypoint", CyveviaPrefs.GetString("entrypoint", "DEFAULT"));

            // Se eh skin baixada ou nativa
            bool useModBus = CyveviaPrefs.GetInt("usarModBus", 0) == 1;
            // ehBusMod decides which keys follow: a mod bus stores onibusDaPasta and skinDoMod,
            // otherwise bus is stored plus either skin (built-in) or skinDaPasta, chosen by
            // ehSkinNativa; LoadSaveGame branches on the same two flags.
            ini.WriteValue(strSec, "ehBusMod", useModBus);
            if (useModBus)
            {
                ini.WriteValue(strSec, "onibusDaPasta", CyveviaPrefs.GetString("onibusDaPasta", "pbc"));
                ini.WriteValue(strSec, "skinDoMod", CyveviaPrefs.GetString("skinDoMod", "zzz"));
            }
            else
            {
                bool useSkinEmbutida = CyveviaPrefs.GetInt("usarSkinEmbutida", 1) == 1;
                ini.WriteValue(strSec, "ehSkinNativa", useSkinEmbutida);

                ini.WriteValue(strSec, "bus", CyveviaPrefs.GetString("bus", "pbc"));
                if (useSkinEmbutida)
                {
                    ini.WriteValue(strSec, "skin", CyveviaPrefs.GetString("skin", "branca"));
                }
                else
                {
                    ini.WriteValue(strSec, "skinDaPasta", CyveviaPrefs.GetString("skinDaPasta", "branca"));
                }
            }

            // Posicao & Rotacao
            Transform transPlayer = GameObject.FindWithTag("Player").transform;
            // The player position is saved in world space and the rotation as three Euler angles,
            // which LoadSaveGame turns back into eulerAngles.
            ini.WriteValue(strSec, "posBusX", transPlayer.position.x);
            ini.WriteValue(strSec, "posBusY", transPlayer.position.y);
            ini.WriteValue(strSec, "posBusZ", transPlayer.position.z);
            ini.WriteValue(strSec, "rotBusX", transPlayer.eulerAngles.x);
            ini.WriteValue(strSec, "rotBusY", transPlayer.eulerAngles.y);
            ini.WriteValue(strSec, "rotBusZ", transPlayer.eulerAngles.z);

            // Tiles
            if (ehMapaContinuo)
            {
                Debug.Log("Eh mapa continuo, salvando cenas carregadas...");
                // x counts only the tiles actually written, so the keys run tile1, tile2, ... with
                // no gaps even when detail scenes are skipped; LoadSaveGame stops at the first
                // missing number.
                int x = 0;
                foreach (CYVEVIATile t in objsTiles)
                {
                    if (!t.ehCenaDeDetalhes)
                    {
                        x++;
                        string entrada = "tile" + x.ToString();
                        // The GameObject name is what gets stored; LoadSaveGame loads scene
                        // nomeDoMapa + "_" + name and then looks up this same name, e.g. map
                        // Aricanduva with tile object T05 loads scene Aricanduva_T05.
                        ini.WriteValue(strSec, entrada, t.gameObject.name);
                        ini.WriteValue(strSec, entrada + "_posX", t.transform.position.x);
                        ini.WriteValue(strSec, entrada + "_posY", t.transform.position.y);
                        ini.WriteValue(strSec, entrada + "_posZ", t.transform.position.z);
                    }
                }
            }
            else
            {
                Debug.Log("Nao eh mapa continuo...");

            }
        }
        catch
        {
            // Any failing write lands here, including the case where no object is tagged Player;
            // keys written before the failure stay in the file.
            salvouOk = false;
            Debug.LogError("Deu ruim ao salvar o savegame: " + arqPraSalvar);
            if (mostrarConfirmacao)
            {
                EasyMessageBox.Show("Deu ruim ao salvar o savegame:\n" + arqPraSalvar);
            }
        }

        // Close runs whether the writes succeeded or failed.
        ini.Close();

        if (salvouOk)
        {
            Debug.Log("Salvou OK o savegame: " + arqPraSalvar);
            if (mostrarConfirmacao)
            {
                EasyMessageBox.Show("Savegame criado com sucesso!\n" + arqPraSalvar);
            }
        }
    }

    /// <summary>Carrega o savegame.</summary>
    /// <remarks>
    /// Carrega informacoes da cena, posicao do bus, tiles carregados, etc.
    /// <list type="bullet">
    /// <item>Configura o posicionamento do bus;</item>
    /// <item>Tenta garantir que a skin do bus vai ser carregada;</item>
    /// <item>Carrega as cenas dos Tiles que estavam carregadas.</item>
    /// </list>
    /// </remarks>
    public static IEnumerator LoadSaveGame()
    {
        string arqSavegames = Application.persistentDataPath + "/savegames/";
        try
        {
            if (!Directory.Exists(arqSavegames))
            {
                Directory.CreateDirectory(arqSavegames);
            }
        }
        catch
        {
        }

        // The arqSaveGame preference must hold the chosen file name before this coroutine starts.
        string arqSavegame = arqSavegames + CyveviaPrefs.GetString("arqSaveGame", "zzz");

        Debug.Log("Vai carregar o savegame: " + arqSavegame);

        if (!File.Exists(arqSavegame))
        {
            Debug.LogError("Savegame inexistente: " + arqSavegame);
            EasyMessageBox.Show("Savegame inexistente: " + arqSavegame);
            yield return null;
            yield break;
        }

        INIParser ini = new INIParser();

        ini.Open(arqSavegame);

        // Mapa
        GerenciaTiles.nomeDoMapa = ini.ReadValue(strSec, "mapa", "Aricanduva");
        // The map name goes into GerenciaTiles.nomeDoMapa, which builds the scene names below, and
        // into prefs.
        CyveviaPrefs.SetString("mapa", GerenciaTiles.nomeDoMapa);

        // Pra CYVEVIALoadConfigs.cs
        GerenciaTiles.loadSaveGame = true;
        CyveviaPrefs.SetInt("loadSaveGame", 1);

        // The defaults mean a file without ehBusMod is treated as a native bus, and one without
        // ehSkinNativa as using a built-in skin.
        if (ini.ReadValue(strSec, "ehBusMod", false))
        {
            CyveviaPrefs.SetInt("usarModBus", 1);
            CyveviaPrefs.SetString("onibusDaPasta", ini.ReadValue(strSec, "onibusDaPasta", "pbc"));
            CyveviaPrefs.SetString("skinDoMod", ini.ReadValue(strSec, "skinDoMod", "pbc"));
        }
        else
        {
            CyveviaPrefs.SetInt("usarModBus", 0);
            CyveviaPrefs.SetString("bus", ini.ReadValue(strSec, "bus", "pbc"));
            if (ini.ReadValue(strSec, "ehSkinNativa", true))
            {
                CyveviaPrefs.SetInt("usarSkinEmbutida", 1);
                CyveviaPrefs.SetString("skin", ini.ReadValue(strSec, "skin", "branca"));
            }
            else
            {
                CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
                CyveviaPrefs.SetString("skinDaPasta", ini.ReadValue(strSec, "skinDaPasta", "branca"));
            }
        }

        CyveviaPrefs.SetString("entrypoint", ini.ReadValue(strSec, "entrypoint", "DEFAULT"));

        // Creates a GameObject named posTemp that holds the saved pose; the doubles read from the
        // file are narrowed to float, and Y is raised by 0.5, so a saved posBusY of 12.0 becomes
        // 12.5.
        transformEntryPointDinamico = new GameObject("posTemp")
        {
            transform = {
            position = new Vector3((float)ini.ReadValue(strSec, "posBusX", 0.0), ((float)ini.ReadValue(strSec, "posBusY", 0.0)) + 0.5f, (float)ini.ReadValue(strSec, "posBusZ", 0.0)),
            eulerAngles = new Vector3((float)ini.ReadValue(strSec, "rotBusX", 0.0), (float)ini.ReadValue(strSec, "rotBusY", 0.0), (float)ini.ReadValue(strSec, "rotBusZ", 0.0))
        } }.transform;
        // posTemp is not destroyed here, and both static fields refer to its transform.
        CarregaBusNoInicio.entryPointPraPosicionar = transformEntryPointDinamico;

        // Tiles
        int contador = 0;
        // The loop reads tile1, tile2, ... until a key is missing, which shows up as the "zzz"
        // fallback; a file with no tiles ends on the first pass.
        bool podeTentarCarregarCena = true;
        while (podeTentarCarregarCena)
        {
            // contador is incremented before use, so the first key read is tile1, which matches
            // the numbering in SaveSaveGame.
            string entradaDoIni = "tile" + (contador += 1).ToString();
            string cenaDoMomento = ini.ReadValue(strSec, entradaDoIni, "zzz");
            Debug.Log("Vai tentar carregar " + entradaDoIni + ": - " + cenaDoMomento);
            if (cenaDoMomento.Equals("zzz"))
            {
                Debug.Log("Fim da lista de tiles do savegame, ou eh mapa nao continuo");
                podeTentarCarregarCena = false;
                continue;
            }

            // contadorCenasCarregando goes up before each load and back down after it, whether or
            // not the tile is found; the name is added to listaDeCenas first and removed again if
            // the tile object is missing.
            GerenciaTiles.contadorCenasCarregando++;
            GerenciaTiles.listaDeCenas.Add(cenaDoMomento);
            // Yielding on the AsyncOperation resumes only once this scene has loaded, so tiles
            // load one at a time and in saved order.
            AsyncOperation ao = SceneManager.LoadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + cenaDoMomento, LoadSceneMode.Additive);
            yield return ao;

            // The lookup uses the tile name; if no object with that name is found, the tile counts
            // as failed, and nothing here unloads its scene.
            GameObject objCenaCarregada = GameObject.Find(cenaDoMomento);
            if (objCenaCarregada)
            {
                Debug.Log("Carregou ok " + cenaDoMomento);
                // Each axis falls back to 0 when its key is missing.
                objCenaCarregada.transform.position = new Vector3((float)ini.ReadValue(strSec, entradaDoIni + "_posX", 0.0), (float)ini.ReadValue(strSec, entradaDoIni + "_posY", 0.0), (float)ini.ReadValue(strSec, entradaDoIni + "_posZ", 0.0));
                yield return new WaitForFixedUpdate();
                // jaEncaixouOTile is set only after one FixedUpdate has passed since the tile was
                // moved.
                objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;
                GerenciaTiles.textoStatusTiles = "Carregou: " + cenaDoMomento;
            }
            else
            {
                Debug.LogError("Falhou " + cenaDoMomento + " - Nao achou o obj dela!");
                try
                {
                    GerenciaTiles.listaDeCenas.Remove(cenaDoMomento);
                }
                catch
                {
                }
            }

            GerenciaTiles.contadorCenasCarregando--;
        }

        ini.Close();
        // After the last tile, the initial load is marked done, the street lights are updated
        // through Async.Run, and the environment lighting is recomputed for the added scenes.
        GerenciaTiles.jaCarregouCenaInicial = true;
        Xefier.Threading.Asynchronous.Async.Run(MEPCONTROL.AtualizaLuzesDaRua);
        DynamicGI.UpdateEnvironment();
        Debug.Log("Carregou o savegame: " + arqSavegame);
        yield break;
    }
}
