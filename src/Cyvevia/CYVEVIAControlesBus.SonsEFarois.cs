/*
 * Builds and drives the bus's sound and lighting feedback. For each assigned AudioClip field,
 * CriaOsAudioSources creates a child GameObject under this bus with its own AudioSource and stores
 * it in a matching AS-prefixed field. Some groups of sounds are created only when their
 * CyveviaPrefs switch is on. TocaSom and TocaBuzina later play through those stored sources, so
 * they depend on CriaOsAudioSources having filled them first. The LigaDesliga methods read shared
 * flags such as farolBaixoAceso, farolAltoAceso, onibusLigado and the arrow flags, and push them
 * into light GameObjects and materials through ProcessaMaterialIluminado, for both the main set of
 * objects and their F1 counterparts.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using System.Linq;
using System.Xml.Serialization;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using System.Diagnostics.SymbolStore;
using UnityEngine.UI;



namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {

        /// <summary>
        /// Creates one AudioSource per assigned clip, each on a new child GameObject parented to
        /// this transform so it moves with the bus. Every block has its own empty catch, so a
        /// failure in one sound only leaves that AS field unset and the remaining sounds are still
        /// created. A null clip skips its block entirely and leaves its AS field as it was. Nothing
        /// here checks for or removes child objects from an earlier call, so calling it again adds
        /// another set.
        /// </summary>
        private void CriaOsAudioSources()
        {
            // Horn source: the only one in the cabin group set to loop, so once started it keeps
            // sounding until TocaBuzina calls StopAudio on it.
            try
            {
                //https://answers.unity.com/questions/855298/play-sound-from-within-the-car-using-audiosourcesp.html
                // Atribuindo som da buzina
                if (somBuzina != null)
                {
                    // A new GameObject starts at the scene root. Setting its parent and then
                    // zeroing localPosition places the source exactly at the bus's own origin.
                    GameObject objsomBuzina = new GameObject();
                    objsomBuzina.transform.parent = this.transform;
                    objsomBuzina.transform.localPosition = new Vector3(0f, 0f, 0f);
                    // AddComponent attaches the AudioSource, and GetComponent fetches that
                    // component back for storage in the field; the object holds no other
                    // AudioSource.
                    objsomBuzina.AddComponent<AudioSource>();
                    ASsomBuzina = objsomBuzina.GetComponent<AudioSource>();

                    // With playOnAwake false the clip stays silent when the object activates, and
                    // it plays only when code asks for it.
                    ASsomBuzina.playOnAwake = false;
                    ASsomBuzina.loop = true;
                    ASsomBuzina.clip = somBuzina;
                    // Sets the distance beyond which Unity's rolloff stops changing the volume.
                    // Cabin controls and engine sounds use 10 here, while door, turnstile, bell
                    // and brake sounds further down use 5.
                    ASsomBuzina.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Gear button source: same setup as the horn but without loop, so each play runs the
            // clip once.
            try
            {
                // Atribuindo som do botão de ligar partida do carro
                if (somLigaBotaoDeMarcha != null)
                {
                    GameObject objsomLigaBotaoDeMarcha = new GameObject();
                    objsomLigaBotaoDeMarcha.transform.parent = this.transform;
                    objsomLigaBotaoDeMarcha.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomLigaBotaoDeMarcha.AddComponent<AudioSource>();
                    ASsomLigaBotaoDeMarcha = objsomLigaBotaoDeMarcha.GetComponent<AudioSource>();

                    ASsomLigaBotaoDeMarcha.playOnAwake = false;
                    ASsomLigaBotaoDeMarcha.clip = somLigaBotaoDeMarcha;
                    ASsomLigaBotaoDeMarcha.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Headlight and arrow button click source. It is built from the same clip as the block
            // further down that assigns ASsomBotoesFaroisESetas again.
            try
            {
                // Atribuindo som do botão do farol
                if (somBotoesFaroisESetas != null)
                {
                    GameObject objsomBotoesFaroisESetas = new GameObject();
                    objsomBotoesFaroisESetas.transform.parent = this.transform;
                    objsomBotoesFaroisESetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomBotoesFaroisESetas.AddComponent<AudioSource>();
                    ASsomBotoesFaroisESetas = objsomBotoesFaroisESetas.GetComponent<AudioSource>();

                    ASsomBotoesFaroisESetas.playOnAwake = false;
                    ASsomBotoesFaroisESetas.clip = somBotoesFaroisESetas;
                    ASsomBotoesFaroisESetas.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Reverse-gear source, using the common short-range setup.
            try
            {
                // Atribuindo som de ré
                if (somDeRe != null)
                {
                    GameObject objsomDeRe = new GameObject();
                    objsomDeRe.transform.parent = this.transform;
                    objsomDeRe.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomDeRe.AddComponent<AudioSource>();
                    ASsomDeRe = objsomDeRe.GetComponent<AudioSource>();

                    ASsomDeRe.playOnAwake = false;
                    ASsomDeRe.clip = somDeRe;
                    ASsomDeRe.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Electrical-start source. It is the only one in this group whose volume is lowered,
            // to 0.1, while the others keep the AudioSource default of 1.
            try
            {
                // Atribuindo som da ligação de eletrica
                if (somLigandoEletrica != null)
                {
                    GameObject objsomLigandoEletrica = new GameObject();
                    objsomLigandoEletrica.transform.parent = this.transform;
                    objsomLigandoEletrica.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomLigandoEletrica.AddComponent<AudioSource>();
                    ASsomLigandoEletrica = objsomLigandoEletrica.GetComponent<AudioSource>();

                    ASsomLigandoEletrica.playOnAwake = false;
                    ASsomLigandoEletrica.volume = 0.1f;
                    ASsomLigandoEletrica.clip = somLigandoEletrica;
                    ASsomLigandoEletrica.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Electrical-shutdown and engine-start sources share this single try block.
            try
            {
                // Atribuindo som da desligamento de eletrica
                if (somDesligandoEletrica != null)
                {
                    GameObject objsomDesligandoEletrica = new GameObject();
                    objsomDesligandoEletrica.transform.parent = this.transform;
                    objsomDesligandoEletrica.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomDesligandoEletrica.AddComponent<AudioSource>();
                    ASsomDesligandoEletrica = objsomDesligandoEletrica.GetComponent<AudioSource>();

                    ASsomDesligandoEletrica.playOnAwake = false;
                    ASsomDesligandoEletrica.clip = somDesligandoEletrica;
                    ASsomDesligandoEletrica.maxDistance = 10f;
                }
                // Because it sits in the same try as the electrical-shutdown source, an exception
                // while building that source also skips this engine-start source.
                if (somLigandoMotor != null)
                {
                    GameObject objsomLigandoMotor = new GameObject();
                    objsomLigandoMotor.transform.parent = this.transform;
                    objsomLigandoMotor.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomLigandoMotor.AddComponent<AudioSource>();
                    ASsomLigandoMotor = objsomLigandoMotor.GetComponent<AudioSource>();

                    ASsomLigandoMotor.playOnAwake = false;
                    ASsomLigandoMotor.clip = somLigandoMotor;
                    ASsomLigandoMotor.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Engine shutdown source, using the common setup with a range of 10.
            try
            {
                // Atribuindo som do desligar motor
                if (somDesligandoMotor != null)
                {
                    GameObject objsomDesligandoMotor = new GameObject();
                    objsomDesligandoMotor.transform.parent = this.transform;
                    objsomDesligandoMotor.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomDesligandoMotor.AddComponent<AudioSource>();
                    ASsomDesligandoMotor = objsomDesligandoMotor.GetComponent<AudioSource>();

                    ASsomDesligandoMotor.playOnAwake = false;
                    ASsomDesligandoMotor.clip = somDesligandoMotor;
                    ASsomDesligandoMotor.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Engine idle source. Unlike the horn, loop stays at its default of false here.
            try
            {
                // Atribuindo som do motor em idle
                if (somMotorIdle != null)
                {
                    GameObject objsomMotorIdle = new GameObject();
                    objsomMotorIdle.transform.parent = this.transform;
                    objsomMotorIdle.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomMotorIdle.AddComponent<AudioSource>();
                    ASsomMotorIdle = objsomMotorIdle.GetComponent<AudioSource>();

                    ASsomMotorIdle.playOnAwake = false;
                    ASsomMotorIdle.clip = somMotorIdle;
                    ASsomMotorIdle.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Generic switch-on and switch-off button sounds follow, each in its own try so that
            // one missing clip does not block the other.
            try
            {
                // Atribuindo som do botão de ligar genérico
                if (somLigaBotaoGenerico != null)
                {
                    GameObject objsomLigaBotaoGenerico = new GameObject();
                    objsomLigaBotaoGenerico.transform.parent = this.transform;
                    objsomLigaBotaoGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomLigaBotaoGenerico.AddComponent<AudioSource>();
                    ASsomLigaBotaoGenerico = objsomLigaBotaoGenerico.GetComponent<AudioSource>();

                    ASsomLigaBotaoGenerico.playOnAwake = false;
                    ASsomLigaBotaoGenerico.clip = somLigaBotaoGenerico;
                    ASsomLigaBotaoGenerico.maxDistance = 10f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som do botão de desligar genérico
                if (somDesligaBotaoGenerico != null)
                {
                    GameObject objsomDesligaBotaoGenerico = new GameObject();
                    objsomDesligaBotaoGenerico.transform.parent = this.transform;
                    objsomDesligaBotaoGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomDesligaBotaoGenerico.AddComponent<AudioSource>();
                    ASsomDesligaBotaoGenerico = objsomDesligaBotaoGenerico.GetComponent<AudioSource>();

                    ASsomDesligaBotaoGenerico.playOnAwake = false;
                    ASsomDesligaBotaoGenerico.clip = somDesligaBotaoGenerico;
                    ASsomDesligaBotaoGenerico.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Handbrake engage and release are two separate sources, so both can be triggered
            // independently.
            try
            {
                // Atribuindo som do freio de mao LIGANDO
                if (somFreioDeMaoLigando != null)
                {
                    GameObject objsomFreioDeMaoLigando = new GameObject();
                    objsomFreioDeMaoLigando.transform.parent = this.transform;
                    objsomFreioDeMaoLigando.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomFreioDeMaoLigando.AddComponent<AudioSource>();
                    ASsomFreioDeMaoLigando = objsomFreioDeMaoLigando.GetComponent<AudioSource>();

                    ASsomFreioDeMaoLigando.playOnAwake = false;
                    ASsomFreioDeMaoLigando.clip = somFreioDeMaoLigando;
                    ASsomFreioDeMaoLigando.maxDistance = 10f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som do freio de mao DESLIGANDO
                if (somFreioDeMaoDesLigando != null)
                {
                    GameObject objsomFreioDeMaoDesLigando = new GameObject();
                    objsomFreioDeMaoDesLigando.transform.parent = this.transform;
                    objsomFreioDeMaoDesLigando.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomFreioDeMaoDesLigando.AddComponent<AudioSource>();
                    ASsomFreioDeMaoDesLigando = objsomFreioDeMaoDesLigando.GetComponent<AudioSource>();

                    ASsomFreioDeMaoDesLigando.playOnAwake = false;
                    ASsomFreioDeMaoDesLigando.clip = somFreioDeMaoDesLigando;
                    ASsomFreioDeMaoDesLigando.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Generic beep source, using the same plain setup as the other cabin controls.
            try
            {
                // Atribuindo som do beep Generico
                if (somBeepGenerico != null)
                {
                    GameObject objsomBeepGenerico = new GameObject();
                    objsomBeepGenerico.transform.parent = this.transform;
                    objsomBeepGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomBeepGenerico.AddComponent<AudioSource>();
                    ASsomBeepGenerico = objsomBeepGenerico.GetComponent<AudioSource>();

                    ASsomBeepGenerico.playOnAwake = false;
                    ASsomBeepGenerico.clip = somBeepGenerico;
                    ASsomBeepGenerico.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // Turnstile and validator sounds are built only when the somValidadorCatraca
            // preference reads 1. A missing key returns the default 1, so they are on unless the
            // stored value is something else.
            if (CyveviaPrefs.GetInt("somValidadorCatraca", 1) == 1)
            {
                try
                {
                    // Atribuindo som Catraca
                    if (somCatraca[0] != null)
                    {
                        GameObject objsomCatraca = new GameObject();
                        objsomCatraca.transform.parent = this.transform;
                        // posCatraca is tested with Unity's object truth check, so an unassigned
                        // or destroyed transform falls back to the bus origin. Otherwise its own
                        // localPosition is reused as a local position under this bus, which
                        // matches its placement only when posCatraca sits directly under this
                        // transform.
                        if (posCatraca)
                        {
                            objsomCatraca.transform.localPosition = new Vector3(posCatraca.localPosition.x, posCatraca.localPosition.y, posCatraca.localPosition.z);
                        }
                        else
                        {
                            objsomCatraca.transform.localPosition = new Vector3(0f, 0f, 0f);
                        }
                        objsomCatraca.AddComponent<AudioSource>();
                        ASsomCatraca = objsomCatraca.GetComponent<AudioSource>();

                        ASsomCatraca.playOnAwake = false;
                        ASsomCatraca.clip = somCatraca[0];
                        // Turnstile range is 0.3 to 5 at volume 0.7. With spatialBlend 0.5 the
                        // sound is half 2D and half 3D, so its position near posCatraca only
                        // partly shapes how it is heard. TocaSom also varies its pitch on every
                        // play.
                        ASsomCatraca.maxDistance = 5f;
                        ASsomCatraca.minDistance = 0.3f;
                        ASsomCatraca.volume = 0.7f;
                        ASsomCatraca.spatialBlend = 0.5f;
                    }
                }
                catch
                {
                }
                try
                {
                    // Atribuindo som do Validador
                    if (somValidador != null)
                    {
                        // The validator is placed with the same posCatraca rule as the turnstile,
                        // so both sounds come from the same spot.
                        GameObject objsomValidador = new GameObject();
                        objsomValidador.transform.parent = this.transform;
                        if (posCatraca)
                        {
                            objsomValidador.transform.localPosition = new Vector3(posCatraca.localPosition.x, posCatraca.localPosition.y, posCatraca.localPosition.z);
                        }
                        else
                        {
                            objsomValidador.transform.localPosition = new Vector3(0f, 0f, 0f);
                        }
                        objsomValidador.AddComponent<AudioSource>();
                        ASsomValidador = objsomValidador.GetComponent<AudioSource>();

                        ASsomValidador.playOnAwake = false;
                        ASsomValidador.clip = somValidador;
                        ASsomValidador.maxDistance = 5f;
                        ASsomValidador.minDistance = 0.3f;
                        // The validator plays at full volume, louder than the turnstile's 0.7,
                        // with the same range and blend.
                        ASsomValidador.volume = 1f;
                        ASsomValidador.spatialBlend = 0.5f;
                    }
                }
                catch
                {
                }
            }
            else
            {
                // With the option off, both clip references are dropped. No sources are created
                // for them, and Resources.UnloadUnusedAssets at the end can release those clips if
                // nothing else holds them.
                somCatraca = null;
                somValidador = null;
            }
            // Turn-signal ticking source, using the common range of 10.
            try
            {
                // Atribuindo som das setas de farol
                if (somDasSetas != null)
                {
                    GameObject objsomDasSetas = new GameObject();
                    objsomDasSetas.transform.parent = this.transform;
                    objsomDasSetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomDasSetas.AddComponent<AudioSource>();
                    ASsomDasSetas = objsomDasSetas.GetComponent<AudioSource>();

                    ASsomDasSetas.playOnAwake = false;
                    ASsomDasSetas.clip = somDasSetas;
                    ASsomDasSetas.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // The six door sources that follow share one setup: they sit at the bus origin with a
            // range of 0.3 to 5 and volume 0.5, and do not loop.
            try
            {
                // Atribuindo som de Porta Abre 1
                if (somPorta1Abre != null)
                {
                    GameObject objsomPorta1Abre = new GameObject();
                    objsomPorta1Abre.transform.parent = this.transform;
                    objsomPorta1Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta1Abre.AddComponent<AudioSource>();
                    ASsomPorta1Abre = objsomPorta1Abre.GetComponent<AudioSource>();

                    ASsomPorta1Abre.playOnAwake = false;
                    ASsomPorta1Abre.clip = somPorta1Abre;
                    ASsomPorta1Abre.maxDistance = 5f;
                    ASsomPorta1Abre.minDistance = 0.3f;
                    ASsomPorta1Abre.volume = 0.5f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Porta Fecha 1
                if (somPorta1Fecha != null)
                {
                    GameObject objsomPorta1Fecha = new GameObject();
                    objsomPorta1Fecha.transform.parent = this.transform;
                    objsomPorta1Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta1Fecha.AddComponent<AudioSource>();
                    ASsomPorta1Fecha = objsomPorta1Fecha.GetComponent<AudioSource>();

                    ASsomPorta1Fecha.playOnAwake = false;
                    ASsomPorta1Fecha.clip = somPorta1Fecha;
                    ASsomPorta1Fecha.maxDistance = 5f;
                    ASsomPorta1Fecha.minDistance = 0.3f;
                    ASsomPorta1Fecha.volume = 0.5f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Porta Abre 2
                if (somPorta2Abre != null)
                {
                    GameObject objsomPorta2Abre = new GameObject();
                    objsomPorta2Abre.transform.parent = this.transform;
                    objsomPorta2Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta2Abre.AddComponent<AudioSource>();
                    ASsomPorta2Abre = objsomPorta2Abre.GetComponent<AudioSource>();

                    ASsomPorta2Abre.playOnAwake = false;
                    ASsomPorta2Abre.clip = somPorta2Abre;
                    ASsomPorta2Abre.maxDistance = 5f;
                    ASsomPorta2Abre.minDistance = 0.3f;
                    ASsomPorta2Abre.volume = 0.5f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Porta Fecha 2
                if (somPorta2Fecha != null)
                {
                    GameObject objsomPorta2Fecha = new GameObject();
                    objsomPorta2Fecha.transform.parent = this.transform;
                    objsomPorta2Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta2Fecha.AddComponent<AudioSource>();
                    ASsomPorta2Fecha = objsomPorta2Fecha.GetComponent<AudioSource>();

                    ASsomPorta2Fecha.playOnAwake = false;
                    ASsomPorta2Fecha.clip = somPorta2Fecha;
                    ASsomPorta2Fecha.maxDistance = 5f;
                    ASsomPorta2Fecha.minDistance = 0.3f;
                    ASsomPorta2Fecha.volume = 0.5f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Porta Abre 3
                if (somPorta3Abre != null)
                {
                    GameObject objsomPorta3Abre = new GameObject();
                    objsomPorta3Abre.transform.parent = this.transform;
                    objsomPorta3Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta3Abre.AddComponent<AudioSource>();
                    ASsomPorta3Abre = objsomPorta3Abre.GetComponent<AudioSource>();

                    ASsomPorta3Abre.playOnAwake = false;
                    ASsomPorta3Abre.clip = somPorta3Abre;
                    ASsomPorta3Abre.maxDistance = 5f;
                    ASsomPorta3Abre.minDistance = 0.3f;
                    ASsomPorta3Abre.volume = 0.5f;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Porta Fecha 3
                if (somPorta3Fecha != null)
                {
                    GameObject objsomPorta3Fecha = new GameObject();
                    objsomPorta3Fecha.transform.parent = this.transform;
                    objsomPorta3Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPorta3Fecha.AddComponent<AudioSource>();
                    ASsomPorta3Fecha = objsomPorta3Fecha.GetComponent<AudioSource>();

                    ASsomPorta3Fecha.playOnAwake = false;
                    ASsomPorta3Fecha.clip = somPorta3Fecha;
                    ASsomPorta3Fecha.maxDistance = 5f;
                    ASsomPorta3Fecha.minDistance = 0.3f;
                    ASsomPorta3Fecha.volume = 0.5f;
                }
            }
            catch
            {
            }
            // The stop-request bell is gated by somParadaSolicitada, which is on by default. When
            // it is off, somCampainha is nulled the same way as the turnstile clips.
            if (CyveviaPrefs.GetInt("somParadaSolicitada", 1) == 1)
            {
                try
                {
                    // Atribuindo som de pedido de parada Campainha
                    if (somCampainha != null)
                    {
                        GameObject objsomCampainha = new GameObject();
                        objsomCampainha.transform.parent = this.transform;
                        objsomCampainha.transform.localPosition = new Vector3(0f, 0f, 0f);
                        objsomCampainha.AddComponent<AudioSource>();
                        ASsomCampainha = objsomCampainha.GetComponent<AudioSource>();

                        ASsomCampainha.playOnAwake = false;
                        ASsomCampainha.clip = somCampainha;
                        ASsomCampainha.maxDistance = 5f;
                        ASsomCampainha.minDistance = 0.3f;
                        // The bell is the quietest of the short-range sounds at 0.3.
                        ASsomCampainha.volume = 0.3f;
                    }
                }
                catch
                {
                }
            }
            else
            {
                somCampainha = null;
            }
            // Brake air sound, gated by somArDoFreio. This gate has no else branch, so with the
            // option off somFreioPisada keeps its clip and only ASsomFreioPisada is left unset.
            if (CyveviaPrefs.GetInt("somArDoFreio", 1) == 1)
            {
                // Som de ar de pisada no freio
                try
                {
                    // Atribuindo som de ar de freio
                    if (somFreioPisada != null || usarMultiSomFreoPisada)
                    {
                        GameObject objsomFreioPisada = new GameObject();
                        objsomFreioPisada.transform.parent = this.transform;
                        objsomFreioPisada.transform.localPosition = new Vector3(0f, 0f, 0f);
                        objsomFreioPisada.AddComponent<AudioSource>();
                        ASsomFreioPisada = objsomFreioPisada.GetComponent<AudioSource>();

                        ASsomFreioPisada.playOnAwake = false;
                        if (!usarMultiSomFreoPisada)
                        {
                            ASsomFreioPisada.clip = somFreioPisada;
                        }
                        ASsomFreioPisada.maxDistance = 5f;
                        ASsomFreioPisada.minDistance = 0.3f;
                        ASsomFreioPisada.volume = 0.5f;
                    }
                }
                catch
                {
                }
            }
            // Brake scraping source. It is not gated by any preference and loops at volume 0.7.
            try
            {
                // Atribuindo som de Freio Raspando
                if (somFreioRaspando != null)
                {
                    GameObject objsomFreioRaspando = new GameObject();
                    objsomFreioRaspando.transform.parent = this.transform;
                    objsomFreioRaspando.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomFreioRaspando.AddComponent<AudioSource>();
                    ASsomFreioRaspando = objsomFreioRaspando.GetComponent<AudioSource>();

                    ASsomFreioRaspando.playOnAwake = false;
                    ASsomFreioRaspando.clip = somFreioRaspando;
                    ASsomFreioRaspando.loop = true;
                    ASsomFreioRaspando.maxDistance = 5f;
                    ASsomFreioRaspando.minDistance = 0.3f;
                    ASsomFreioRaspando.volume = 0.7f;
                }
            }
            catch
            {
            }
            // Body rattle, gated by somBatecao. The clip comes from somBarulhosCarroceria1 but is
            // stored in ASsomBarulhosCarroceria2 and flagged by temSomBarulhosCarroceria2, so code
            // reaching this sound must use those names.
            if (CyveviaPrefs.GetInt("somBatecao", 1) == 1)
            {
                // Som de Bateção
                try
                {
                    // Atribuindo som de bateção de lataria
                    if (somBarulhosCarroceria1 != null)
                    {
                        GameObject objsomBarulhosCarroceria2 = new GameObject();
                        objsomBarulhosCarroceria2.transform.parent = this.transform;
                        objsomBarulhosCarroceria2.transform.localPosition = new Vector3(0f, 0f, 0f);
                        objsomBarulhosCarroceria2.AddComponent<AudioSource>();
                        ASsomBarulhosCarroceria2 = objsomBarulhosCarroceria2.GetComponent<AudioSource>();

                        ASsomBarulhosCarroceria2.playOnAwake = false;
                        ASsomBarulhosCarroceria2.clip = somBarulhosCarroceria1;
                        ASsomBarulhosCarroceria2.loop = true;
                        ASsomBarulhosCarroceria2.maxDistance = 5f;
                        ASsomBarulhosCarroceria2.minDistance = 0.3f;
                        ASsomBarulhosCarroceria2.volume = 0.9f;
                        // The flag is raised only after every property has been set, so it stays
                        // false if any earlier step in this block throws.
                        temSomBarulhosCarroceria2 = true;
                    }
                }
                catch
                {
                }
            }
            // Passenger chatter, gated by somPassEntreSi. When the option is off, the clip is
            // nulled like the other optional sounds.
            if (CyveviaPrefs.GetInt("somPassEntreSi", 1) == 1)
            {
                try
                {
                    // Atribuindo som de passageiros conversando
                    if (somPassageirosConversando != null)
                    {
                        GameObject objsomPassageirosConversando = new GameObject();
                        objsomPassageirosConversando.transform.parent = this.transform;
                        objsomPassageirosConversando.transform.localPosition = new Vector3(0f, 0f, 0f);
                        objsomPassageirosConversando.AddComponent<AudioSource>();
                        ASsomPassageirosConversando = objsomPassageirosConversando.GetComponent<AudioSource>();

                        ASsomPassageirosConversando.playOnAwake = false;
                        ASsomPassageirosConversando.clip = somPassageirosConversando;
                        ASsomPassageirosConversando.loop = true;
                        ASsomPassageirosConversando.maxDistance = 5f;
                        ASsomPassageirosConversando.minDistance = 0.3f;
                        ASsomPassageirosConversando.volume = 0.9f;
                        // In Unity, priority runs from 0 (most important) to 256 (least). At 250
                        // this looping source is among the first to be dropped when too many
                        // voices play at once.
                        ASsomPassageirosConversando.priority = 250;
                    }
                }
                catch
                {
                }
            }
            else
            {
                somPassageirosConversando = null;
            }
            try
            {
                // Atribuindo som do botão do farol
                if (somBotoesFaroisESetas != null)
                {
                    GameObject objsomBotoesFaroisESetas = new GameObject();
                    objsomBotoesFaroisESetas.transform.parent = this.transform;
                    objsomBotoesFaroisESetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomBotoesFaroisESetas.AddComponent<AudioSource>();
                    ASsomBotoesFaroisESetas = objsomBotoesFaroisESetas.GetComponent<AudioSource>();

                    ASsomBotoesFaroisESetas.playOnAwake = false;
                    ASsomBotoesFaroisESetas.clip = somBotoesFaroisESetas;
                    ASsomBotoesFaroisESetas.maxDistance = 10f;
                }
            }
            catch
            {
            }
            // The air-conditioning sources sit 1.5 units above the bus origin, loop, use priority
            // 250, and raise temSomArCondicionado1 or temSomArCondicionado2 once they are fully
            // built.
            try
            {
                // Atribuindo som de Ar Condicionado1
                if (somArCondicionado1 != null)
                {
                    GameObject objsomArCondicionado1 = new GameObject();
                    objsomArCondicionado1.transform.parent = this.transform;
                    objsomArCondicionado1.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                    objsomArCondicionado1.AddComponent<AudioSource>();
                    ASsomArCondicionado1 = objsomArCondicionado1.GetComponent<AudioSource>();

                    ASsomArCondicionado1.playOnAwake = false;
                    ASsomArCondicionado1.clip = somArCondicionado1;
                    ASsomArCondicionado1.loop = true;
                    ASsomArCondicionado1.maxDistance = 5f;
                    ASsomArCondicionado1.minDistance = 0.3f;
                    ASsomArCondicionado1.volume = 0.5f;
                    ASsomArCondicionado1.priority = 250;
                    temSomArCondicionado1 = true;
                }
            }
            catch
            {
            }
            try
            {
                // Atribuindo som de Ar Condicionado2
                if (somArCondicionado2 != null)
                {
                    GameObject objsomArCondicionado2 = new GameObject();
                    objsomArCondicionado2.transform.parent = this.transform;
                    objsomArCondicionado2.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                    objsomArCondicionado2.AddComponent<AudioSource>();
                    ASsomArCondicionado2 = objsomArCondicionado2.GetComponent<AudioSource>();

                    ASsomArCondicionado2.playOnAwake = false;
                    ASsomArCondicionado2.clip = somArCondicionado2;
                    ASsomArCondicionado2.loop = true;
                    ASsomArCondicionado2.maxDistance = 5f;
                    // The second unit keeps full volume out to a distance of 1 rather than 0.3,
                    // and plays at 0.8 against 0.5 for the first, so it is heard more strongly
                    // near the bus.
                    ASsomArCondicionado2.minDistance = 1f;
                    ASsomArCondicionado2.volume = 0.8f;
                    ASsomArCondicionado2.priority = 250;
                    temSomArCondicionado2 = true;
                }
            }
            catch
            {
            }
            // Runs after every block so that clips nulled by the disabled options above can be
            // released. It returns an AsyncOperation, which is not awaited here.
            Resources.UnloadUnusedAssets();
        }


        /// <summary>
        /// Plays the clip already assigned to the given source. Unity's truth check returns early
        /// for a null or destroyed source, for example one whose option was off or whose clip was
        /// missing in CriaOsAudioSources.
        /// </summary>
        private void TocaSom(AudioSource somPraTocar)
        {
            if (!somPraTocar) { return; }
            try
            {
                // Only the turnstile gets a random pitch in the float range 0.8 to 1.2, for
                // example 0.95 on one play and 1.13 on the next. The value stays on the source
                // until the next turnstile play replaces it.
                if (somPraTocar == ASsomCatraca)
                {
                    ASsomCatraca.pitch = Random.Range(0.8f, 1.2f);
                }
                // PlayOneShot layers a new play over any still sounding on the same source instead
                // of restarting it, so rapid calls overlap.
                somPraTocar.PlayOneShot(somPraTocar.clip);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Starts the looping horn source while ehPraTocar is true and stops it otherwise. The five
        /// 1f values are passed to ProcessContinuousAudio as they are.
        /// </summary>
        public void TocaBuzina(bool ehPraTocar)
        {
            if (ehPraTocar)
            {
                ProcessContinuousAudio(ASsomBuzina, 1f, 1f, 1f, 1f, 1f);
            }
            else
            {
                StopAudio(ASsomBuzina);
            }
        }

        /// <summary>
        /// Acts only when piscaAlertaAtivado is false. It raises acabouDeDesativarPiscaAlerta and
        /// turns every arrow off through DesligaTodasAsSetas; when the hazard flag is true, this
        /// method changes nothing.
        /// </summary>
        private void LigaDesligaPisca()
        {
            if (!piscaAlertaAtivado)
            {
                acabouDeDesativarPiscaAlerta = true;
                DesligaTodasAsSetas();
            }
        }

        /// <summary>
        /// Applies the low-beam state to the panel background, the needles, the exterior lamp
        /// materials and the light objects, for both the main and F1 sets. Each
        /// ProcessaMaterialIluminado call receives a material, an on/off flag, a color and a
        /// texture.
        /// </summary>
        private void LigaDesligaFarolBaixo()
        {
            // Valor BÁSICO
            if (farolBaixoAceso)
            {
                // Low beam on: the panel background is lit white.
                ProcessaMaterialIluminado(MAtexPainelAceso, farolBaixoAceso, corBranco, imgFundoPainelAceso);
                ProcessaMaterialIluminado(MAtexPainelAcesoF1, farolBaixoAceso, corBranco, imgFundoPainelAceso);
            }
            else
            {
                // Low beam off: the panel background uses corMeio and is lit only while
                // onibusLigado is true. With both flags false the flag passed is false.
                ProcessaMaterialIluminado(MAtexPainelAceso, onibusLigado, corMeio, imgFundoPainelAceso);
                ProcessaMaterialIluminado(MAtexPainelAcesoF1, onibusLigado, corMeio, imgFundoPainelAceso);
            }
            // Exterior lamps and their panel indicators follow farolBaixoAceso alone, whatever the
            // state of onibusLigado.
            ProcessaMaterialIluminado(MAtexObjLuzFarolBaixo, farolBaixoAceso, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexObjLuzFarolBaixoT1, farolBaixoAceso, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexPaiFarolBaixo, farolBaixoAceso, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexObjLuzFarolBaixoF1, farolBaixoAceso, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexPaiFarolBaixoF1, farolBaixoAceso, corBranco, imgPainelAceso);
            // Ponteiros é diferente. Ele SÓ liga se tiver farol aceso!!
            if (farolBaixoAceso)
            {
                // In this branch the flag passed is always true, because farolBaixoAceso was just
                // tested.
                ProcessaMaterialIluminado(MApntVelocidade, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPM, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimados, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                // Each renderer list has its own try. A null list or a null entry ends that loop
                // where it fails, leaving later renderers unchanged, while the RPM list is still
                // processed.
                if (animarVelocidadeNovoPPSD)
                {
                    try
                    {
                        foreach (MeshRenderer umRender in ponteirosVelocidadePPSD)
                        {
                            ProcessaMaterialIluminado(umRender.material, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }
                if (animarRPMNovoPPRPM)
                {
                    try
                    {
                        foreach (MeshRenderer umRender in ponteirosRPMPPRPM)
                        {
                            ProcessaMaterialIluminado(umRender.material, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }
                ProcessaMaterialIluminado(MApntVelocidadeF1, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPMF1, farolBaixoAceso, corBranco, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimadosF1, farolBaixoAceso, corBranco, imgPonteirosAcesos);
            }
            else
            {
                // Needles with the low beam off follow the same rule as the panel background:
                // corMeio, lit only while the bus is on.
                ProcessaMaterialIluminado(MApntVelocidade, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPM, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimados, onibusLigado, corMeio, imgPonteirosAcesos);
                if (animarVelocidadeNovoPPSD)
                {
                    try
                    {
                        foreach (MeshRenderer umRender in ponteirosVelocidadePPSD)
                        {
                            ProcessaMaterialIluminado(umRender.material, onibusLigado, corMeio, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }
                if (animarRPMNovoPPRPM)
                {
                    try
                    {
                        foreach (MeshRenderer umRender in ponteirosRPMPPRPM)
                        {
                            ProcessaMaterialIluminado(umRender.material, onibusLigado, corMeio, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }
                ProcessaMaterialIluminado(MApntVelocidadeF1, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPMF1, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimadosF1, onibusLigado, corMeio, imgPonteirosAcesos);
            }
            // Luz das lanternas
            try
            {
                // SetActive on an unassigned light object throws. The separate try blocks let the
                // F1 light still switch when the main one is missing, and the other way round.
                objluzFarolBaixo.SetActive(farolBaixoAceso);
            }
            catch
            {

            }
            try
            {
                objluzFarolBaixoF1.SetActive(farolBaixoAceso);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Matches the high-beam light objects and lamp materials to farolAltoAceso. Unlike the low
        /// beam, it leaves the panel background and needles alone and never reads onibusLigado.
        /// </summary>
        private void LigaDesligaFarolAlto()
        {
            try
            {
                // Each light object is switched in its own try, so a missing main or F1 object
                // does not stop the other or the material updates that follow.
                objluzFarolAlto.SetActive(farolAltoAceso);
            }
            catch
            {

            }
            try
            {
                objluzFarolAltoF1.SetActive(farolAltoAceso);
            }
            catch
            {

            }
            // Lanternas do farol
            ProcessaMaterialIluminado(MAtexObjLuzFarolAlto, farolAltoAceso, corBranco, texLanternasExtAcesas);
            // The high-beam lamp and indicator materials, on both sets, are lit white with their
            // textures only while farolAltoAceso is true.
            ProcessaMaterialIluminado(MAtexObjLuzFarolAltoT1, farolAltoAceso, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexPaiFarolAlto, farolAltoAceso, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexObjLuzFarolAltoF1, farolAltoAceso, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexPaiFarolAltoF1, farolAltoAceso, corBranco, imgPainelAceso);
        }
        /// <summary>
        /// Clears the right arrow flag every time, then turns off the right-side light objects and
        /// materials. The left flag is only read, to raise acabouDeDesativarAsSetas when it is
        /// false. The left side's own lights are not changed here.
        /// </summary>
        private void LigaDesligaSetaEsquerda()
        {
            setaDireitaAtivada = false;
            if (!setaEsquerdaAtivada)
            {
                acabouDeDesativarAsSetas = true;
            }
            try
            {
                // Both right-side light objects are switched off in separate tries, so a missing
                // one does not stop the other or the material updates.
                objluzSetaDireita.SetActive(false);
            }
            catch
            {

            }
            try
            {
                objluzSetaDireitaF1.SetActive(false);
            }
            catch
            {

            }
            // Passing false forces the three right-arrow materials dark whether the left arrow is
            // being turned on or off.
            ProcessaMaterialIluminado(MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
        }
    }
}
