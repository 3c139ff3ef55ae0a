using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;

public class TraduzCenaExtras : MonoBehaviour
{
    public Text btVoltar;
    public Text textoPassageiros;
    public Dropdown dropPassageiros;
    public Dropdown dropTipoAmbiente;
    public Dropdown dropEfeitos;
    public Text tipoEfeitos;
    public Text usarIluminacaoDoCeu;
    public Text usarIluminacaoDoCeuAviso;
    public Text tipoAmbiente;
    public Text usarDetalhesExtras;
    public Text usarDetalhesExtrasAviso;
    public Text aceleradorProgressivo;
    public Text freioProgressivo;
    public Text suavizarAceleracao;
    public Text ativarColisao;
    public Text modelosCarros;
    public Dropdown dropCarros;
    public Dropdown dropOnibus;
    public Dropdown dropLuzNoturnaSimples;
    public Text modoLuzNoturnaSimples;
    public Text onibusTrafego;
    public Text tgPreload;

    // Use this for initialization
    void Awake()
    {
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    void AplicaTraducao(string lang)
    { //https://lingohub.com/632/language-codes
        if (lang.Equals("en-US"))
        {
            try
            {
                btVoltar.text = "Back";
                textoPassageiros.text = "People models";
                modelosCarros.text = "Traffic cars";
                onibusTrafego.text = "Traffic buses";
                tipoEfeitos.text = "Effects";
                usarIluminacaoDoCeu.text = "Use ambient color based on sky";
                usarIluminacaoDoCeuAviso.text = "This option may render black textures on the roads and scenery on many devices. If it doesn't work, leave it unchecked!";
                tipoAmbiente.text = "Ambient type and day-night cycle (PC)";
                usarDetalhesExtras.text = "Load extra details in some maps";
                usarDetalhesExtrasAviso.text = "Scenery will be more complete, but this needs more memory. It is recommended for high end devices, with lots of RAM. Older devices may make the game crash.";
                aceleradorProgressivo.text = "Progressive accelerator (A)";
                freioProgressivo.text = "Progressive brake (A)";
                suavizarAceleracao.text = "Smooth throttle (A)";
                tgPreload.text = "Preload objects";
                ativarColisao.text = "Enable collisions with cars";

                List<string> dd1 = new List<string>();

                dd1.Add("Old");
                dd1.Add("PC (+ cyclists)");
                dd1.Add("Low poly");

                dropPassageiros.ClearOptions();
                dropPassageiros.AddOptions(dd1);
                List<string> dd1e = new List<string>();

                dd1e.Add("Simple");
                dd1e.Add("Mid");

                dropCarros.ClearOptions();
                dropCarros.AddOptions(dd1e);
                dropOnibus.ClearOptions();
                dropOnibus.AddOptions(dd1e);
                List<string> dd2 = new List<string>();

                dd2.Add("Simple sky with a picture");
                dd2.Add("Day-night cycle for Gaming PCs");
                dd2.Add("Day-night cycle for simpler PCs");

                dropTipoAmbiente.ClearOptions();
                dropTipoAmbiente.AddOptions(dd2);
                List<string> dd4 = new List<string>();

                dd4.Add("Normal");
                dd4.Add("Dark");
                dd4.Add("Dynamic");

                dropLuzNoturnaSimples.ClearOptions();
                dropLuzNoturnaSimples.AddOptions(dd4);

                modoLuzNoturnaSimples.text = "Night lights mode";
                List<string> dd3 = new List<string>();

                dd3.Add("None");
                dd3.Add("Sleek (mobile)");

                dropEfeitos.ClearOptions();
                dropEfeitos.AddOptions(dd3);
            }
            catch
            {
            }
        }
        else
        {
            List<string> dd3 = new List<string>();

            dd3.Add("Nenhum");
            dd3.Add("Sleek (mobile)");

            dropEfeitos.ClearOptions();
            dropEfeitos.AddOptions(dd3);

            List<string> dd1e = new List<string>();

            dd1e.Add("Simples");
            dd1e.Add("Médio");

            dropCarros.ClearOptions();
            dropCarros.AddOptions(dd1e);
            dropOnibus.ClearOptions();
            dropOnibus.AddOptions(dd1e);
        }
    }
}
