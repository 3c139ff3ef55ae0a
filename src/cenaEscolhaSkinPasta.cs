/*
 * Runs a skin picker for the bus currently stored in prefs. It builds a per-bus folder under the
 * app's persistent data path and fills a dropdown with the .jpg and .png files found there. It
 * previews the file whose name the label shows. An image picked from the gallery is decoded, saved
 * again as PNG into that same folder, and the list is rebuilt so the new file appears at once.
 * Keyboard input mirrors the buttons: arrows step through the list, Return saves and opens the map
 * scene, and Escape goes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;

public class cenaEscolhaSkinPasta : MonoBehaviour
{
    public static Texture2D load_s01_texture;

    private string nomeDoBus;
    private string pastaDaSkin;

    public Dropdown listaEscolhaSkin;

    public Text textoNomeSkin;

    private string nomeArquivoSkin;
    private string caminhoArquivoSkin;

    public RawImage imgSkin;

    /// <summary>
    /// Set in Awake to persistentDataPath + "/skins/" + bus name + "/", so for bus "pbc" it ends in
    /// "/skins/pbc/". Every skin path is this string plus a bare file name, so the trailing slash
    /// is required.
    /// </summary>
    public string pastaDaSkinNoAparelho;

    public Text txtPastaSkinAparelho;

    private string strBusPraCarregar;

    private GameObject busJogavel;

    public Transform localDoBusaoDemonstracao;

    public OpenGalleryPlugin scriptGaleria;

    void Update()
    {
        // Escape is checked first and returns, so no other key is handled in the same frame.
        // Arrows return early too, so Return is ignored in a frame where an arrow was also
        // released.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus");
            return;
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            SetasVoltarAvancar(-1);
            return;
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            SetasVoltarAvancar(1);
            return;
        }

        if (Input.GetKeyUp(KeyCode.Return))
        {
            SalvaSkinEVaiProMapa();
        }
    }

    public void clicouPegarDaGaleria()
    {
        scriptGaleria.tipoGaleriaPegarImagem = 0;
        scriptGaleria.objComScriptPasta = this;
        scriptGaleria.OnClickOpenGalleryCamera(false);
    }

    public void clicouAtualizaSkinsDaPasta()
    {
        // Options are cleared before the rescan so a refresh does not append the same names again.
        listaEscolhaSkin.ClearOptions();
        AddSkinsDaPastaNaLista();
        listaSkinsTrocouAtualizaVisualizacao();
    }

    public void clicouAjuda()
    {
        Application.OpenURL("http://blog.example/2017/03/bus-repaints.html");
    }


    public void AddSkinsDaPastaNaLista()
    {
        try
        {
            List<string> listFileName = new List<string>();

            DirectoryInfo pasta = new DirectoryInfo(pastaDaSkinNoAparelho);

            // JPG names are added before PNG names, so the dropdown lists every .jpg first and
            // then every .png. A missing or unreadable folder throws into the empty catch and
            // leaves the list empty.
            FileInfo[] arquivosJpg = pasta.GetFiles("*.jpg");
            foreach (FileInfo f in arquivosJpg)
            {
                listFileName.Add(f.Name);
            }
            FileInfo[] arquivosPng = pasta.GetFiles("*.png");
            foreach (FileInfo f in arquivosPng)
            {
                listFileName.Add(f.Name);
            }

            listaEscolhaSkin.AddOptions(listFileName);
        }
        catch
        {
            
        }
    }

    void Awake()
    {
        nomeDoBus = CyveviaPrefs.GetString("bus", "pbc");
        pastaDaSkin = "onibus/" + nomeDoBus + "/skins/";

        pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + nomeDoBus + "/";

        // Each step has its own try, so a missing label or a failed folder creation does not stop
        // the list from being filled below.
        try
        {
            txtPastaSkinAparelho.text = pastaDaSkinNoAparelho;
        }
        catch
        {
            
        }
        

        try
        {
            if (!Directory.Exists(pastaDaSkinNoAparelho))
            {
                Directory.CreateDirectory(pastaDaSkinNoAparelho);
            }
        }
        catch
        {

        }

        clicouAtualizaSkinsDaPasta();
    }


    void OnDestroy()
    {
        load_s01_texture = null;
    }

    void puxaSkinDoArquivo()
    {
        try
        {
            // If the label is empty, caminhoArquivoSkin is the folder itself, so ReadAllBytes
            // throws and the catch clears the preview.
            byte[] pepoca = File.ReadAllBytes(caminhoArquivoSkin);

            load_s01_texture = null;

            load_s01_texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);

            load_s01_texture.LoadImage(pepoca);//...this will auto-resize the texture dimensions.

            imgSkin.texture = load_s01_texture;
            
        }
        catch
        {
            imgSkin.texture = null;
        }
    }

    public void clicouPuxaSkinDaGaleria()
    {
    }

    public void escolheuImagemDaGaleria(string filePath)
    {
        Debug.Log("Escolheu o arquivo " + filePath);

        try
        {
            // The file name is the local time formatted down to the second plus ".png".
            string nomeDaSkinNova = System.DateTime.Now.ToString("yyyyMMdd-HHmmss")+".png";
            string caminhoNovoDaSkin = pastaDaSkinNoAparelho + nomeDaSkinNova;

            byte[] pepoca = File.ReadAllBytes(filePath);
            Texture2D novaSkin = new Texture2D(2, 2);

            // LoadImage returns false when the bytes are not a decodable image, and nothing is
            // written. Re-encoding with EncodeToPNG stores every accepted image as a PNG, which
            // the *.png scan then lists.
            if (!novaSkin.LoadImage(pepoca))
            {
                return;
            }
                        
            File.WriteAllBytes(caminhoNovoDaSkin, novaSkin.EncodeToPNG());

            // The list is rebuilt before the label is set, so the label holds the new file name
            // when the preview call below reads it.
            clicouAtualizaSkinsDaPasta();

            textoNomeSkin.text = nomeDaSkinNova;

            listaSkinsTrocouAtualizaVisualizacao();
            
        }
        catch
        {
            
        }
    }

    public void listaSkinsTrocouAtualizaVisualizacao()
    {
        // The file name comes from the label text, not from the dropdown index, so the label must
        // hold a bare file name inside pastaDaSkinNoAparelho.
        nomeArquivoSkin = textoNomeSkin.text;
        
        caminhoArquivoSkin = pastaDaSkinNoAparelho + nomeArquivoSkin;

        puxaSkinDoArquivo();

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void SetasVoltarAvancar(int indice)
    {
        try
        {
            // Wraps at both ends. With three options, index 2 plus 1 goes to 0, index 0 minus 1
            // goes to 2, and index 1 plus 1 goes to 2. Any exception resets the selection to the
            // first option.
            if (listaEscolhaSkin.value == listaEscolhaSkin.options.Count - 1 && indice > 0)
            {
                listaEscolhaSkin.value = 0;
            }
            else if(listaEscolhaSkin.value == 0 && indice < 0)
            {
                listaEscolhaSkin.value = listaEscolhaSkin.options.Count - 1;
            }
            else
            {
                listaEscolhaSkin.value = listaEscolhaSkin.value + indice;
            }
        }
        catch
        {
            listaEscolhaSkin.value = 0;
        }
    }

    public void SalvaSkinEVaiProMapa()
    {
        nomeArquivoSkin = textoNomeSkin.text;

        // An empty label keeps the previously stored skin, but prefs are still saved and the map
        // scene still loads.
        if (nomeArquivoSkin != "")
        {
            CyveviaPrefs.SetString("skinDaPasta", nomeArquivoSkin);
            CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
        }

        CyveviaPrefs.Save();
        
        SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
    }

    public void clicouCenaSkinEmbutida()
    {
        SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
    }

    IEnumerator CarregaBusAgora()
    {
        strBusPraCarregar = CyveviaPrefs.GetString("bus", "pbc");

        AsyncOperation asyncBus = SceneManager.LoadSceneAsync(strBusPraCarregar, LoadSceneMode.Additive);
        yield return asyncBus;

        // The bus scene is loaded additively under its stored name, and a root object with that
        // same name is expected once loading finishes.
        busJogavel = GameObject.Find(strBusPraCarregar);

        try
        {
            Destroy(GameObject.Find("meshF1"));

            // If Find returned null, the first GetComponent call throws and the catch skips the
            // remaining removals.
            Destroy(busJogavel.GetComponent<VehicleAudioCyvevia>());
            Destroy(busJogavel.GetComponent<Cyvevia.CYVEVIAControlesBus>());
            Destroy(busJogavel.GetComponent<CYVEVIACtrlPortasPeds>());
            Destroy(busJogavel.GetComponent<VehicleController>());
            Destroy(busJogavel.GetComponent<VehicleStandardInputCyvevia>());
            Destroy(busJogavel.GetComponent<Rigidbody>());
        }
        catch
        {
        }


        try
        {
            if (busJogavel) {
                // Parenting the bus and copying position and rotation place it exactly on the demo
                // anchor. rodaBusDemo is added to the anchor, not to the bus.
                busJogavel.transform.SetParent(localDoBusaoDemonstracao);
                busJogavel.transform.position = localDoBusaoDemonstracao.position;
                busJogavel.transform.rotation = localDoBusaoDemonstracao.rotation;

                localDoBusaoDemonstracao.gameObject.AddComponent<rodaBusDemo>();
            }
        }
        catch
        {

        }

        yield return null;
    }
}
