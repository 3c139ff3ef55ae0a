/*
 * Localizes the extras settings screen, both its plain labels and the option lists of several
 * dropdowns, using the stored "idioma" preference with "en-US" as default. English rewrites all
 * labels and rebuilds every dropdown. Any other language rebuilds only the effects and traffic
 * dropdowns in Portuguese and leaves everything else with its scene text.
 */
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
            // An unassigned field throws, and the empty catch skips every label and dropdown after
            // it.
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

                // An entry's position in the list becomes its dropdown index, so reordering
                // entries changes which index each choice maps to.
                List<string> opPassageiros = new List<string>();

                opPassageiros.Add("Old");
                opPassageiros.Add("PC (+ cyclists)");
                opPassageiros.Add("Low poly");

                // Calling ClearOptions before AddOptions replaces the scene's options instead of
                // adding to them.
                dropPassageiros.ClearOptions();
                dropPassageiros.AddOptions(opPassageiros);
                List<string> opTrafego = new List<string>();

                opTrafego.Add("Simple");
                opTrafego.Add("Mid");

                // One list feeds both the car and the bus dropdowns, so in this branch they offer
                // the same two choices.
                dropCarros.ClearOptions();
                dropCarros.AddOptions(opTrafego);
                dropOnibus.ClearOptions();
                dropOnibus.AddOptions(opTrafego);
                List<string> opAmbiente = new List<string>();

                opAmbiente.Add("Simple sky with a picture");
                opAmbiente.Add("Day-night cycle for Gaming PCs");
                opAmbiente.Add("Day-night cycle for simpler PCs");

                dropTipoAmbiente.ClearOptions();
                dropTipoAmbiente.AddOptions(opAmbiente);
                List<string> opLuzNoturna = new List<string>();

                opLuzNoturna.Add("Normal");
                opLuzNoturna.Add("Dark");
                opLuzNoturna.Add("Dynamic");

                dropLuzNoturnaSimples.ClearOptions();
                dropLuzNoturnaSimples.AddOptions(opLuzNoturna);

                modoLuzNoturnaSimples.text = "Night lights mode";
                List<string> opEfeitos = new List<string>();

                opEfeitos.Add("None");
                opEfeitos.Add("Sleek (mobile)");

                dropEfeitos.ClearOptions();
                dropEfeitos.AddOptions(opEfeitos);
            }
            catch
            {
            }
        }
        else
        {
            // Outside English only these two dropdowns are rebuilt. They keep the English order so
            // the indices match: 0 is None/Nenhum and 1 is Sleek; 0 is Simple/Simples and 1 is
            // Mid/Médio.
            List<string> opEfeitos = new List<string>();

            opEfeitos.Add("Nenhum");
            opEfeitos.Add("Sleek (mobile)");

            dropEfeitos.ClearOptions();
            dropEfeitos.AddOptions(opEfeitos);

            List<string> opTrafego = new List<string>();

            opTrafego.Add("Simples");
            opTrafego.Add("Médio");

            dropCarros.ClearOptions();
            dropCarros.AddOptions(opTrafego);
            dropOnibus.ClearOptions();
            dropOnibus.AddOptions(opTrafego);
        }
    }
}
