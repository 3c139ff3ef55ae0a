/*
 * Fills in references on a bus's own components by searching its hierarchy and the scene for
 * objects with agreed-upon names. ConfiguraBusaoTemp is the entry point: unless the bus is a mod,
 * it runs the sign, skin and door setup, then looks up light, dashboard, steering wheel, wheel and
 * exhaust objects by scene path. Sign, skin and door lookups scan this bus's active transforms for
 * name fragments such as "TDE1", "SK1" or "1R1" through RetornaPortasEncontradas and similar
 * loops. Almost every step sits in its own empty try/catch, so one missing part leaves its field
 * unset or null and the remaining steps still run.
 */
using EVP;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {
        /// <summary>
        /// Fills the TrocaItinerario destination-sign fields from four name tags: "TDE1" for the
        /// main digital sign, "TDE2" for the small digital sign, and "TDL1" and "TDL2" for the two
        /// roll-sign variants. Each tag gets its own full pass over the hierarchy. Its usar flag is
        /// set from whether that pass found anything.
        /// </summary>
        public void ConfigurarLetreiroTemp() //Por enquanto gambiarra, mas talvez futuramente, nao
        {
            // A reference already assigned to scriptLetreiro is kept, and GetComponent runs only
            // when the field is empty.
            if (scriptLetreiro == null)
            {
                try { scriptLetreiro = this.GetComponent<TrocaItinerario>(); }
                catch { }
            }

            // With no TrocaItinerario there is nothing to fill in, so all four scans are skipped.
            if (scriptLetreiro == null) return;
            List<MeshRenderer> listRendererDestinoPrincipal = new List<MeshRenderer>();

            // GetComponentsInChildren without includeInactive returns this transform and its
            // active descendants only, so parts under disabled objects are not found.
            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    // Contains is a case-sensitive substring test, so "TDE1" matches "sign_TDE1"
                    // and also "TDE10", but not "tde1". A matching transform with no MeshRenderer
                    // still adds a null entry, because GetComponent returns null rather than
                    // throwing.
                    if (t.name.Contains("TDE1"))
                        listRendererDestinoPrincipal.Add(t.GetComponent<MeshRenderer>());
                }
                catch { }
            }

            // When nothing matches, the flag becomes false and meshsLetreiros is left with
            // whatever it held before.
            scriptLetreiro.usarLetreiroDigital = listRendererDestinoPrincipal.Count > 0;
            if (scriptLetreiro.usarLetreiroDigital)
                scriptLetreiro.meshsLetreiros = listRendererDestinoPrincipal.ToArray();

            //---capelinha digital
            List<MeshRenderer> listRendererDestinoCapelinhaDigital = new List<MeshRenderer>();

            // Second pass over the same hierarchy, this time for "TDE2".
            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    if (t.name.Contains("TDE2"))
                        listRendererDestinoCapelinhaDigital.Add(t.GetComponent<MeshRenderer>());
                }
                catch { }
            }

            // Follows the same rule as the main sign: flag false on no match, array kept as it
            // was.
            scriptLetreiro.usarCapelinhaDigital = listRendererDestinoCapelinhaDigital.Count > 0;
            if (scriptLetreiro.usarCapelinhaDigital)
                scriptLetreiro.meshsCapelinhasDigitais = listRendererDestinoCapelinhaDigital.ToArray();


            // Third pass, for "TDL1", filling the line-only roll sign.
            List<MeshRenderer> listLonaDestino = new List<MeshRenderer>();
            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    if (t.name.Contains("TDL1"))
                        listLonaDestino.Add(t.GetComponent<MeshRenderer>());
                }
                catch { }
            }

            scriptLetreiro.usarLetreiroLonaSoLinha = listLonaDestino.Count > 0;
            if (scriptLetreiro.usarLetreiroLonaSoLinha)
                scriptLetreiro.meshsLetreirosLonaSoLinha = listLonaDestino.ToArray();

            // Fourth pass, for "TDL2", filling the destination-only roll sign.
            List<MeshRenderer> listLonaDestinoString = new List<MeshRenderer>();
            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    if (t.name.Contains("TDL2"))
                        listLonaDestinoString.Add(t.GetComponent<MeshRenderer>());
                }
                catch { }
            }

            scriptLetreiro.usarLetreiroLonaSoDestino = listLonaDestinoString.Count > 0;
            if (scriptLetreiro.usarLetreiroLonaSoDestino)
                scriptLetreiro.meshsLetreirosLonaSoDestinos = listLonaDestinoString.ToArray();



        }

        /// <summary>
        /// Collects every active renderer whose name contains "SK1" into
        /// carregaSkin.pecasPraMudarSkin. Renderer here also matches MeshRenderer and
        /// SkinnedMeshRenderer.
        /// </summary>
        public void ConfigurarSkinsTemp() //Por enquanto gambiarra, mas talvez futuramente, nao
        {
            carregaSkin skinScript = this.GetComponent<carregaSkin>();
            if (skinScript == null) return;
            List<Renderer> listPraSkinMudar = new List<Renderer>();

            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    if (t.name.Contains("SK1"))
                        listPraSkinMudar.Add(t.GetComponent<Renderer>());
                }
                catch { }
            }

            // The array is replaced only when at least one match exists, so an empty scan keeps
            // the existing skin parts.
            if (listPraSkinMudar.Count > 0)
                skinScript.pecasPraMudarSkin = listPraSkinMudar.ToArray();



        }

        /// <summary>
        /// Returns this transform and all active descendants whose names contain idDaPorta, in the
        /// order GetComponentsInChildren yields them. Several transforms can match one id, which is
        /// why each door leaf is an array.
        /// </summary>
        public Transform[] RetornaPortasEncontradas(string idDaPorta)
        {
            List<Transform> listDasPortas = new List<Transform>();
            foreach (Transform t in this.transform.GetComponentsInChildren<Transform>())
            {
                try
                {
                    // This is a substring match, so "1R1" matches "door_1R1" and also "11R1".
                    if (t.name.Contains(idDaPorta))
                        listDasPortas.Add(t);
                }
                catch { }
            }
            // Returns an empty array, never null, when nothing matches.
            return listDasPortas.ToArray();
        }

        /// <summary>
        /// Fills both door leaves of each right-side and left-side door slot on
        /// CYVEVIACtrlPortasPeds. Slot index i uses the name prefix i+1, then R or L for the side,
        /// then 1 or 2 for the leaf. For example, right slot 2 gets "3R1" and "3R2".
        /// </summary>
        public void ConfigurarPortasTemp() //Por enquanto gambiarra, no futuro tmb, porque nao vai ter na mod
        {
            CYVEVIACtrlPortasPeds scriptPortas = this.GetComponent<CYVEVIACtrlPortasPeds>();
            int i = 0;
            // This line runs outside the try blocks, so a missing CYVEVIACtrlPortasPeds throws
            // here. ConfiguraBusaoTemp catches that, and no door is then configured.
            int tamDireitas = scriptPortas.PortasDireitas.Length;
            int tamEsquerdaa = scriptPortas.PortasEsquerdas.Length;
            // The right and left sides each have their own try, so a failure on the right side
            // does not stop the left side from being configured.
            try
            {
                if (tamDireitas > 0)
                {
                    for (i = 0; i < tamDireitas; i++)
                    {
                        // The switch has no default, so slots from index 4 onward get no
                        // assignment and keep their current leaves.
                        switch (i)
                        {
                            case 0:
                                // Each call rescans the whole hierarchy, so a bus with four right
                                // doors walks it eight times for this side.
                                scriptPortas.PortasDireitas[i].objPortaFolha1 = RetornaPortasEncontradas("1R1");
                                scriptPortas.PortasDireitas[i].objPortaFolha2 = RetornaPortasEncontradas("1R2");
                                break;
                            case 1:
                                scriptPortas.PortasDireitas[i].objPortaFolha1 = RetornaPortasEncontradas("2R1");
                                scriptPortas.PortasDireitas[i].objPortaFolha2 = RetornaPortasEncontradas("2R2");
                                break;
                            case 2:
                                scriptPortas.PortasDireitas[i].objPortaFolha1 = RetornaPortasEncontradas("3R1");
                                scriptPortas.PortasDireitas[i].objPortaFolha2 = RetornaPortasEncontradas("3R2");
                                break;
                            case 3:
                                scriptPortas.PortasDireitas[i].objPortaFolha1 = RetornaPortasEncontradas("4R1");
                                scriptPortas.PortasDireitas[i].objPortaFolha2 = RetornaPortasEncontradas("4R2");
                                break;
                        }
                    }
                }
            }
            catch { }

            //-----
            try
            {
                if (tamEsquerdaa > 0)
                {
                    // Reuses i from the right-side loop, and the for statement resets it to 0
                    // first.
                    for (i = 0; i < tamEsquerdaa; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                scriptPortas.PortasEsquerdas[i].objPortaFolha1 = RetornaPortasEncontradas("1L1");
                                scriptPortas.PortasEsquerdas[i].objPortaFolha2 = RetornaPortasEncontradas("1L2");
                                break;
                            case 1:
                                scriptPortas.PortasEsquerdas[i].objPortaFolha1 = RetornaPortasEncontradas("2L1");
                                scriptPortas.PortasEsquerdas[i].objPortaFolha2 = RetornaPortasEncontradas("2L2");
                                break;
                            case 2:
                                scriptPortas.PortasEsquerdas[i].objPortaFolha1 = RetornaPortasEncontradas("3L1");
                                scriptPortas.PortasEsquerdas[i].objPortaFolha2 = RetornaPortasEncontradas("3L2");
                                break;
                            case 3:
                                scriptPortas.PortasEsquerdas[i].objPortaFolha1 = RetornaPortasEncontradas("4L1");
                                scriptPortas.PortasEsquerdas[i].objPortaFolha2 = RetornaPortasEncontradas("4L2");
                                break;
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Two independent checks run on each trigger entry. A collider tagged "CYVEVIABusStop"
        /// records which stop the bus is at and its side. A collider with the strTagVeloAlta tag
        /// stops high-speed complaints.
        /// </summary>
        void OnTriggerEnter(Collider pontoX)
        {
            if (pontoX.CompareTag("CYVEVIABusStop"))
            {
                try
                {
                    // If the tagged collider has no CYVEVIABusStop, pontoQueOBusaoTah becomes
                    // null. The next line then throws and is caught, leaving
                    // proximoPontoEhEsquerda at its previous value.
                    pontoQueOBusaoTah = pontoX.gameObject.GetComponent<CYVEVIABusStop>();
                    proximoPontoEhEsquerda = pontoQueOBusaoTah.ehEsquerda;
                }
                catch { }
            }

            // Runs even when the bus-stop branch threw, because that exception is caught inside
            // the branch.
            if (pontoX.CompareTag(strTagVeloAlta)) podeReclamarVelocidadeAlta = false;
        }

        /// <summary>
        /// Re-enables high-speed complaints only on leaving a collider tagged strTagVeloAltaSaiu.
        /// Leaving the strTagVeloAlta collider itself does not re-enable them.
        /// </summary>
        void OnTriggerExit(Collider pontoX)
        {
            if (pontoX.CompareTag(strTagVeloAltaSaiu)) podeReclamarVelocidadeAlta = true;

        }

        /// <summary>
        /// Prepares o as a clickable button. It moves o to layer 13, gives it a near-massless
        /// kinematic Rigidbody, and adds a trigger collider: a convex MeshCollider by default, or a
        /// SphereCollider when criarMeshCollider is false. Each component is added only if missing,
        /// so repeated calls do not stack components. Any exception, including a null o, is
        /// swallowed.
        /// </summary>
        public void CriaColliderNoBotao(GameObject o, bool criarMeshCollider = true)
        {
            try
            {
                // The layer is set on every call, even when o already has its colliders.
                o.layer = 13;
                if (o.GetComponent<Rigidbody>() == null)
                {
                    // Being kinematic, the body is not moved by physics. Its mass of 0.00001 has
                    // no effect on other bodies.
                    Rigidbody rigid = o.AddComponent<Rigidbody>();
                    rigid.mass = 0.00001f;
                    rigid.isKinematic = true;
                }

                if (criarMeshCollider)
                {
                    if (o.GetComponent<MeshCollider>() == null)
                    {
                        MeshCollider mCol = o.AddComponent<MeshCollider>();
                        mCol.inflateMesh = true;
                        mCol.skinWidth = 0.01f;
                        // Unity allows a MeshCollider to be a trigger only when it is convex, so
                        // convex is set before isTrigger.
                        mCol.convex = true;
                        mCol.isTrigger = true;
                    }
                }
                else
                {
                    // The check looks only for an existing SphereCollider, so an object that
                    // already has a MeshCollider still gets a sphere added.
                    if (o.GetComponent<SphereCollider>() == null)
                    {
                        SphereCollider mtCol = o.AddComponent<SphereCollider>();
                        mtCol.isTrigger = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Main setup routine. When ehMod is true it logs and returns without changing anything.
        /// Otherwise it runs the sign, skin and door setup, then fills the light, dashboard,
        /// steering wheel and wheel references from fixed scene paths. It finishes with
        /// ConfiguraPecasComNomesNovos.
        /// </summary>
        public void ConfiguraBusaoTemp() //Por enquanto gambiarra, mas talvez futuramente, nao
        {
            if (ehMod)
            {
                Debug.Log("Configurador interno de pecas ignorado, porque eh mod");
                return;
            }

            // The three setup calls each have their own try, so a door setup that throws, for
            // example with no CYVEVIACtrlPortasPeds, does not skip the light lookups below.
            try { ConfigurarLetreiroTemp(); } catch { }

            try { ConfigurarSkinsTemp(); } catch { }

            try { ConfigurarPortasTemp(); } catch { }

            try
            {
                // GameObject.Find searches the whole scene for active objects, not only this bus's
                // children, and walks the hierarchy by the slash-separated names. It returns null
                // instead of throwing when nothing matches, so a missing part silently overwrites
                // its field with null. Each pair fills the plain field from "meshCompleto" and the
                // T1 field from "meshCompletoT1".
                texLanternasAcesas = GameObject.Find("meshCompleto/model/lights_ext_common");
                texLanternasAcesasT1 = GameObject.Find("meshCompletoT1/model/lights_ext_commonT1");
            }
            catch { }

            try
            {
                texObjetosAcesosBusaoLigado = GameObject.Find("meshCompleto/model/lights_int_elec_on");
                texObjetosAcesosBusaoLigadoT1 = GameObject.Find("meshCompletoT1/model/lights_int_elec_onT1");
            }
            catch { }

            try
            {
                texObjLuzFarolAlto = GameObject.Find("meshCompleto/model/lights_ext_high_beam");
                texObjLuzFarolAltoT1 = GameObject.Find("meshCompletoT1/model/lights_ext_high_beamT1");
            }
            catch { }

            try
            {
                texObjLuzFarolBaixo = GameObject.Find("meshCompleto/model/lights_ext_low_beam");
                texObjLuzFarolBaixoT1 = GameObject.Find("meshCompletoT1/model/lights_ext_low_beamT1");
            }
            catch { }

            try
            {
                texObjSetasE = GameObject.Find("meshCompleto/model/lights_ext_left_blinkers");
                texObjSetasET1 = GameObject.Find("meshCompletoT1/model/lights_ext_left_blinkersT1");
            }
            catch { }

            try
            {
                texObjSetasD = GameObject.Find("meshCompleto/model/lights_ext_right_blinkers");
                texObjSetasDT1 = GameObject.Find("meshCompletoT1/model/lights_ext_right_blinkersT1");
            }
            catch { }

            try
            {
                texObjSetasRe = GameObject.Find("meshCompleto/model/lights_ext_reverse");
                texObjSetasReT1 = GameObject.Find("meshCompletoT1/model/lights_ext_reverseT1");
            }
            catch { }

            try
            {
                texObjSetasFreio = GameObject.Find("meshCompleto/model/lights_ext_break");
                texObjSetasFreioT1 = GameObject.Find("meshCompletoT1/model/lights_ext_breakT1");
            }
            catch { }

            try
            {
                texObjSetasFreio2 = GameObject.Find("meshCompleto/model/lights_ext_break2");
                texObjSetasFreio2T1 = GameObject.Find("meshCompletoT1/model/lights_ext_break2T1");
            }
            catch { }

            try
            {
                texObjLuzInterna1 = GameObject.Find("meshCompleto/model/lights_int_internal1");
                texObjLuzInterna1T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal1T1");
            }
            catch { }

            try
            {
                texObjLuzInterna2 = GameObject.Find("meshCompleto/model/lights_int_internal2");
                texObjLuzInterna2T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal2T1");
            }
            catch { }

            try
            {
                texObjLuzInterna3 = GameObject.Find("meshCompleto/model/lights_int_internal3");
                texObjLuzInterna3T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal3T1");
            }
            catch { }

            try
            {
                texObjParadaSolicitada = GameObject.Find("meshCompleto/model/lights_int_stop_request");
                texObjParadaSolicitadaT1 = GameObject.Find("meshCompletoT1/model/lights_int_stop_requestT1");
            }
            catch { }

            //F1
            //-----------

            try { texLanternasAcesasF1 = GameObject.Find("meshF1/model/lights_ext_common"); } catch { }
            // The F1 fields come from "meshF1" with the same child names as the meshCompleto
            // lookups, without the T1 suffix.
            try { texObjetosAcesosBusaoLigadoF1 = GameObject.Find("meshF1/model/lights_int_elec_on"); } catch { }
            try { texObjLuzFarolAltoF1 = GameObject.Find("meshF1/model/lights_ext_high_beam"); } catch { }
            try { texObjLuzFarolBaixoF1 = GameObject.Find("meshF1/model/lights_ext_low_beam"); } catch { }
            try { texObjSetasEF1 = GameObject.Find("meshF1/model/lights_ext_left_blinkers"); } catch { }
            try { texObjSetasDF1 = GameObject.Find("meshF1/model/lights_ext_right_blinkers"); } catch { }
            try { texObjSetasReF1 = GameObject.Find("meshF1/model/lights_ext_reverse"); } catch { }
            try { texObjSetasFreioF1 = GameObject.Find("meshF1/model/lights_ext_break"); } catch { }
            try { texObjSetasFreio2F1 = GameObject.Find("meshF1/model/lights_ext_break2"); } catch { }
            try { texObjLuzInterna1F1 = GameObject.Find("meshF1/model/lights_int_internal1"); } catch { }
            try { texObjLuzInterna2F1 = GameObject.Find("meshF1/model/lights_int_internal2"); } catch { }
            try { texObjLuzInterna3F1 = GameObject.Find("meshF1/model/lights_int_internal3"); } catch { }
            try { texObjParadaSolicitadaF1 = GameObject.Find("meshF1/model/lights_int_stop_request"); } catch { }

            //--------

            try
            {
                pntVelocidade = GameObject.Find("meshCompleto/model/cp_pnt_speed");
            }
            catch { }
            try
            {
                // A second name is tried only when the "meshCompleto" path found nothing. Because
                // Find returns null, this fallback is reached without any exception.
                if (pntVelocidade == null) pntVelocidade = GameObject.Find("PPSD");
            }
            catch { }
            try
            {
                pntRPM = GameObject.Find("meshCompleto/model/cp_pnt_rpm");
            }
            catch { }
            try
            {
                // Same fallback pattern as the speed pointer, using "PRPM".
                if (pntRPM == null) pntRPM = GameObject.Find("PRPM");
            }
            catch { }
            try
            {
                pntNaoAnimados = GameObject.Find("meshCompleto/model/cp_pnt_non_animated");
            }
            catch { }

            try
            {
                pntVelocidadeF1 = GameObject.Find("meshF1/model/cp_pnt_speed");
            }
            catch { }
            try
            {
                pntRPMF1 = GameObject.Find("meshF1/model/cp_pnt_rpm");
            }
            catch { }
            try
            {
                pntNaoAnimadosF1 = GameObject.Find("meshF1/model/cp_pnt_non_animated");
            }
            catch { }

            try
            {
                // Find returns null for a missing object, so SetActive throws here and the catch
                // skips it. The other three F1 pointers are still handled, since each has its own
                // try.
                GameObject.Find("meshF1/model/cp_pnt_speed_middle").SetActive(false);
            }
            catch { }
            try
            {
                GameObject.Find("meshF1/model/cp_pnt_speed_max").SetActive(false);
            }
            catch { }
            try
            {
                GameObject.Find("meshF1/model/cp_pnt_rpm_middle").SetActive(false);
            }
            catch { }
            try
            {
                GameObject.Find("meshF1/model/cp_pnt_rpm_max").SetActive(false);
            }
            catch { }

            //-----

            try
            {
                texPainelAceso = GameObject.Find("meshCompleto/model/cp_lights_panel");
            }
            catch { }
            try
            {
                texPaiSetas = GameObject.Find("meshCompleto/model/cp_lights_blinkers");
            }
            catch { }
            try
            {
                texPaiSetasD = GameObject.Find("meshCompleto/model/cp_lights_blinkers_right");
            }
            catch { }
            try
            {
                texPaiSetasE = GameObject.Find("meshCompleto/model/cp_lights_blinkers_left");
            }
            catch { }
            try
            {
                texPaiBateria = GameObject.Find("meshCompleto/model/cp_lights_battery");
            }
            catch { }
            try
            {
                texPaiFreioMaoLuz = GameObject.Find("meshCompleto/model/cp_lights_handbrake");
            }
            catch { }
            try
            {
                texPaiFarolBaixo = GameObject.Find("meshCompleto/model/cp_lights_low_beam");
            }
            catch { }
            try
            {
                texPaiFarolAlto = GameObject.Find("meshCompleto/model/cp_lights_high_beam");
            }
            catch { }
            try
            {
                texPaiParadaSolicitada = GameObject.Find("meshCompleto/model/cp_lights_stop_request");
            }
            catch { }

            //F1

            try
            {
                texPainelAcesoF1 = GameObject.Find("meshF1/model/cp_lights_panel");
            }
            catch { }
            try
            {
                texPaiSetasF1 = GameObject.Find("meshF1/model/cp_lights_blinkers");
            }
            catch { }
            try
            {
                texPaiSetasDF1 = GameObject.Find("meshF1/model/cp_lights_blinkers_right");
            }
            catch { }
            try
            {
                texPaiSetasEF1 = GameObject.Find("meshF1/model/cp_lights_blinkers_left");
            }
            catch { }
            try
            {
                texPaiBateriaF1 = GameObject.Find("meshF1/model/cp_lights_battery");
            }
            catch { }
            try
            {
                texPaiFreioMaoLuzF1 = GameObject.Find("meshF1/model/cp_lights_handbrake");
            }
            catch { }
            try
            {
                texPaiFarolBaixoF1 = GameObject.Find("meshF1/model/cp_lights_low_beam");
            }
            catch { }
            try
            {
                texPaiFarolAltoF1 = GameObject.Find("meshF1/model/cp_lights_high_beam");
            }
            catch { }
            try
            {
                texPaiParadaSolicitadaF1 = GameObject.Find("meshF1/model/cp_lights_stop_request");
            }
            catch { }

            //-----
            try
            {
                pecaVolante = GameObject.Find("meshCompleto/model/anim_steering_wheel");
            }
            catch { }
            try
            {
                pecaVolanteF1 = GameObject.Find("meshF1/model/anim_steering_wheel");
            }
            catch { }


            //-----
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                try
                {
                    // Only EVP5 buses get their wheel transforms from the model. Other controller
                    // types skip this block.
                    scriptDirigivel = this.GetComponent<EVP.VehicleController>();
                }
                catch { }
                try
                {
                    // Index order is front-right, front-left, rear-right, rear-left. With fewer
                    // than four wheels, or a null scriptDirigivel, the affected assignments throw
                    // and are skipped one by one.
                    scriptDirigivel.wheels[0].wheelTransform = GameObject.Find("meshCompleto/model/wheel_fr").transform;
                }
                catch { }
                try
                {
                    scriptDirigivel.wheels[1].wheelTransform = GameObject.Find("meshCompleto/model/wheel_fl").transform;
                }
                catch { }
                try
                {
                    scriptDirigivel.wheels[2].wheelTransform = GameObject.Find("meshCompleto/model/wheel_rr").transform;
                }
                catch { }
                try
                {
                    scriptDirigivel.wheels[3].wheelTransform = GameObject.Find("meshCompleto/model/wheel_rl").transform;
                }
                catch { }
            }

            //------
            try { GameObject.Find("meshF1/model/wheel_fl").SetActive(false); 
            }
            catch { }
            
            // Each F1 wheel, including the extra rear pair wheel_rl2 and wheel_rr2, is deactivated
            // in its own try, so a missing one does not keep the rest active.
            try { GameObject.Find("meshF1/model/wheel_fr").SetActive(false); 
            }
            catch { }
            try { GameObject.Find("meshF1/model/wheel_rl").SetActive(false); 
            }
            catch { }
            try { GameObject.Find("meshF1/model/wheel_rr").SetActive(false); 
            }
            catch { }
            
            try { GameObject.Find("meshF1/model/wheel_rl2").SetActive(false); 
            }
            catch { }
            try { GameObject.Find("meshF1/model/wheel_rr2").SetActive(false); 
            }
            catch { }

            //------

            try
            {
                // Unity's implicit bool on GameObject is false for null, so the smoke is moved
                // only when pos_exhaust exists.
                GameObject oParticulaEsc = GameObject.Find("meshCompleto/model/pos_exhaust");
                if (oParticulaEsc)
                {
                    // Places the scene object "fumacaEscapamento" at the exhaust point. If that
                    // object is missing, the exception is caught and its position is left
                    // unchanged.
                    GameObject.Find("fumacaEscapamento").transform.position = oParticulaEsc.transform.position;
                }
            }
            catch { }

            // Runs last and outside any try, so an exception thrown from it reaches the caller of
            // ConfiguraBusaoTemp.
            ConfiguraPecasComNomesNovos();
        }
    }


}
