/*
 * Builds a drivable bus at runtime from a mod folder. One coroutine reads the mod's ini, which
 * names a models ini and a physics ini, then spawns a base prefab from Resources at a given
 * transform and configures its Rigidbody, BoxCollider and VeiculoSimples from the physics ini. It
 * then loads each OBJ part listed in the models ini and places each one with AjeitaPosicao. Glass
 * parts get alpha through AplicaTransparenciaNoObj, the four wheels get pivots and WheelColliders
 * tuned by AjustaWheelCollider, and the light meshes are handed to the bus control script. The
 * previous bus's scripts are switched off first, and the new bus's scripts are switched on last,
 * after the main camera has been moved to the new driver position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CarregaBusao : MonoBehaviour {

    /// <summary>
    /// Set once in Start from the MEPCONTROL on this same GameObject. GetComponent leaves it null
    /// when there is none. The loading coroutine below does not read it, so nothing here depends on
    /// it being present.
    /// </summary>
    private MEPCONTROL scriptCYVEVIAControl;

    /// <summary>
    /// Runs once when the component starts, before any coroutine a caller may start later in the
    /// same frame sequence, so the cached lookup is ready by then.
    /// </summary>
    void Start () {
        scriptCYVEVIAControl = GetComponent<MEPCONTROL>();
    }

	/// <summary>
	/// Coroutine meant for StartCoroutine. All of the loading happens synchronously during the
	/// first step, before the single yield at the end. If the mod ini is missing or entryPoint is
	/// null or destroyed, the body is skipped and the coroutine finishes after the first GC.Collect
	/// without spawning anything. Parts are loaded in a fixed order: body, wheels, glass and
	/// displays, doors, exterior lights, cockpit and interior parts. The camera and the bus scripts
	/// are handled last.
	/// </summary>
	public IEnumerator CarregaBusaoAgora(string pathDoBusMod, string pastaDoBusMod, Transform entryPoint)
    {
        //pathDoBusMod eh o arquivo ini dentro do bus mod
        //pastaDoBusMod eh a 'raiz' do bus mod ex: "bus/mybusmod/"
        //entryPoint eh o transform que sera utilizado para spawnar o bus



        //limpa o garbage collector
        System.GC.Collect();

        // Both conditions must hold before any scene change is made. Unity's implicit bool on a
        // Transform is false for a null reference and for a destroyed object alike, so a stale
        // entry point also stops the load here.
        if ((System.IO.File.Exists(pathDoBusMod)) && (entryPoint))
        {
            // Disables movement on whatever the orbit camera on this GameObject currently targets.
            // The empty catch means a missing MouseOrbitCSHARP, a null Target or a Target without
            // VeiculoSimples is silently ignored, and loading goes on.
            try { GetComponent<MouseOrbitCSHARP>().Target.GetComponent<VeiculoSimples>().enabled = false; } catch { } //Corrige falha ao clicar com o script do bus no espaco
            // Unlike the line above, this is not guarded. The orbit component, its Target and a
            // CYVEVIAControlesBus on that Target must all exist, or an exception ends the
            // coroutine before the new bus is spawned.
            GetComponent<MouseOrbitCSHARP>().Target.GetComponent<Cyvevia.CYVEVIAControlesBus>().enabled = false; //Corrige falha ao clicar com o script do bus no espaco

            GameObject Bus;
            // The prefab must sit under a Resources folder with this exact name. It has to supply
            // the Rigidbody, BoxCollider, VeiculoSimples, CYVEVIAControlesBus and camera child
            // path read below, none of which are null-checked. The new bus starts at the entry
            // point's world position and rotation.
            Bus = Instantiate(Resources.Load("BUSBASETESTE"), entryPoint.transform.position, entryPoint.transform.rotation) as GameObject;
            // Kept so the light meshes loaded further down can be handed to it, and so it can be
            // enabled as the very last step of the load.
            Cyvevia.CYVEVIAControlesBus novobusscript = Bus.GetComponent<Cyvevia.CYVEVIAControlesBus>();
            // Root ini of the mod. Only two keys are read from it, and each one names a further
            // ini file relative to the mod folder.
            CYVEVIAIni busini = new CYVEVIAIni(pathDoBusMod);

            // Paths are plain string concatenation, so the folder must end with a separator. For
            // example, folder "bus/mybusmod/" with the default name "_models.ini" gives
            // "bus/mybusmod/_models.ini". With no separator the result would be
            // "bus/mybusmod_models.ini".
            string modelPathFile = pastaDoBusMod + busini.Get("busModels", "_models.ini");
            string physPathFile = pastaDoBusMod + busini.Get("busPhysics", "_physics.ini");

            // The two ini objects below are read for the rest of the method. Models supplies file
            // names, per-part alpha values and wheel centres; physics supplies body settings.
            CYVEVIAIni iniOfModels = new CYVEVIAIni(modelPathFile);
            // physPathFile is also kept as a string because AjustaWheelCollider opens its own copy
            // of the physics ini for every wheel it tunes.
            CYVEVIAIni iniOfPhysics = new CYVEVIAIni(physPathFile);


            // Part variables are assigned only inside their own if block and used only there. A
            // part whose file is absent leaves its variable unassigned without any error.
            GameObject modeloNovoBase;
            GameObject modeloNovoBase2;
            GameObject modeloNovoBase3;
            GameObject modeloNovoBase4;
            GameObject modeloNovoBase5;
            GameObject modeloNovoWheelFL;
            GameObject modeloNovoWheelFR;
            GameObject modeloNovoWheelRL;
            GameObject modeloNovoWheelRR;
            GameObject pivoRodaFL;
            GameObject pivoRodaFR;
            GameObject pivoRodaRL;
            GameObject pivoRodaRR;
            GameObject modeloNovoWindows;
            GameObject modeloNovoDestinationDisplayGlass;
            GameObject modeloNovoDestinationDisplay;
            GameObject modeloNovoLineDisplay;

            GameObject modeloRightDoor1x1;
            GameObject modeloRightDoor1x1Glass;
            GameObject modeloRightDoor1x1Rain;

            GameObject modeloRightDoor1x2;
            GameObject modeloRightDoor1x2Glass;
            GameObject modeloRightDoor1x2Rain;

            GameObject modeloRightDoor2x1;
            GameObject modeloRightDoor2x1Glass;
            GameObject modeloRightDoor2x1Rain;

            GameObject modeloRightDoor2x2;
            GameObject modeloRightDoor2x2Glass;
            GameObject modeloRightDoor2x2Rain;

            GameObject modeloRightDoor3x1;
            GameObject modeloRightDoor3x1Glass;
            GameObject modeloRightDoor3x1Rain;

            GameObject modeloRightDoor3x2;
            GameObject modeloRightDoor3x2Glass;
            GameObject modeloRightDoor3x2Rain;

            GameObject modeloLeftDoor1x1;
            GameObject modeloLeftDoor1x1Glass;
            GameObject modeloLeftDoor1x1Rain;

            GameObject modeloLeftDoor1x2;
            GameObject modeloLeftDoor1x2Glass;
            GameObject modeloLeftDoor1x2Rain;

            GameObject modeloLeftDoor2x1;
            GameObject modeloLeftDoor2x1Glass;
            GameObject modeloLeftDoor2x1Rain;

            GameObject modeloLeftDoor2x2;
            GameObject modeloLeftDoor2x2Glass;
            GameObject modeloLeftDoor2x2Rain;

            GameObject modeloLeftDoor3x1;
            GameObject modeloLeftDoor3x1Glass;
            GameObject modeloLeftDoor3x1Rain;

            GameObject modeloLeftDoor3x2;
            GameObject modeloLeftDoor3x2Glass;
            GameObject modeloLeftDoor3x2Rain;

            GameObject modeloLeftBlinkers;
            GameObject modeloRightBlinkers;
            GameObject modeloReverseLights;
            GameObject modeloLowBeam;
            GameObject modeloHighBeam;

            GameObject modeloBreakLights;
            GameObject modeloBreakLights2;

            GameObject modeloBusOn;
            GameObject modeloCockpitLeftBlinkers;
            GameObject modeloCockpitRightBlinkers;
            GameObject modeloCockpitLowBeam;
            GameObject modeloCockpitHighBeam;
            GameObject modeloCockpitHandbrake;
            GameObject modeloCockpitStopRequested;
            GameObject modeloInteriorStopRequested;

            GameObject modeloInteriorLights_Section1;
            GameObject modeloInteriorLights_Section2;
            GameObject modeloInteriorLights_Section3;
            GameObject modeloInteriorLights_RightDoor1;
            GameObject modeloInteriorLights_RightDoor2;
            GameObject modeloInteriorLights_RightDoor3;
            GameObject modeloInteriorLights_LeftDoor1;
            GameObject modeloInteriorLights_LeftDoor2;
            GameObject modeloInteriorLights_LeftDoor3;

            GameObject modeloModeloNovoCockpitBase;
            GameObject modeloModeloNovoCockpitButtonRightDoor1;
            GameObject modeloModeloNovoCockpitButtonRightDoor2;
            GameObject modeloModeloNovoCockpitButtonRightDoor3;
            GameObject modeloModeloNovoCockpitButtonLeftDoor1;
            GameObject modeloModeloNovoCockpitButtonLeftDoor2;
            GameObject modeloModeloNovoCockpitButtonLeftDoor3;
            GameObject modeloModeloNovoInternalGlass1;
            GameObject modeloModeloNovoInternalGlass2;
            GameObject modeloModeloNovoInternalGlass3;


            //Embelezamento Eixo
            Vector3 rotacaomodelo;
            // Euler angles in degrees, applied by AjeitaPosicao to every loaded part after it
            // copies the entry point's rotation. Assigning x, y and z one by one is enough for C#
            // definite assignment of the struct before it is passed on.
            rotacaomodelo.x = iniOfModels.Get("modelRotX", 0f);
            rotacaomodelo.y = iniOfModels.Get("modelRotY", 0f);
            rotacaomodelo.z = iniOfModels.Get("modelRotZ", 0f);

           
            // Values are written onto the prefab's Rigidbody. The second argument of each Get is
            // the value passed for a missing key, for example 3500 for mass.
            Rigidbody busRigidBody = Bus.GetComponent<Rigidbody>();
            busRigidBody.mass = iniOfPhysics.Get("rigidbody_mass", 3500f);
            busRigidBody.drag = iniOfPhysics.Get("rigidbody_drag", 0f);
            busRigidBody.angularDrag = iniOfPhysics.Get("rigidbody_angularDrag", 0f);

            // Driving parameters for the movement script. The defaults are passed as integer
            // literals, unlike the float defaults used for the Rigidbody and the collider.
            VeiculoSimples novobusScriptRigidMove = Bus.GetComponent<VeiculoSimples>();
            novobusScriptRigidMove.torque = iniOfPhysics.Get("mepcontrol_torque", 2500);
            novobusScriptRigidMove.estabilidadeForca = iniOfPhysics.Get("mepcontrol_stable_force", 1500);
            novobusScriptRigidMove.estabilidadeXvel = iniOfPhysics.Get("mepcontrol_stable_xvel", 1000);

            // The body's box collider is sized from the physics ini. Center and size are in the
            // bus's local space, and the defaults give a one-unit cube at the bus origin.
            BoxCollider busBoxCollider = Bus.GetComponent<BoxCollider>();

            busBoxCollider.center = new Vector3(
                iniOfPhysics.Get("boxCollider_centerPosX", 0f),
                iniOfPhysics.Get("boxCollider_centerPosY", 0f),
                iniOfPhysics.Get("boxCollider_centerPosZ", 0f)
            );

            busBoxCollider.size = new Vector3(
                iniOfPhysics.Get("boxCollider_sizeX", 1f),
                iniOfPhysics.Get("boxCollider_sizeY", 1f),
                iniOfPhysics.Get("boxCollider_sizeZ", 1f)
            );




            // This one string variable is reused for every part below. Each part follows the same
            // pattern: read its key from the models ini, join it to the mod folder, and load it
            // only when that path names an existing file.
            string fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBase","");



            // File.Exists returns false for a directory or a path that does not exist, so a part
            // the mod leaves out is skipped rather than passed to the OBJ loader.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                // LoadOBJFile returns a new GameObject for the mesh. AjeitaPosicao then aligns it
                // with the entry point, applies the model rotation and parents it under the bus.
                modeloNovoBase = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoBase, entryPoint, rotacaomodelo, Bus);
            }
            


            // Base models two to five are extra body meshes and get exactly the same placement as
            // the first. Splitting a body across files changes nothing in how the parts are
            // positioned.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBase2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoBase2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoBase2, entryPoint, rotacaomodelo, Bus);
            }


            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBase3","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoBase3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoBase3, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBase4","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoBase4 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoBase4, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBase5","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoBase5 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoBase5, entryPoint, rotacaomodelo, Bus);
            }

            // Front-left wheel. Each wheel block fills one slot of the movement script's MeshRodas
            // and ColisorRodas arrays, so both arrays must hold at least four elements. The slots
            // are 0 FL, 1 FR, 2 RL and 3 RR.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelWheelFL","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoWheelFL = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoWheelFL, entryPoint, rotacaomodelo, Bus);
                // Wheel centre in the bus's local space, read from the models ini rather than the
                // physics ini. The same point is used for both the visual pivot and the collider
                // object.
                Vector3 rodaFLCenterTest = new Vector3(
                    iniOfModels.Get("modelWheelFL_centerPosX", 0f),
                    iniOfModels.Get("modelWheelFL_centerPosY", 0f),
                    iniOfModels.Get("modelWheelFL_centerPosZ", 0f)
                );

                // Empty pivot placed at the wheel centre. The wheel mesh is moved into it below,
                // so the transform held in MeshRodas rotates around its mesh origin while the
                // pivot marks the axle point.
                pivoRodaFL = new GameObject();
                pivoRodaFL.transform.parent = Bus.transform;
                pivoRodaFL.transform.localPosition = rodaFLCenterTest;


                // The mesh transform itself is stored, not the pivot. The movement script
                // therefore receives the OBJ root that now sits under the pivot.
                Bus.GetComponent<VeiculoSimples>().MeshRodas[0] = modeloNovoWheelFL.transform;
                // Changing the parent keeps the mesh's world pose, so the wheel stays where
                // AjeitaPosicao put it. With an unrotated bus and a centre of (0.9, 0.5, 4.2), the
                // mesh ends up at local (-0.9, -0.5, -4.2) inside the pivot.
                modeloNovoWheelFL.transform.parent = pivoRodaFL.transform;


                // The collider gets its own GameObject, a sibling of the pivot under the bus, at
                // the same local centre. Moving the visual mesh therefore never moves the
                // collider.
                GameObject wheelFLColisor;
                wheelFLColisor = new GameObject();
                wheelFLColisor.transform.parent = Bus.transform;
                wheelFLColisor.transform.localPosition = rodaFLCenterTest;
                wheelFLColisor.AddComponent<WheelCollider>();

                // Reads back the WheelCollider just added, so it can be registered with the
                // movement script and tuned from the physics ini.
                WheelCollider colisorRodaFL = wheelFLColisor.GetComponent<WheelCollider>();


                // Stored in the same slot index as the matching mesh, keeping MeshRodas[i] and
                // ColisorRodas[i] paired for the same wheel.
                Bus.GetComponent<VeiculoSimples>().ColisorRodas[0] = colisorRodaFL;
                // Axle code 0x1, which is 1, selects the axle1_ keys in the physics ini for this
                // front wheel.
                AjustaWheelCollider(physPathFile, colisorRodaFL, 0x1);

            }

            // Front-right wheel. It has the same steps as front-left, with slot 1 in both arrays
            // and the front axle settings.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelWheelFR","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoWheelFR = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoWheelFR, entryPoint, rotacaomodelo, Bus);
                Vector3 rodaFRCenterTest = new Vector3(
                    iniOfModels.Get("modelWheelFR_centerPosX", 0f),
                    iniOfModels.Get("modelWheelFR_centerPosY", 0f),
                    iniOfModels.Get("modelWheelFR_centerPosZ", 0f)
                );

                pivoRodaFR = new GameObject();
                pivoRodaFR.transform.parent = Bus.transform;
                pivoRodaFR.transform.localPosition = rodaFRCenterTest;

                Bus.GetComponent<VeiculoSimples>().MeshRodas[1] = modeloNovoWheelFR.transform;
                modeloNovoWheelFR.transform.parent = pivoRodaFR.transform;

                GameObject wheelFRColisor;
                wheelFRColisor = new GameObject();
                wheelFRColisor.transform.parent = Bus.transform;
                wheelFRColisor.transform.localPosition = rodaFRCenterTest;
                wheelFRColisor.AddComponent<WheelCollider>();



                WheelCollider colisorRodaFR = wheelFRColisor.GetComponent<WheelCollider>();


                Bus.GetComponent<VeiculoSimples>().ColisorRodas[1] = colisorRodaFR;
                AjustaWheelCollider(physPathFile, colisorRodaFR, 0x1);



            }

            // Rear-left wheel. It uses slot 2 in both arrays and axle code 0x2, so its suspension
            // and friction come from the axle2_ keys.
            fileDoModelNovo = pastaDoBusMod + iniOfModels.Get("modelWheelRL","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoWheelRL = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoWheelRL, entryPoint, rotacaomodelo, Bus);
                Vector3 rodaRLCenterTest = new Vector3(
                    iniOfModels.Get("modelWheelRL_centerPosX", 0f),
                    iniOfModels.Get("modelWheelRL_centerPosY", 0f),
                    iniOfModels.Get("modelWheelRL_centerPosZ", 0f)
                );

                pivoRodaRL = new GameObject();
                pivoRodaRL.transform.parent = Bus.transform;
                pivoRodaRL.transform.localPosition = rodaRLCenterTest;



                Bus.GetComponent<VeiculoSimples>().MeshRodas[2] = modeloNovoWheelRL.transform;
                modeloNovoWheelRL.transform.parent = pivoRodaRL.transform;



                GameObject wheelRLColisor;
                wheelRLColisor = new GameObject();
                wheelRLColisor.transform.parent = Bus.transform;
                wheelRLColisor.transform.localPosition = rodaRLCenterTest;
                wheelRLColisor.AddComponent<WheelCollider>();

                WheelCollider colisorRodaRL = wheelRLColisor.GetComponent<WheelCollider>();


                Bus.GetComponent<VeiculoSimples>().ColisorRodas[2] = colisorRodaRL;
                // Axle code 0x2 selects the rear values. The two rear wheels share one set of
                // keys, just as the two front wheels do.
                AjustaWheelCollider(physPathFile, colisorRodaRL, 0x2);

                
              

            }

            // Rear-right wheel, slot 3 in both arrays, also tuned with the rear axle settings.
            fileDoModelNovo = pastaDoBusMod + iniOfModels.Get("modelWheelRR", "");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoWheelRR = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoWheelRR, entryPoint, rotacaomodelo, Bus);
                Vector3 rodaRRCenterTest = new Vector3(
                    iniOfModels.Get("modelWheelRR_centerPosX", 0f),
                    iniOfModels.Get("modelWheelRR_centerPosY", 0f),
                    iniOfModels.Get("modelWheelRR_centerPosZ", 0f)
                );

                pivoRodaRR = new GameObject();
                pivoRodaRR.transform.parent = Bus.transform;
                pivoRodaRR.transform.localPosition = rodaRRCenterTest;


                Bus.GetComponent<VeiculoSimples>().MeshRodas[3] = modeloNovoWheelRR.transform;
                modeloNovoWheelRR.transform.parent = pivoRodaRR.transform;


                GameObject wheelRRColisor;
                wheelRRColisor = new GameObject();
                wheelRRColisor.transform.parent = Bus.transform;
                wheelRRColisor.transform.localPosition = rodaRRCenterTest;
                wheelRRColisor.AddComponent<WheelCollider>();

                WheelCollider colisorRodaRR = wheelRRColisor.GetComponent<WheelCollider>();


                Bus.GetComponent<VeiculoSimples>().ColisorRodas[3] = colisorRodaRR;
                AjustaWheelCollider(physPathFile, colisorRodaRR, 0x2);

            }


            // Side windows. Unlike the plain body parts, they are switched to a blended material
            // after placement.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelWindows","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoWindows = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoWindows, entryPoint, rotacaomodelo, Bus);
                // The alpha comes from modelWindows_alpha, with 1 as the fallback. Even at 1 the
                // materials are still switched to fade blending and drawn in the transparent
                // queue.
                AplicaTransparenciaNoObj(modeloNovoWindows, iniOfModels.Get("modelWindows_alpha", 1f));


            }



            // Glass in front of the destination display. It reads its own alpha key, so it can
            // differ from the side windows.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelDestinationDisplayGlass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoDestinationDisplayGlass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoDestinationDisplayGlass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloNovoDestinationDisplayGlass, iniOfModels.Get("modelDestinationDisplayGlass_alpha", 1f));



            }



            // Destination and line displays are only loaded and placed. No material change is
            // made, and no reference is handed to any script here.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelDestinationDisplay","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoDestinationDisplay = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoDestinationDisplay, entryPoint, rotacaomodelo, Bus);
            }



            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLineDisplay","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloNovoLineDisplay = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloNovoLineDisplay, entryPoint, rotacaomodelo, Bus);
            }


            // Right doors come in six positions, 1x1 to 3x2. Each position can have a body, a
            // Glass and a Rain model. Only the Glass model gets transparency; body and Rain are
            // placed like the base models.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x1","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x1, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x1Glass, entryPoint, rotacaomodelo, Bus);
                // Door glass reuses modelWindows_alpha instead of a key of its own, so every door
                // pane shares the side-window alpha.
                AplicaTransparenciaNoObj(modeloRightDoor1x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            // The rain model for this door is loaded and placed with no material or script change.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x1Rain", "");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x1Rain, entryPoint, rotacaomodelo, Bus);
            }


            // Second right-door part at position 1. It has the same body, Glass and Rain triple,
            // and its glass again takes the window alpha.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloRightDoor1x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor1x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor1x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor1x2Rain, entryPoint, rotacaomodelo, Bus);
            }

            // Right door position 2, first part. The pattern is identical to position 1.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x1","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x1Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloRightDoor2x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x1Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x1Rain, entryPoint, rotacaomodelo, Bus);
            }

            // Right door position 2, second part, followed by its glass and rain models.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloRightDoor2x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor2x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor2x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor2x2Rain, entryPoint, rotacaomodelo, Bus);
            }

            // Right door position 3, first part, with matching glass and rain.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x1","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x1Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloRightDoor3x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x1Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x1Rain, entryPoint, rotacaomodelo, Bus);
            }

            // Right door position 3, second part. This is the last of the right-side door models.
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloRightDoor3x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightDoor3x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightDoor3x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightDoor3x2Rain, entryPoint, rotacaomodelo, Bus);
            }

            //LeftDoor1x1

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x1","");



            // Left doors repeat the right-door layout exactly: six positions with body, Glass and
            // Rain. Their glass also reads modelWindows_alpha.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x1Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor1x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x1Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x1Rain, entryPoint, rotacaomodelo, Bus);
            }


            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor1x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor1x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor1x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor1x2Rain, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x1","");



            // Left door position 2, first part. The pattern is the same as the right side.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x1Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor2x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x1Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x1Rain, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x2","");



            // Left door position 2, second part, with its glass and rain models.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor2x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor2x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor2x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor2x2Rain, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x1","");



            // Left door position 3, first part.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x1Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x1Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x1Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor3x1Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x1Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x1Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x1Rain, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x2","");



            // Left door position 3, second part. This is the last door model before the exterior
            // lights.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x2, entryPoint, rotacaomodelo, Bus);
            }
            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x2Glass","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x2Glass = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x2Glass, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloLeftDoor3x2Glass, iniOfModels.Get("modelWindows_alpha", 1f));


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftDoor3x2Rain","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftDoor3x2Rain = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftDoor3x2Rain, entryPoint, rotacaomodelo, Bus);
            }




            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLeftBlinkers","");




            // Left blinkers. Each light block hands a GameObject to a field on
            // CYVEVIAControlesBus, first the OBJ root and then, if it has children, each direct
            // child in turn.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLeftBlinkers = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLeftBlinkers, entryPoint, rotacaomodelo, Bus);
                // The root is assigned first so that the field still refers to something if the
                // loaded object has no children.
                novobusscript.texObjSetasE = modeloLeftBlinkers;
                // Each loop pass overwrites the field, so it ends up holding the last direct child
                // only. For example, with children A and B, the field is B. With no children it
                // stays the root.
                foreach (Transform item in modeloLeftBlinkers.transform)
                {
                    novobusscript.texObjSetasE = item.gameObject;
                }


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelRightBlinkers","");



            // Right blinkers, handed to texObjSetasD by the same last-child rule.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloRightBlinkers = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloRightBlinkers, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjSetasD = modeloRightBlinkers;
                foreach (Transform item in modeloRightBlinkers.transform)
                {
                    novobusscript.texObjSetasD = item.gameObject;
                }


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelReverseLights","");




            // Reverse lights, stored in texObjSetasRe, also ending on the last direct child.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloReverseLights = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloReverseLights, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjSetasRe = modeloReverseLights;
                foreach (Transform item in modeloReverseLights.transform)
                {
                    novobusscript.texObjSetasRe = item.gameObject;
                }


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelLowBeam","");




            // Low beam. The field keeps the last child of the loaded model, or the root when it
            // has none.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloLowBeam = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloLowBeam, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjLuzFarolBaixo = modeloLowBeam;
                foreach (Transform item in modeloLowBeam.transform)
                {
                    novobusscript.texObjLuzFarolBaixo = item.gameObject;
                }


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelHighBeam","");




            // High beam. It uses the same overwrite loop as the other lights.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloHighBeam = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloHighBeam, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjLuzFarolAlto = modeloHighBeam;
                foreach (Transform item in modeloHighBeam.transform)
                {
                    novobusscript.texObjLuzFarolAlto = item.gameObject;
                }

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBreakLights","");




            // First brake-light model, stored in texObjSetasFreio.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloBreakLights = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloBreakLights, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjSetasFreio = modeloBreakLights;
                foreach (Transform item in modeloBreakLights.transform)
                {
                    novobusscript.texObjSetasFreio = item.gameObject;
                }


            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBreakLights2","");




            // Second brake-light model. It fills a separate field, so both sets can be referenced
            // at once.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloBreakLights2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloBreakLights2, entryPoint, rotacaomodelo, Bus);
                novobusscript.texObjSetasFreio2 = modeloBreakLights2;
                foreach (Transform item in modeloBreakLights2.transform)
                {
                    novobusscript.texObjSetasFreio2 = item.gameObject;
                }


            }





            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelBusOn","");



            // The bus-on indicator and the cockpit indicator models that follow are only loaded
            // and placed. No script field receives them here.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloBusOn = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloBusOn, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitLeftBlinkers","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitLeftBlinkers = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitLeftBlinkers, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitRightBlinkers","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitRightBlinkers = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitRightBlinkers, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitLowBeam","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitLowBeam = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitLowBeam, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitHighBeam","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitHighBeam = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitHighBeam, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitHandbrake","");



            // Handbrake and stop-request indicators are placed like any other part, with no
            // material or script change.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitHandbrake = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitHandbrake, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitStopRequested","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloCockpitStopRequested = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloCockpitStopRequested, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorStopRequested","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorStopRequested = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorStopRequested, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_Section1","");




            // Interior light groups, three sections plus three per side by the doors. Each is
            // loaded and parented under the bus and nothing more.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_Section1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_Section1, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_Section2","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_Section2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_Section2, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_Section3","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_Section3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_Section3, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_RightDoor1","");




            // Right-door interior light, first of three.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_RightDoor1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_RightDoor1, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_RightDoor2","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_RightDoor2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_RightDoor2, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_RightDoor3","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_RightDoor3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_RightDoor3, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_LeftDoor1","");




            // Left-door interior lights, first of three. They are placed the same way as the
            // right-side ones.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_LeftDoor1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_LeftDoor1, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_LeftDoor2","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_LeftDoor2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_LeftDoor2, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInteriorLights_LeftDoor3","");




            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloInteriorLights_LeftDoor3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloInteriorLights_LeftDoor3, entryPoint, rotacaomodelo, Bus);

            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpitBase","");



            // Cockpit base mesh, followed by the six door buttons. All of them get only the shared
            // placement.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitBase = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitBase, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonRightDoor1","");



            // First right-door cockpit button. The remaining five button blocks below follow the
            // same steps.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonRightDoor1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonRightDoor1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonRightDoor2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonRightDoor2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonRightDoor2, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonRightDoor3","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonRightDoor3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonRightDoor3, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonLeftDoor1","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonLeftDoor1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonLeftDoor1, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonLeftDoor2","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonLeftDoor2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonLeftDoor2, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelCockpit_ButtonLeftDoor3","");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoCockpitButtonLeftDoor3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoCockpitButtonLeftDoor3, entryPoint, rotacaomodelo, Bus);
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInternalGlass1", "");



            // Interior glass panes. Each reads its own alpha key, modelInternalGlassN_alpha, with
            // 1 as the fallback, unlike the door glass, which all share one key.
            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoInternalGlass1 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoInternalGlass1, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloModeloNovoInternalGlass1, iniOfModels.Get("modelInternalGlass1_alpha", 1f));
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInternalGlass2", "");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoInternalGlass2 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoInternalGlass2, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloModeloNovoInternalGlass2, iniOfModels.Get("modelInternalGlass2_alpha", 1f));
            }

            fileDoModelNovo =pastaDoBusMod + iniOfModels.Get("modelInternalGlass3", "");



            if (System.IO.File.Exists(fileDoModelNovo))
            {
                modeloModeloNovoInternalGlass3 = OBJLoader.LoadOBJFile(fileDoModelNovo);
                AjeitaPosicao(modeloModeloNovoInternalGlass3, entryPoint, rotacaomodelo, Bus);
                AplicaTransparenciaNoObj(modeloModeloNovoInternalGlass3, iniOfModels.Get("modelInternalGlass3_alpha", 1f));
            }


            // This child path must exist in the base prefab. Find returns null when it does not,
            // and the next line would then throw before the bus scripts are enabled.
            Transform cameraTrans = Bus.transform.Find("CamPos/CabecaMotorista/containerCamF1/Motorista");

            // Setting the parent keeps the camera's current world pose. After that it moves with
            // the driver-head transform under the new bus.
            Camera.main.transform.parent = cameraTrans.transform;
            // The main camera's orbit component is pointed at the new bus. This is the same Target
            // that the start of the next load will read to disable this bus's scripts.
            Camera.main.GetComponent<MouseOrbitCSHARP>().Target = Bus.transform;
            // Gives the orbit component the driver-seat transform as well, alongside the bus root
            // set just above.
            Camera.main.GetComponent<MouseOrbitCSHARP>().PosicaoCamF1 = cameraTrans.transform;



            Bus.GetComponent<VeiculoSimples>().enabled = true; // o bus precisa ser ativado depois de acertar a camera. Corrige bug ao trocar a camera
            novobusscript.enabled = true; // impede de mover o bus antes da ele ser totalmente carregado e seus scripts inicializados



            //limpa o garbage collector
            System.GC.Collect();




            // The only yield in the method. A zero-second wait resumes on a later frame, and the
            // coroutine then ends because nothing follows.
            yield return new WaitForSeconds(0);
        }
    }






    //aplica transparencia no objeto fornecido
    private void AplicaTransparenciaNaTextura(Transform objetoAlvo, float nivelDaTransparencia)
    {
        // Renderer.materials gives this renderer its own material instances, so the change does
        // not reach other objects sharing the source materials. A missing Renderer makes
        // GetComponent return null and throws, which the caller catches.
        foreach (Material mtrl in objetoAlvo.GetComponent<Renderer>().materials)
        {
            // Sets the Standard shader mode property to its Fade value. That property alone does
            // not change rendering at runtime, which is why the blend, depth and keyword settings
            // below are also written directly.
            mtrl.SetFloat("_Mode", 2);
            // Only alpha changes; red, green and blue are copied from the current colour. For
            // example, with alpha 0.35 a white pane becomes (1, 1, 1, 0.35).
            mtrl.SetColor("_Color", new Color(mtrl.color.r, mtrl.color.g, mtrl.color.b, nivelDaTransparencia));
            // With these two factors, the result is source times alpha plus destination times one
            // minus alpha. At alpha 0.3, 30% of the glass colour is mixed with 70% of what lies
            // behind it.
            mtrl.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            mtrl.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            // Turning off depth writes keeps the glass from hiding objects drawn after it behind
            // the pane.
            mtrl.SetInt("_ZWrite", 0);
            // Only the alpha-blend keyword stays on. The cutout and premultiplied variants are
            // switched off so they do not compete with fade blending.
            mtrl.DisableKeyword("_ALPHATEST_ON");
            mtrl.EnableKeyword("_ALPHABLEND_ON");
            mtrl.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            // 3000 is Unity's Transparent queue. Drawing there, after opaque geometry, lets the
            // blend mix with the bus body already drawn behind the glass.
            mtrl.renderQueue = 3000;

        }
    }


    //isso aqui aplica a transparencia ao objeto e aos seus filhos.
    private void AplicaTransparenciaNoObj(GameObject objetoTransparente, float nivelDaTransparencia = 1)
    {
        // The root is tried first in its own block. OBJ roots may carry no Renderer, and a failure
        // here must not stop the children pass below.
        try
        {
            AplicaTransparenciaNaTextura(objetoTransparente.transform, nivelDaTransparencia);
        }
        catch
        {

        }
        // Only direct children are visited, not deeper descendants. Because the loop sits inside
        // one try, the first child that throws ends the pass, and any later children keep their
        // original materials.
        try
        {

            foreach (Transform item in objetoTransparente.transform)
            {
                AplicaTransparenciaNaTextura(item, nivelDaTransparencia);
            }
        }
        catch
        {

        }

    }

    //aplica posicao básica para cada modelo adicionado
    private void AjeitaPosicao(GameObject modeloNovo, Transform posicaoDeEntrada, Vector3 rotacao, GameObject objetoPai)
    {
        // The world pose is copied from the entry point. The bus was spawned at that same pose, so
        // every part starts at the bus origin.
        modeloNovo.transform.position = posicaoDeEntrada.transform.position;
        modeloNovo.transform.rotation = posicaoDeEntrada.transform.rotation;
        // Transform.Rotate with a Vector3 applies Euler degrees in the part's own local space,
        // after the entry rotation. For example, an entry yaw of 90 plus modelRotY 180 faces the
        // part at 270.
        modeloNovo.transform.Rotate(rotacao);
        // The parent is set last. Changing the parent keeps the world pose just computed, so
        // relative to the bus the part has local position zero and local rotation equal to the
        // model rotation.
        modeloNovo.transform.parent = objetoPai.transform;
    }

    //aplica apenas os valores da wheelCollider
    private void AjustaWheelCollider(string arquivoIniDaFisica, WheelCollider rodaPraAjustar, int eixo)
    {
        // The physics ini is opened again on every call, so four wheels mean four reads of the
        // same file. Axle codes other than 1 or 2 leave the collider with its default settings.
        CYVEVIAIni iniOfPhysics = new CYVEVIAIni(arquivoIniDaFisica);
        //eixo 0x1 eixo dianteiro
        //eixo 0x2 eixo traseiro

        if (eixo == 1)
        {


            // Front-axle body of the wheel. The fallbacks, such as a 0.52 radius, apply when the
            // ini has no axle1_ value.
            rodaPraAjustar.mass = iniOfPhysics.Get("axle1_mass", 50f);
            rodaPraAjustar.radius = iniOfPhysics.Get("axle1_wheelRadius", 0.52f);
            rodaPraAjustar.wheelDampingRate = iniOfPhysics.Get("axle1_wheelDampingRate", 0.25f);
            rodaPraAjustar.suspensionDistance = iniOfPhysics.Get("axle1_suspensionDistance", 0.3f);
            rodaPraAjustar.forceAppPointDistance = iniOfPhysics.Get("axle1_forceAppPointDistance", 0f);

            // suspensionSpring returns a struct copy. Editing the copy changes nothing until it is
            // written back to the collider below.
            JointSpring meuSpring = rodaPraAjustar.suspensionSpring;
            meuSpring.spring = iniOfPhysics.Get("axle1_spring", 35000f);
            meuSpring.damper = iniOfPhysics.Get("axle1_damper", 4500f);
            // targetPosition is the suspension rest point along its travel. The fallback 0.5
            // places it halfway through suspensionDistance, for example 0.15 of the 0.3 default.
            meuSpring.targetPosition = iniOfPhysics.Get("axle1_targetPosition", 0.5f);

            rodaPraAjustar.suspensionSpring = meuSpring;

            // The friction curve is also a struct copy. All five fields are set before the single
            // write-back that applies them to the wheel.
            WheelFrictionCurve meufwdFriction = rodaPraAjustar.forwardFriction;

            // The extremum and asymptote fallbacks describe forward grip: full grip at 0.4 slip,
            // falling to 0.8 of that from 0.8 slip onward.
            meufwdFriction.extremumSlip = iniOfPhysics.Get("axle1_fwdFriction_extremumSlip", 0.4f);
            meufwdFriction.extremumValue = iniOfPhysics.Get("axle1_fwdFriction_extremumValue", 1f);
            meufwdFriction.asymptoteSlip = iniOfPhysics.Get("axle1_fwdFriction_asymptoteSlip", 0.8f);
            meufwdFriction.asymptoteValue = iniOfPhysics.Get("axle1_fwdFriction_asymptoteValue", 0.8f);
            meufwdFriction.stiffness = iniOfPhysics.Get("axle1_fwdFriction_stiffness", 1f);

            rodaPraAjustar.forwardFriction = meufwdFriction;

            // The sideways curve has its own keys and lower slip fallbacks: 0.2 at the peak and
            // 0.5 at the asymptote.
            WheelFrictionCurve meusidewaysFriction = rodaPraAjustar.sidewaysFriction;

            meusidewaysFriction.extremumSlip = iniOfPhysics.Get("axle1_sideFriction_extremumSlip", 0.2f);
            meusidewaysFriction.extremumValue = iniOfPhysics.Get("axle1_sideFriction_extremumValue", 1f);
            meusidewaysFriction.asymptoteSlip = iniOfPhysics.Get("axle1_sideFriction_asymptoteSlip", 0.5f);
            meusidewaysFriction.asymptoteValue = iniOfPhysics.Get("axle1_sideFriction_asymptoteValue", 0.75f);
            meusidewaysFriction.stiffness = iniOfPhysics.Get("axle1_sideFriction_stiffness", 1f);

            // Written back last. Without this assignment the sideways values read above would
            // never reach the collider.
            rodaPraAjustar.sidewaysFriction = meusidewaysFriction;
        }

        // The rear-axle branch mirrors the front one field for field, reading axle2_ keys with the
        // same fallback numbers. The two axles only differ when the ini gives them different
        // values.
        if (eixo == 2)
        {

            rodaPraAjustar.mass = iniOfPhysics.Get("axle2_mass", 50f);
            rodaPraAjustar.radius = iniOfPhysics.Get("axle2_wheelRadius", 0.52f);
            rodaPraAjustar.wheelDampingRate = iniOfPhysics.Get("axle2_wheelDampingRate", 0.25f);
            rodaPraAjustar.suspensionDistance = iniOfPhysics.Get("axle2_suspensionDistance", 0.3f);
            rodaPraAjustar.forceAppPointDistance = iniOfPhysics.Get("axle2_forceAppPointDistance", 0f);

            // Same copy, edit and write-back sequence for the rear suspension spring.
            JointSpring meuSpring = rodaPraAjustar.suspensionSpring;
            meuSpring.spring = iniOfPhysics.Get("axle2_spring", 35000f);
            meuSpring.damper = iniOfPhysics.Get("axle2_damper", 4500f);
            meuSpring.targetPosition = iniOfPhysics.Get("axle2_targetPosition", 0.5f);

            rodaPraAjustar.suspensionSpring = meuSpring;

            // Rear forward friction, edited on a copy and then assigned back to the collider.
            WheelFrictionCurve meufwdFriction = rodaPraAjustar.forwardFriction;

            meufwdFriction.extremumSlip = iniOfPhysics.Get("axle2_fwdFriction_extremumSlip", 0.4f);
            meufwdFriction.extremumValue = iniOfPhysics.Get("axle2_fwdFriction_extremumValue", 1f);
            meufwdFriction.asymptoteSlip = iniOfPhysics.Get("axle2_fwdFriction_asymptoteSlip", 0.8f);
            meufwdFriction.asymptoteValue = iniOfPhysics.Get("axle2_fwdFriction_asymptoteValue", 0.8f);
            meufwdFriction.stiffness = iniOfPhysics.Get("axle2_fwdFriction_stiffness", 1f);

            rodaPraAjustar.forwardFriction = meufwdFriction;

            // Rear sideways friction. It is the final write, after which the collider holds every
            // rear value read from the physics ini.
            WheelFrictionCurve meusidewaysFriction = rodaPraAjustar.sidewaysFriction;

            meusidewaysFriction.extremumSlip = iniOfPhysics.Get("axle2_sideFriction_extremumSlip", 0.2f);
            meusidewaysFriction.extremumValue = iniOfPhysics.Get("axle2_sideFriction_extremumValue", 1f);
            meusidewaysFriction.asymptoteSlip = iniOfPhysics.Get("axle2_sideFriction_asymptoteSlip", 0.5f);
            meusidewaysFriction.asymptoteValue = iniOfPhysics.Get("axle2_sideFriction_asymptoteValue", 0.75f);
            meusidewaysFriction.stiffness = iniOfPhysics.Get("axle2_sideFriction_stiffness", 1f);

            rodaPraAjustar.sidewaysFriction = meusidewaysFriction;
        }
    }
    






}
