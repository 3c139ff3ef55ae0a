/*
 * Loads three images per dropdown entry from a folder in app storage, lets the user replace them,
 * and saves them back. Awake builds and creates the folder under persistentDataPath. Start then
 * loads 1.png, 2.png and 3.png from the subfolder named by the dropdown's caption into three
 * RawImages. Each gallery button records the active slot in imgDaVez and passes this component to
 * the gallery plugin. escolheuImagemDaGaleria later loads a picked file into that slot, and
 * SalvaImagensNaPasta writes all three textures back as PNG files.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class cenaModLetreiro : MonoBehaviour {

    public Dropdown listaEscolhaLetreiro;
    public Text textoDropDown, txtPastaMods;
    private string pastaLetreiroNoAparelho, caminhoImgDaVez;
    public RawImage img1, img2, img3;
    public int imgDaVez = 1;
    public OpenGalleryPlugin scriptGaleria;

    // Use this for initialization
    public void Start () {
        AtualizaImagensDaPasta();
    }

    // Update is called once per frame
    void Update () {
        // Escape, which is also the Android back key, returns to the mods menu scene.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVolar();
        }
    }

    /// <summary>
    /// Any read or decode failure leaves the slot with a null texture. GC.Collect and
    /// UnloadUnusedAssets then reclaim textures that are no longer referenced after being replaced.
    /// </summary>
    void CarregaImagemNaLista(string arquivo, RawImage canvasImg)
    {
            Texture2D texture =null ;
            try { 
            byte[] bytes = File.ReadAllBytes(arquivo);
	// Create a texture. Texture size does not matter, since
	// LoadImage will replace with with incoming image size.
    texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
	texture.LoadImage(bytes);
        canvasImg.texture = texture;
         } catch {
        canvasImg.texture =  null;
        }
        
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void escolheuImagemDaGaleria(string arquivo)
    {

            // Slot numbers outside 1 to 3 are ignored, so the picked file is dropped.
            switch (imgDaVez)
            {
                case 1:
                    CarregaImagemNaLista(arquivo, img1);
                    break;
                case 2:
                    CarregaImagemNaLista(arquivo, img2);
                    break;
                case 3:
                    CarregaImagemNaLista(arquivo, img3);
                    break;
                default:
                    break;
            }
    }

    public void AtualizaImagensDaPasta()
    {
        // The path is the folder plus the dropdown caption, so the caption text picks the
        // subfolder and the index does not. For example, caption A gives dest/A/1.png. This relies
        // on Awake having set the folder already.
        caminhoImgDaVez = pastaLetreiroNoAparelho + textoDropDown.text + "/";
        CarregaImagemNaLista(caminhoImgDaVez + "1.png", img1);
        CarregaImagemNaLista(caminhoImgDaVez + "2.png", img2);
        CarregaImagemNaLista(caminhoImgDaVez + "3.png", img3);
    }

    /// <summary>
    /// If the slot holds no Texture2D, the cast yields null and the exception is swallowed, so that
    /// file is not written.
    /// </summary>
    void SalvaImagemAgora(string arquivo, RawImage imgPraSalvar)
    { 
        try {
       Texture2D texDaVez = imgPraSalvar.texture as Texture2D;
        File.WriteAllBytes(arquivo, texDaVez.EncodeToPNG());
        } catch { }
    }

    public void SalvaImagensNaPasta()
    {
        caminhoImgDaVez = pastaLetreiroNoAparelho + textoDropDown.text + "/";
        if (!Directory.Exists(caminhoImgDaVez))
        {
            //caso nao exista a pasta criar a pasta para uso.
            Directory.CreateDirectory(caminhoImgDaVez);
        }
        SalvaImagemAgora(caminhoImgDaVez + "1.png", img1);
        SalvaImagemAgora(caminhoImgDaVez + "2.png", img2);
        SalvaImagemAgora(caminhoImgDaVez + "3.png", img3);
    }

    public void clicouVolar()
    {
        SceneManager.LoadScene("cenaMods");
    }

    public void clicouAjuda()
    {
        Application.OpenURL("http://blog.sample-game.example/2017/03/mods-de-letreiro-destination-panel-mods.html");
    }

    void Awake()
    {
        // The folder and its path label are set in Awake, so they are ready before Start loads any
        // images.
        pastaLetreiroNoAparelho = Application.persistentDataPath + "/dest/";
        if (!Directory.Exists(pastaLetreiroNoAparelho))
        {
            //caso nao exista a pasta criar a pasta para uso.
            Directory.CreateDirectory(pastaLetreiroNoAparelho);
        }
        txtPastaMods.text = pastaLetreiroNoAparelho;
    }

    public void AvancaLista(int i)
    {
        try
        {
            // Steps the selection by i, for example -1 or +1. The Dropdown clamps the result to
            // the first or last option.
            listaEscolhaLetreiro.value = listaEscolhaLetreiro.value + i;
        } catch { }
    }

    public void clicouBuscarImagem1()
    {
        // The slot number is stored before the gallery opens, because escolheuImagemDaGaleria
        // reads imgDaVez afterwards to route the picked file. The three buttons differ only in
        // this number.
        imgDaVez = 1;
        scriptGaleria.tipoGaleriaPegarImagem = 1;
        scriptGaleria.objComScritModLetreiro = this;
        scriptGaleria.OnClickOpenGalleryCamera(false);
    }

    public void clicouBuscarImagem2()
    {
        imgDaVez = 2;
        scriptGaleria.tipoGaleriaPegarImagem = 1;
        scriptGaleria.objComScritModLetreiro = this;
        scriptGaleria.OnClickOpenGalleryCamera(false);
    }

    public void clicouBuscarImagem3()
    {
        imgDaVez = 3;
        scriptGaleria.tipoGaleriaPegarImagem = 1;
        scriptGaleria.objComScritModLetreiro = this;
        scriptGaleria.OnClickOpenGalleryCamera(false);
    }
}
