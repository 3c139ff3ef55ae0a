/*
 * Gives the game-options scene its English captions in Awake, reading the saved "idioma" setting
 * with "en-US" as the fallback. Equals compares exactly, so any other value, including a
 * differently cased "en-us", leaves the Inspector text in place.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpJogo : MonoBehaviour {

    public Text btVoltar;
    public Text maxCarros;
    public Text maxPedestres;
    public Text maxOnibus;
    public Text porcentagemPassageiros;
    public Text retrovisorEsq;
    public Text retrovisorDir;
    public Text retrovisorMeio;
    public Text porcentagemCarrosEst;
    public Text onibusEstacionados;
    public Text girarCamVolante;
    public Text otimizarEspelhos;
    public Text travaDasPortas;
    public Text cabecaMove;
    public Text trensNoCenario;
    public Text espelhos;
    public Text espelhosDistMaior;
    public Text usarPontosDireita;
    public Text pessoasCenario;


    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // The order of assignments here differs from the field order, and it is this order
            // that counts. An unassigned field throws, the empty catch hides the exception, and
            // only the captions before it get translated.
            try {

                btVoltar.text = "Back";
                maxCarros.text = "Max cars";
                maxPedestres.text = "Max pedestrians";
                maxOnibus.text = "Max buses";
                porcentagemPassageiros.text = "% of passengers";
                retrovisorEsq.text = "Left";
                retrovisorDir.text = "Right";
                retrovisorMeio.text = "Middle";
                porcentagemCarrosEst.text = "% of parked cars";
                onibusEstacionados.text = "Parked buses";
                trensNoCenario.text = "Trains (AI)";
                girarCamVolante.text = "Turn camera with steering";
                otimizarEspelhos.text = "Optimize mirrors";
                cabecaMove.text = "Head moves";
                travaDasPortas.text = "Door lock";
                espelhos.text = "Mirrors";
                espelhosDistMaior.text = "High dist.";
                usarPontosDireita.text = "Right-side bus stops at corridors";
                pessoasCenario.text = "Extra people";

            } catch (Exception) {

            }

        }
    }
}
