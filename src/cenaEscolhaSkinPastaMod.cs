/*
 * Lists skins for a mod bus. Awake reads the selected mod's INI file to find its skins folder, and
 * the .txt files in that folder fill the dropdown. The name shown in the label is saved under
 * "skinDoMod" before the map scene loads, and Escape returns to the mod bus choice scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;

public class cenaEscolhaSkinPastaMod : MonoBehaviour
{
    public static Texture2D load_s01_texture;

    private string busFile;

    public Dropdown listaEscolhaSkin;

    public Text textoNomeSkin;
    
    public RawImage imgSkin;

    private string pastaDaSkinNoAparelho, nomeDaSkinEscolhida, caminhoCompletoDaSkin;

    public Text txtPasta;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            SceneManager.LoadScene("LOAD1_cenaEscolhaOnibusMod");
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



    public void clicouAtualizaSkinsDaPasta()
    {
        listaEscolhaSkin.ClearOptions();
        AddSkinsDaPastaNaLista();
        listaSkinsTrocouAtualizaVisualizacao();
    }


    public void AddSkinsDaPastaNaLista()
    {
        try
        {
            List<string> listFileName = new List<string>();

            DirectoryInfo pasta = new DirectoryInfo(pastaDaSkinNoAparelho);

            // Only .txt files are listed. A missing folder throws into the empty catch and leaves
            // the dropdown empty.
            FileInfo[] arquivosTxt = pasta.GetFiles("*.txt");
            foreach (FileInfo f in arquivosTxt)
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
        busFile = ProtonPaths.pastaMods + "/buses/" + CyveviaPrefs.GetString("onibusDaPasta", "zzz");

        // If the stored bus file is missing, the error is logged and scene 0 loads. The return
        // keeps the INI reads below from running.
        if (!File.Exists(busFile))
        {
            Debug.LogError("Mod inexistente! " + busFile);
            SceneManager.LoadScene(0);
            return;
        }

        INIParser ini = new INIParser();

        ini.Open(busFile);

        // With baseDir "X" and no skins entry under [folders], the skins folder becomes pastaMods
        // + "/buses/X/skins/".
        string baseBusDir = ProtonPaths.pastaMods + "/buses/" + ini.ReadValue("config", "baseDir", "zzz") + "/";

        pastaDaSkinNoAparelho = baseBusDir + ini.ReadValue("folders", "skins", "skins") + "/";

        try
        {
            txtPasta.text = pastaDaSkinNoAparelho;
        }
        catch
        { }        

        ini.Close();

        clicouAtualizaSkinsDaPasta();
    }


    void OnDestroy()
    {
        load_s01_texture = null;
    }

    void puxaSkinDoArquivo()
    {
    }
    
    public void listaSkinsTrocouAtualizaVisualizacao()
    {
        nomeDaSkinEscolhida = textoNomeSkin.text;
        
        // The path is built from the label text, so the label must hold a bare file name inside
        // the skins folder.
        caminhoCompletoDaSkin = pastaDaSkinNoAparelho + nomeDaSkinEscolhida;

        puxaSkinDoArquivo();

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void SetasVoltarAvancar(int indice)
    {
        try
        {
            // Wraps at both ends. With four options, index 3 plus 1 becomes 0 and index 0 minus 1
            // becomes 3. Any exception resets the selection to the first option.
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
        nomeDaSkinEscolhida = textoNomeSkin.text;

        // An empty label leaves the previously stored mod skin in place. Prefs are saved and the
        // map scene loads either way.
        if (nomeDaSkinEscolhida != "")
        {
            CyveviaPrefs.SetString("skinDoMod", nomeDaSkinEscolhida);
        }

        CyveviaPrefs.Save();
        
        SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
    }
}
