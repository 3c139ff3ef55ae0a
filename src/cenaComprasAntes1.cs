/*
 * Rotates a series of images and texts every five seconds. It shows the same image in two
 * RawImages and picks English or Portuguese text by the language pref. Once the count passes
 * idMensagemMax it calls the support action; buttons lead back to scene 0 or to that same action.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;

public class cenaComprasAntes1 : MonoBehaviour
{
    public int idMensagemMax = 10;

    public Text textoAviso;
    
    public Text textoColaborar;
    
    public Text textoVoltarHome;
    
    public RawImage img;
    public RawImage img2;

    public Texture2D[] imagens;

    public string[] txtENG;
    public string[] txtPTB;

    private bool ehEng = true;

    private int idMensagemAtual = -1;

    private void AtualizaImagem()
    {
        // The index starts at -1, so the first call, at time 0, shows entry 0. With idMensagemMax
        // 10 the 11th call makes the index 10 and triggers clicouColaborar. If the arrays hold
        // only 10 entries, the lookups below then throw, the catch resets the index, and the next
        // call starts over at 0.
        this.idMensagemAtual++;

        if (this.idMensagemAtual > this.idMensagemMax -1)
        {
            this.clicouColaborar();
        }
        
        try
        {
            this.img.texture = this.imagens[this.idMensagemAtual];
            this.img2.texture = this.imagens[this.idMensagemAtual];
            if(this.ehEng == true)
            {
                this.textoAviso.text = this.txtENG[this.idMensagemAtual];
            }
            else
            {
               this.textoAviso.text = this.txtPTB[this.idMensagemAtual];
            }
            
        }
        catch
        {
            // Any index past the end of an array lands here too, which restarts the cycle at entry
            // 0 on the next call.
            this.idMensagemAtual = -1;
        }
    }

    private void Start()
    {
    
        // Keeps the screen on while messages rotate.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        this.InvokeRepeating("AtualizaImagem", 0, 5);
    }
    
    
    
    private void Awake()
    {
		// Awake runs before Start, so ehEng is set before InvokeRepeating first calls
		// AtualizaImagem. Any value other than exactly "en-US" uses the Portuguese texts.
		string lang = CyveviaPrefs.GetString("idioma", "en-US"); //pt-BR
		this.ehEng = lang == "en-US";
		this.AplicaTraducao(lang);
    }

    private void AplicaTraducao(string lang)
    {
		try
		{
			// Only English replaces the button texts; other languages keep the texts set in the
			// scene.
			if (lang.Equals("en-US"))
			{
				try
				{
					this.textoColaborar.text = "I agree, love this and wanna support it!";
					this.textoVoltarHome.text = "Maybe later...";
				}
				catch
				{
					//if null, ignore
				}
			}
		}
		catch
		{
			//ignora erros na atualizacao da UI
		}
    }
    
    
    public void clicouVoltar()
    {
        SceneManager.LoadScene(0);
    }
    
    public void clicouColaborar()
    {
        ProtonConstantes.clicouBotaoColaborar(true);
    }
    
    private void MostraMsgProSite()
    {
        string msg = "";
        
        if (this.ehEng == true)
        {
            msg = "Please go to www.supportsite.example to support us!";
        }
        else
        {
            msg = "Por favor, acesse www.supportsite.example para ver as formas de apoio!";
        }
        
        // The OK callback returns to scene 0.
        EasyMessageBox.Show(msg, null, null, null, false, null, "OK", () =>
        {
            SceneManager.LoadScene(0);
            return;
        },null, null,null, null, null, null, null, null, false, null, null, null);
    }
}
