/*
 * Runs the bus controller's one-time setup in Start. It picks up the physics, audio and input
 * components for the physics package that scriptCarroTipo selects, and applies driver-aid and
 * gearbox settings. It records the starting poses of the gauges, wheel suspensions and animated
 * parts, then sets the initial ignition state. EVP5 switches that state at once, while VPPRO
 * replays it over several seconds in the LigaDesligaVPPNoInicio coroutine.
 * AjeitaPecasAnimadasNoInicio restores windows, hatches and the sun visor from per-object
 * preference keys that SalvaPecasAnimadasAoSair writes. Most steps sit in their own empty
 * try/catch, so a missing reference skips that step and setup continues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Cyvevia {
public partial class CYVEVIAControlesBus : MonoBehaviour
{
	void Start(){
		// Start runs once per component, so the Inspector value is halved exactly once; for
		// example 1.0 becomes 0.5.
		intervaloDasSetas *= 0.5f;

		if(scriptCarroTipo == tipoControleCarro.EVP5){
			try{  scriptDirigivel = GetComponent<EVP.VehicleController>();  }catch{}
			try{
				scriptAudio = GetComponent<EVP.VehicleAudioCyvevia>();
				if(scriptAudio != null){
					try{
						// When a realistic engine sound component (scriptRES) is present, the EVP
						// engine audio sources on this object and its children are muted so only
						// one engine sound plays; without it the realistic-sound option is
						// switched off.
						if(scriptRES != null){
							
							foreach(EVP.VehicleAudioCyvevia audio in GetComponentsInChildren<EVP.VehicleAudioCyvevia>()){
								audio.engine.audioSource.enabled = false;
							}
						} else {
							useRealisticSoundScript = false;
						}
					}catch{}
				}
			}catch{}
			try{  scriptInput = GetComponent<EVP.VehicleStandardInputCyvevia>();  }catch{}
		}
		if(scriptCarroTipo == tipoControleCarro.VPPRO){

			/** ANTILOCK/TRACTION/STABILITY/SPIN **/
			try{
				// An already assigned controller is kept; only an empty field is filled from this
				// GameObject.
				if(scriptDirigivelVP == null){
					scriptDirigivelVP = GetComponent<VPVehicleController>();
				}
			}catch{}
			/**
			 * ANTILOCK	- ABS
			 * TRACTION - TC (TRACTION COTROL)
			 * STABILITY - SC (STABILITY CONTROL)
			 * SPIN - ASR (ANTI SPIN REGULATION) 
			 */
			try{
				// All four aids are set inside one try, so a null scriptDirigivelVP skips them and
				// also the traction controller copy below.
				scriptDirigivelVP.antiLock.enabled = MEPCONTROL.usarABS;
				scriptDirigivelVP.tractionControl.enabled = MEPCONTROL.usarTCS;
				scriptDirigivelVP.stabilityControl.enabled = MEPCONTROL.usarESC;
				scriptDirigivelVP.antiSpin.enabled = MEPCONTROL.usarASR;

				// When the traction vehicle controller is used and assigned, it gets the same four
				// settings so both controllers agree.
				if(usarScriptDirigivelTracao && scriptDirigivelVPTracao != null){
					//VP ligado na tração//
					scriptDirigivelVPTracao.antiLock.enabled = MEPCONTROL.usarABS;
					scriptDirigivelVPTracao.tractionControl.enabled = MEPCONTROL.usarTCS;
					scriptDirigivelVPTracao.stabilityControl.enabled = MEPCONTROL.usarESC;
					scriptDirigivelVPTracao.antiSpin.enabled = MEPCONTROL.usarASR;
				}
			}catch{}

			try{
				scriptAudioVP = GetComponent<VPAudio>();
				// With the realistic sound option on and scriptRES present, the seven VPAudio
				// engine sources are muted in favour of scriptRES; if scriptRES is missing the
				// option is turned off instead. With the option off, any scriptRES component is
				// destroyed.
				if(useRealisticSoundScript){
					if(scriptAudioVP){
						if(scriptRES != null){
							scriptAudioVP.engine.audioSource.enabled = false;
							scriptAudioVP.engine.audioSource1.enabled = false;
							scriptAudioVP.engine.audioSource2.enabled = false;
							scriptAudioVP.engine.audioSource3.enabled = false;
							scriptAudioVP.engine.audioSource4.enabled = false;
							scriptAudioVP.engine.audioSource5.enabled = false;
							scriptAudioVP.engine.audioSource6.enabled = false;
						} else {
							useRealisticSoundScript = false;
						}
					}
				}else{
					if(scriptRES != null){
						Destroy(scriptRES);
					}
				}
			}catch{}

			try{  scriptInputVP = GetComponent<VPStandardInputCyvevia>();  }catch{}

			//PEGA O VEHICLE BASE DO VEICULO//
			try{
				// vpBase comes from the controller that drives the vehicle: the traction
				// controller when usarScriptDirigivelTracao is set, otherwise the main one.
				if(usarScriptDirigivelTracao){
					vpBase = scriptDirigivelVPTracao.GetComponent<VehiclePhysics.VehicleBase>();
				} else {
					vpBase = scriptDirigivelVP.GetComponent<VehiclePhysics.VehicleBase>();
				}
			}catch{}
			/**
			 * ARRUMANDO A MARCHA UTILIZADA NOS VPP
			 */
			if(!ehMod){
				bool semiAutomaticManual = false;
				// Gearbox setup is skipped for mods. A manual bus gets a manual gearbox, a bus
				// that is neither manual nor flagged ehSoAutomatico is switched to automatic here,
				// and an ehSoAutomatico bus keeps the gearbox it was built with.
				if(ehCambioManual){
					scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Manual;
					if(semiAutomaticManual){
						//AUTOMATICO - FRICTION x CONVERSOR DE TORQUE
						scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.DiskFriction;
					} else {
						scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
					}
				} else if(!ehSoAutomatico){
					scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Automatic; //AUTOMÁTICO X MANUAL X SEMIAUTOMATICO
					scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter; //CONVERSOR DE TORQUE AUTOMATICO
					try{
						// The helper component holds the automatic gearbox tuning; an existing
						// helper is reused with its own values, and only a newly added one gets
						// shift points derived from PNRPMmaxRPM.
						CyveviaAlteraVPPManualPraAutomatico helper = GetComponent<CyveviaAlteraVPPManualPraAutomatico>();
						if(helper == null){
							helper = gameObject.AddComponent<CyveviaAlteraVPPManualPraAutomatico>();
							// Example: PNRPMmaxRPM 2500 gives a downshift at 1000 and an upshift
							// at 2125 RPM; with PNRPMmaxRPM 0 both come out as 0 and fall back to
							// 1500 and 2600.
							helper.gearDownRPM = PNRPMmaxRPM * 0.4f;
							helper.gearUpRPM = PNRPMmaxRPM * 0.850f;
							if(helper.gearDownRPM <= 1){
								helper.gearDownRPM = 1500f;
							}
							if(helper.gearUpRPM <= 1){
								helper.gearUpRPM = 2600f;
							}
						}
						if(helper != null){
							// Every automatic gearbox parameter is copied from the helper into the
							// VPP controller, so tuning changes belong on the helper component.
							scriptDirigivelVP.clutch.lockRpm = helper.clutchLockRPM;
							scriptDirigivelVP.clutch.lockRatioBias = helper.clutchRatioBias;
							scriptDirigivelVP.gearbox.forwardGearRatios = helper.fwdGearRatios;
							scriptDirigivelVP.gearbox.reverseGearRatios = helper.revGearRatios;
							scriptDirigivelVP.gearbox.automaticTransitionTime = helper.gearTransitionTime;
							scriptDirigivelVP.gearbox.automaticShiftInterval = helper.shiftInterval;
							scriptDirigivelVP.gearbox.automaticGearDownRevs = helper.gearDownRPM;
							scriptDirigivelVP.gearbox.automaticGearUpRevs = helper.gearUpRPM;
							scriptDirigivelVP.gearbox.automaticStartGear = helper.startGear;
							scriptDirigivelVP.gearbox.auto2ndGearMinSpeed = helper.nextGearMinSpeed;
						}
					}catch{
						Debug.LogError("falhou ao configurar o automatico do vpp");
					}
				}
			}
		}

		/** se nao  tiver imagem do taxímetro ligado, pode usar a do taximetro desligado,
		 *  deixando ele aceso, ou pode deixar de preferencia a imagem com fundo branco sendo usada **/
		try{
			if(imgFundoPainelAceso == null && imgPainelAceso != null){
				imgFundoPainelAceso = imgPainelAceso;
			}
		}catch{}

		// Start runs once, so the configured limit is raised by 2 just once; for example 80
		// becomes 82.
		speedLimit += 2f;

		AcertaUltimaPosicao();
		LoadBancoPosicoes();

		if(!terceirizarAnimacoes){
			/** PEGAS AS ROTAÇÕES INICIAIS DOS PONTEIROS **/
			try{
				// The rest, maximum and midpoint rotations of the speed and RPM needles are
				// captured from the scene as reference poses. Each gauge has its own try, so a
				// missing part on one gauge leaves the other gauge intact.
				rotLocalPntVelocidadeStart = transformPntVelocidade.localRotation;
				rotLocalPntVelocidadeMaximo = pntVelocidadeMax.transform.localRotation;
				rotLocalPntVelocidadeMid = pntVelocidadeMeio.transform.localRotation;
			}catch{}

			try{
				rotLocalPntRPMStart = transformPntRPM.localRotation;
				rotLocalPntRPMMaximo = pntRPMMax.transform.localRotation;
				rotLocalPntRPMMid = pntRPMMeio.transform.localRotation;
			}catch{}
		}

		if(usarMultiSomFreoPisada){
			// Multiple brake-pedal samples stay enabled only when the stored preference is 0,
			// which is also the default; a stored 1 switches to the single sample.
			usarMultiSomFreoPisada = CyveviaPrefs.GetInt("tgUsarFreioSimplesBT5",0) == 0;
		}

		if(!ehMod){
			CriaOsAudioSources();
		}
		
		try{
			if(scriptCarroTipo == tipoControleCarro.EVP5){
				/** DIZ QUE COMEÇA SEM BUS LIGADO **/
				scriptMobileControls.DesativaBotoesLigaDesligaMotor();

				// EVP5 applies the start state immediately: either powered with NDR 1 and the
				// handbrake off, or unpowered with NDR 0 and the handbrake on.
				if(MEPCONTROL.iniciarComBusLigadoEngatado){
					/** COMEÇAM LIGADOS E ENGATADOS **/
					onibusLigado = true;
					motorLigado = true;
					NDR = 1;
					freioDeMaoAtivado = false;
					LigaDesligaOnibus();
				} else {
					onibusLigado = false;
					motorLigado = false;
					NDR = 0;
					freioDeMaoAtivado = true;
				}
			}else{
				// VPPRO always starts unpowered with the handbrake on and lets the coroutine
				// replay the start-up clicks; NDR is left as it is for a manual gearbox.
				onibusLigado = false;
				motorLigado = false;
				if(!ehCambioManual){
					NDR = 0;//<- SO SETA COMO 0 SE NAO FOR DE CAMBIO MANUAL
				}
				freioDeMaoAtivado = true;
				StartCoroutine(LigaDesligaVPPNoInicio());
			}

			// The signs follow onibusLigado as set just above; the whole block shares one try, so
			// an exception earlier in it skips this call.
			scriptLetreiro.LigaDesligaLetreiros(onibusLigado);
		}catch{}

		//controle de temperatura interna
		scriptVoz = (VozesPassageiros)FindObjectOfType(typeof(VozesPassageiros));
		if(scriptVoz == null){
			temScriptVoz = false;
		} else {
			temScriptVoz = true;
		}

		if(!terceirizarAnimacoes){
			AjeitaPecasAnimadasNoInicio();

			//Liga Desliga as rodas normais pra melhor desempenho
			if(MEPCONTROL.usarBusLite){
				DesativaAnimacoes();
			}

			/** ar cond **/
			if(temArCondicionado){
				// The natural cabin temperature starts 3 degrees above the outside value, for
				// example 25 outside gives 28 inside, and the current reading starts at that
				// value.
				temperaturaInternaNatural = MEPCONTROL.temperaturaExterna +3f;
				temperaturaInterna = temperaturaInternaNatural;
			}
		}

		/**Inicializa Colisores das rodas **/
		if(wcL1){  wcl1y = wcL1.suspensionDistance;  }
		// Each wheel collider's configured suspension distance is stored as its starting value;
		// unassigned colliders are skipped.
		if(wcL2){  wcl2y = wcL2.suspensionDistance;  }
		if(wcL3){  wcl3y = wcL3.suspensionDistance;  }
		if(wcL4){  wcl4y = wcL4.suspensionDistance;  }
		if(wcR1){  wcr1y = wcR1.suspensionDistance;  }
		if(wcR2){  wcr2y = wcR2.suspensionDistance;  }
		if(wcR3){  wcr3y = wcR3.suspensionDistance;  }
		if(wcR4){  wcr4y = wcR4.suspensionDistance;  }


		try{
			// With effects enabled, each bus light reaches twice as far, for example a range of 10
			// becomes 20; a null entry throws and ends the loop.
			if(MEPCONTROL.TahUsandoEfeitos()){
				foreach(Light l in luzesDoBusao){
					l.range *= 2f;
				}
			}
		}catch{}

		if(!ehMod){
			InstanciaCobrador();
		}

		try{
			// The scraping-brake sound counts as present only when its source has a clip; a null
			// source leaves the flag unchanged.
			temSomFreioRaspando = ASsomFreioRaspando.clip != null;
		}catch{}

		temTransformVolante = transformVolante != null;
		animarFumacaEscapamento = fumacaEscapamento != null;
		// Exhaust smoke is animated only when a smoke object exists and player particles are
		// allowed; otherwise the object is destroyed and the flag cleared.
		if(animarFumacaEscapamento && MEPCONTROL.usarParticulasJogador == false){
			Destroy(fumacaEscapamento.gameObject);
			animarFumacaEscapamento = false;
		}

		CyveviaMobileControls.instance.AlteraControleAgora();
	}

	/// <summary>
	/// Replays the start-up as timed button presses so the VPP vehicle reaches its running state
	/// step by step. With iniciarLigado on (the default) it takes about 4.9 seconds: wait 0.3 s,
	/// electrics on, wait 0.3 s, neutral, wait 0.3 s, hold the start button for 3 s, release and
	/// update the signs, then wait 1 s. With the preference off, only the final 1 s wait runs. Both
	/// preferences are read before the first wait.
	/// </summary>
	IEnumerator LigaDesligaVPPNoInicio(){
		bool ligarBus = CyveviaPrefs.GetInt("iniciarLigado",1) == 1;
		bool ativarFreioDeMao = CyveviaPrefs.GetInt("freioEstacionamento",1) == 1;
		yield return new WaitForSeconds(0.3f); //0,1f pode ser estavel
		if(ligarBus){
			ClicouLigaDesligaOnibus();//LIGA BUS
			yield return new WaitForSeconds(0.3f); //0,1f pode ser estavel
			ClicouMarchaN();//EM NEUTRO MANUAL
			yield return new WaitForSeconds(0.3f); //0,1f pode ser estavel
			// The start button is held by setting its pressed flag true with the stop flag
			// cleared, and both are released after 3 seconds.
			BotaoLigaMotor.botaoLigaMotorTahApertado = true;//LIGA MOTOR
			BotaoDesligaMotor.botaoDesligaMotorTahApertado = false;//NÃO DESLIGA MOTOR
			yield return new WaitForSeconds(3);
			BotaoLigaMotor.botaoLigaMotorTahApertado = false;
			BotaoDesligaMotor.botaoDesligaMotorTahApertado = false;
			scriptLetreiro.LigaDesligaLetreiros(onibusLigado);
		}
		yield return new WaitForSeconds(1f); //0,1f pode ser estavel
		// Start leaves the handbrake on, so one click here releases it when the parking-brake
		// preference is 0.
		if(ativarFreioDeMao == false){
			ClicouFreioDeMao();
		}
		yield return null;
	}

	/** CRIA O COBRADOR COM PREFAB DA PASTA RESOURCES **/
	public void InstanciaCobrador(){
		// A conductor is spawned only when both the global option and this bus's temCobrador allow
		// it; the prefab named cobrador is loaded from Resources and placed exactly on
		// posCobrador.
		if(MEPCONTROL.usarCobrador){
			if(temCobrador){
				try{
					GameObject cobrador = Instantiate(Resources.Load("cobrador")) as GameObject;
					if(cobrador != null){
						cobrador.transform.SetParent(posCobrador);
						cobrador.transform.localPosition = Vector3.zero;
						cobrador.transform.localRotation = Quaternion.identity;
						try{  scriptCobrador = cobrador.GetComponent<cobradorFala>();  }catch{Debug.LogError("Deu ruim ao associar o script do cobrador!");}
					}
				}catch{}
			}
		}
	}

	/** EXIBI VOLANTE **/
	public void MostraEscondeVolante(bool ehPraMostrar){
		// Both steering wheels share one try, so a missing transformVolante also leaves
		// transformVolanteF1 unchanged.
		try{
			transformVolante.gameObject.SetActive(ehPraMostrar);
			transformVolanteF1.gameObject.SetActive(ehPraMostrar);
		}catch{}
	}

	/**animação? novo **/
	private void AjeitaPecasAnimadasNoInicio(){
		// Each flag is read from a key prefixed with this GameObject's name, so differently named
		// buses keep separate states. A missing key reads as 1, which sets the flag true. The
		// flags are set before the Clicou calls below run.
		janelasAWBKabertas = CyveviaPrefs.GetInt(gameObject.name +"_AWBKopen",1) == 1;
		janelasAWFRabertas = CyveviaPrefs.GetInt(gameObject.name +"_AWFRopen",1) == 1;
		janelasAWDabertas = CyveviaPrefs.GetInt(gameObject.name +"_AWDopen",1) == 1;
		tampaoAEM1aberto = CyveviaPrefs.GetInt(gameObject.name +"_AEM1open",1) == 1;
		parasolAtivadoASU = CyveviaPrefs.GetInt(gameObject.name +"_ASUopen",1) == 1;
		ClicouAbrirJanelasAWBK();
		ClicouAbrirJanelasAWFR();
		ClicouAbrirJanelasAWD();
		ClicouAbrirTampoesAEM1();
		ClicouAbrirParasolASU();
		AtualizaSetaAnimada();
		AtualizaChaveIgnicao();
		AtualizaCambioManual();
		AtualizaCambioAutomatico();

		/** SE OS REALISTIC BUS ENGINE SOUND ESTIVEREM DENTRO DA MICHA
		 *  VAI SETA O RPM LIMIT PELO BUSMAXRPM DO AWES **/
		try{
			// The realistic sound's RPM cap uses PNRPMmaxRPM when it is positive, else busMaxRPM
			// when positive, else 3000; for example PNRPMmaxRPM 0 and busMaxRPM 2800 give 2800.
			if(!ehMod){
				if(useRealisticSoundScript){
					if(PNRPMmaxRPM > 0){
						scriptRES.maxRPMLimit = PNRPMmaxRPM;
					} else if(busMaxRPM > 0){
						scriptRES.maxRPMLimit = busMaxRPM;
					}else{
						scriptRES.maxRPMLimit = 3000;
					}
				}
			}
		}catch{}

		//MELHOORIA LIMPADOR DE PARABRISAS
		try{
			if(animarLimpadoresNovoAWIP){
				// Every wiper pose except the first is disabled and index 0 is enabled; for
				// example, with qtdeLimpadoresAnimados 3, entries 1 and 2 are turned off.
				for(int i = 1; i < qtdeLimpadoresAnimados; i++){
					limpadoresAWIP[i].enabled = false;
				}
				limpadoresAWIP[0].enabled = true;
			}
		} catch {}

		try{
			// When the transform is set, the speed needle's starting Euler angles and its material
			// are cached; that material is the one LigaDesligaOnibus lights through
			// MApntVelocidade.
			usarPNSPD = PNSPDtransformPonteiroVelocidade != null;
			if(usarPNSPD){
				PNSPDstartEulerAngles = PNSPDtransformPonteiroVelocidade.localEulerAngles;
				MApntVelocidade = PNSPDtransformPonteiroVelocidade.GetComponent<Renderer>().material;
			}
		}catch{}

		try{
			// Same caching for the RPM needle, which feeds MApntRPM.
			usarPNRPM = PNRPMtransformPonteiroRPM != null;
			if(usarPNRPM){
				PNRPMstartEulerAngles = PNRPMtransformPonteiroRPM.localEulerAngles;
				MApntRPM = PNRPMtransformPonteiroRPM.GetComponent<Renderer>().material;
			}
		}catch{}

		/** CAPACIDADE DE COLOCAR AS RODAS COLLIDERS NOS PARENTS NO RUNTIME **/
		try{
			if(ConfigurarRodasRuntime && !ehMod){
				// Every descendant transform is matched by name. A name containing WL1 or WLL1
				// goes under parentRodaE1, 2 and 3 go to the other left parents, and WR/WRR go to
				// the right ones, each snapped to its parent's origin. Each check has its own try,
				// so one failure does not stop the rest.
				foreach(Transform t in transform.GetComponentsInChildren<Transform>()){
					//ESQUERDA DE FORA
					try{
						if(t.name.Contains("WL1") || t.name.Contains("WLL1")){
							if(parentRodaE1 != null){
								t.SetParent(parentRodaE1);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
					//ESQUERDA DO MEIO
					try{
						if(t.name.Contains("WL2") || t.name.Contains("WLL2")){
							if(parentRodaE2 != null){
								t.SetParent(parentRodaE2);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
					//ESQUERDA DO EIXO DO FUNDO
					try{
						if(t.name.Contains("WL3") || t.name.Contains("WLL3")){
							if(parentRodaE3 != null){
								t.SetParent(parentRodaE3);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
					//DIREITA DE FORA
					try{
						if(t.name.Contains("WR1") || t.name.Contains("WRR1")){
							if(parentRodaD1 != null){
								t.SetParent(parentRodaD1);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
					//DIREITA DO MEIO
					try{
						if(t.name.Contains("WR2") || t.name.Contains("WRR2")){
							if(parentRodaD2 != null){
								t.SetParent(parentRodaD2);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
					//DIREITA DO FUNDO
					try{
						if(t.name.Contains("WR3") || t.name.Contains("WRR3")){
							if(parentRodaD3 != null){
								t.SetParent(parentRodaD3);
								t.localPosition = Vector3.zero;
							}
						}
					}catch{}
				}
			}
		}catch{}

		try{
			// When the lite wheel WLL1 is found, the double-letter lite wheels are shown only in
			// bus lite mode and the normal wheels only outside it, so one wheel of each pair is
			// visible whenever both are found.
			if(parentRodaE1.Find("WLL1") != null){
			try{  parentRodaE1.Find("WLL1").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaE2.Find("WLL2").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaE3.Find("WLL3").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD1.Find("WRR1").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD2.Find("WRR2").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD3.Find("WRR3").gameObject.SetActive(MEPCONTROL.usarBusLite);  }catch{}

			try{  parentRodaE1.Find("WL1").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaE2.Find("WL2").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaE3.Find("WL3").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD1.Find("WR1").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD2.Find("WR2").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			try{  parentRodaD3.Find("WR3").gameObject.SetActive(!MEPCONTROL.usarBusLite);  }catch{}
			}
		}catch{}
	}

	/** SALVA AS ULTIMAS POSIÇÕES DAS PECAS ANIMADAS, COMANDADAS PELOS CLIQUES/GATILHOS **/
	private void SalvaPecasAnimadasAoSair(){
		// Stores 0 for an open part and 1 for a closed one, under the same per-name keys that
		// AjeitaPecasAnimadasNoInicio reads, then calls SaveNow.
		if(janelasAWBKabertas){
			CyveviaPrefs.SetInt(gameObject.name +"_AWBKopen",0);
		} else {
			CyveviaPrefs.SetInt(gameObject.name +"_AWBKopen",1);
		}
		if(janelasAWFRabertas){
			CyveviaPrefs.SetInt(gameObject.name +"_AWFRopen",0);
		} else {
			CyveviaPrefs.SetInt(gameObject.name +"_AWFRopen",1);
		}
		if(janelasAWDabertas){
			CyveviaPrefs.SetInt(gameObject.name +"_AWDopen",0);
		} else {
			CyveviaPrefs.SetInt(gameObject.name +"_AWDopen",1);
		}
		if(tampaoAEM1aberto){
			CyveviaPrefs.SetInt(gameObject.name +"_AEM1open",0);
		} else {
			CyveviaPrefs.SetInt(gameObject.name +"_AEM1open",1);
		}
		if(parasolAtivadoASU){
			CyveviaPrefs.SetInt(gameObject.name +"_ASUopen",0);
		} else {
			CyveviaPrefs.SetInt(gameObject.name +"_ASUopen",1);
		}
		CyveviaPrefs.SaveNow();
	}
}
}
