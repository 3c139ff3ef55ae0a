// The host's stand-in for a bus scene (the bus part of the scene table): the bus root named after
// the scene, with the scripts, the vehicle physics of its kind and the parts the code finds by
// name or path (CYVEVIAControlesBus.ConfiguraBusaoTemp and ConfiguraPecasComNomesNovos).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static class BusScene
	{
		// The kind of vehicle physics: a "<bus>manual" scene is a Vehicle Physics Pro bus with a
		// manual gearbox; the others take the "new control on automatic buses" option
		// (usarVPPAutomatico, on by default): Vehicle Physics Pro automatic when on, EVP when off.
		public static bool EhVPP(string bus)
		{
			return bus.EndsWith("manual") || CyveviaPrefs.GetInt("usarVPPAutomatico", 1) == 1;
		}

		static readonly string[] Comuns =
		{
			"Cyvevia.CYVEVIAControlesBus", "CYVEVIACtrlPortasPeds", "TrocaItinerario", "carregaSkin",
			"CYVEVIALigaVentoinhaMotor", "PlayerCollision",
		};
		static readonly string[] FisicaEVP =
		{
			"Rigidbody", "EVP.VehicleController", "EVP.VehicleAudioCyvevia", "EVP.VehicleStandardInputCyvevia",
			"CyveviaEVP5AlteraForcaBusao",
		};
		static readonly string[] FisicaVPP =
		{
			"Rigidbody", "VPVehicleController", "VPAudio", "VPStandardInputCyvevia",
			"CyveviaVPAeroSurface", "CyveviaVPPInvertWheelRotation",
		};

		// The scripts of a bus scene of either kind of physics, whatever the option says now.
		internal static Scenes.Root[] TodosOsScripts => new[] { new Scenes.Root("", FisicaVPP), new Scenes.Root("", FisicaEVP), new Scenes.Root("", Comuns) };

		// The parts of the model under meshCompleto/model: the lamps, panel lights, needles, wheel
		// and exhaust the fixed paths name, then one part per name code of the cockpit buttons,
		// windows, hatch, visor, wipers, wet and wiped glass, turnstile and reversing screen, and the
		// two leaves of each right door.
		public static readonly string[] Pecas =
		{
			"lights_ext_common", "lights_int_elec_on", "lights_ext_high_beam", "lights_ext_low_beam",
			"lights_ext_left_blinkers", "lights_ext_right_blinkers", "lights_ext_reverse", "lights_ext_break",
			"lights_int_internal1", "lights_int_internal2", "lights_int_internal3", "lights_int_stop_request",
			"cp_lights_panel", "cp_lights_blinkers_left", "cp_lights_blinkers_right", "cp_lights_battery",
			"cp_lights_handbrake", "cp_lights_low_beam", "cp_lights_high_beam",
			"cp_pnt_speed", "cp_pnt_rpm", "anim_steering_wheel",
			"wheel_fr", "wheel_fl", "wheel_rr", "wheel_rl", "pos_exhaust",
			"AKEYXOFF", "AKEYXON1", "AKEYXON2", "AHBKXON", "AHBKXOFF",
			"AAUDXON", "AAUDXOFF", "AAUNXON", "AAUNXOFF", "AAURXON", "AAURXOFF",
			"AWB1XON", "AWB1XOFF", "AWIPX1", "AWIPX2", "AWIPX3", "ZTWN1", "ZTWC1",
			"AWBKXON1", "AWBKXOFF1", "AWFRXON1", "AWFRXOFF1", "AWDXON1", "AWDXOFF1",
			"AEM1XON1", "AEM1XOFF1", "ASUXON1", "ASUXOFF1", "ATU1", "CAMRE",
			"AR1XON", "AR1XOFF", "AR2XON", "AR2XOFF", "AR3XON", "AR3XOFF",
			"1R1", "1R2", "2R1", "2R2", "3R1", "3R2",
		};

		// The cockpit buttons the bus makes clickable (a button's states at one place), 10 cm
		// across, in a row on the dashboard before the driver's head (CamPos/CabecaMotorista).
		static readonly string[] Botoes = { "AKEYX", "AHBKX", "AAUDX", "AAUNX", "AAURX", "AWB1X", "AR1X", "AR2X", "AR3X" };

		// The bus root and, for a bus started on its own (no map around it), what the map gives a
		// bus: the main camera, the control panel (CyveviaMobileControls) and, with the passenger
		// voices on (somPassageirosComMotorista), the voices (CarregaBusNoInicio makes them).
		public static Scenes.Root[] Roots(string bus)
		{
			bool vpp = EhVPP(bus ?? "");
			var scripts = new List<string>(vpp ? FisicaVPP : FisicaEVP);
			scripts.AddRange(Comuns);
			var roots = new List<Scenes.Root>();
			if (CyveviaMobileControls.instance == null && !string.IsNullOrEmpty(bus))
			{
				roots.Add(new Scenes.Root("Main Camera", "Camera") { Tag = "MainCamera" });
				roots.Add(new Scenes.Root("CyveviaMobileControls", "CyveviaMobileControls"));
				if (CyveviaPrefs.GetInt("somPassageirosComMotorista", 0) == 1)
				{
					roots.Add(new Scenes.Root("vozesPassageiros", "VozesPassageiros"));
				}
			}
			roots.Add(new Scenes.Root(bus, scripts.ToArray()) { Tag = "Player", Setup = go => Monta(go, vpp, bus.EndsWith("manual")) });
			return roots.ToArray();
		}

		// What the bus prefab's Inspector holds: the kind of physics, the body, the air conditioning,
		// the driver's camera post, the model with its named parts and the painted bodywork, and the
		// passengers' doors and places.
		static void Monta(GameObject go, bool vpp, bool manual)
		{
			var bus = go.GetComponent<Cyvevia.CYVEVIAControlesBus>();
			var corpo = go.GetComponent<Rigidbody>();
			corpo.mass = 12000f;
			bus.scriptCarroTipo = vpp ? Cyvevia.CYVEVIAControlesBus.tipoControleCarro.VPPRO : Cyvevia.CYVEVIAControlesBus.tipoControleCarro.EVP5;
			bus.ehCambioManual = manual;
			bus.temArCondicionado = true;
			bus.temCobrador = true;
			bus.corpoRigido = corpo;
			bus.posicaoCamF1 = Filho(go, "CamPos/CabecaMotorista/Motorista").transform;
			Filho(go, "CamPos/Tras");
			GameObject modelo = Filho(go, "meshCompleto/model");
			bus.meshRootPrasCamadas = Filho(go, "meshCompleto");
			foreach (string peca in Pecas)
			{
				Transform t = Filho(modelo, peca).AddComponent<MeshRenderer>().transform;
				int b = System.Array.FindIndex(Botoes, peca.StartsWith);
				if (b >= 0)
				{
					t.localPosition = new Vector3(-0.6f + 0.15f * b, -0.3f, 0.8f);
					t.localScale = Vector3.one * 0.1f;
				}
			}
			// The gear selector's lamps are the model's parts (not objects of their own at the root).
			bus.cambioAAUDXON = Filho(modelo, "AAUDXON").GetComponent<MeshRenderer>();
			bus.cambioAAUDXOFF = Filho(modelo, "AAUDXOFF").GetComponent<MeshRenderer>();
			bus.cambioAAUNXON = Filho(modelo, "AAUNXON").GetComponent<MeshRenderer>();
			bus.cambioAAUNXOFF = Filho(modelo, "AAUNXOFF").GetComponent<MeshRenderer>();
			bus.cambioAAURXON = Filho(modelo, "AAURXON").GetComponent<MeshRenderer>();
			bus.cambioAAURXOFF = Filho(modelo, "AAURXOFF").GetComponent<MeshRenderer>();
			// Three right doors (the front one the way in, the others the way out), the turnstile
			// behind the front door, four seats past it and two standing places before it.
			var portas = go.GetComponent<CYVEVIACtrlPortasPeds>();
			portas.PortasDireitas = new[] { 4f, 0f, -4f }.Select((z, i) =>
			{
				var porta = Filho(go, "portas/porta" + (i + 1)).AddComponent<CYVEVIACadaPortaBus>();
				porta.transform.localPosition = new Vector3(1.3f, 0f, z);
				porta.ehEntrada = i == 0;
				porta.ehSaida = i > 0;
				return porta;
			}).ToArray();
			Filho(go, "catraca").AddComponent<Catraca>().transform.localPosition = new Vector3(0f, 0f, 2f);
			portas.pedsSentados = Enumerable.Range(0, 4).Select(i => Lugar(go, "sentado" + i, new Vector3(-0.8f, 0f, -1f - 1.5f * i), false)).ToArray();
			portas.pedsEmPe = Enumerable.Range(0, 2).Select(i => Lugar(go, "emPe" + i, new Vector3(-0.3f, 0f, 3f - i), true)).ToArray();
			go.GetComponent<carregaSkin>().pecasPraMudarSkin = new Renderer[] { Filho(modelo, "lataria").AddComponent<MeshRenderer>() };
			if (vpp)
			{
				go.GetComponent<CyveviaVPAeroSurface>().rb = corpo;
				var rodas = new List<VPWheelCollider>();
				foreach (string roda in new[] { "WC_FR", "WC_FL", "WC_RR", "WC_RL" })
				{
					rodas.Add(Filho(go, "Wheels/" + roda).AddComponent<VPWheelCollider>());
				}
				go.GetComponent<CyveviaVPPInvertWheelRotation>().wheelColliders = rodas.ToArray();
			}
		}

		static Transform Lugar(GameObject bus, string nome, Vector3 onde, bool antesDaCatraca)
		{
			GameObject lugar = Filho(bus, "lugares/" + nome);
			lugar.transform.localPosition = onde;
			lugar.AddComponent<lugarNoBusao>().ehAntesDaCatraca = antesDaCatraca;
			return lugar.transform;
		}

		// Resources "cobrador": the conductor InstanciaCobrador puts at posCobrador, with his voice
		// (a placeholder clip of a second in each of his sound lists).
		internal static void Cobrador()
		{
			GameObject go = Host.NewAsset("cobrador");
			var fala = go.AddComponent<cobradorFala>();
			Filler.Fill(fala);
			fala.sonsCobradorFechouBarulhos = new[] { AudioClip.Create("barulho", 44100, 1, 44100, false) };
			fala.sonsCobradorFechouVozesMulher = new[] { AudioClip.Create("vozMulher", 44100, 1, 44100, false) };
			fala.sonsCobradorFechouVozesHomem = new[] { AudioClip.Create("vozHomem", 44100, 1, 44100, false) };
			Host.RegisterResource("cobrador", go);
		}

		// The child at the path under the object, made where missing.
		public static GameObject Filho(GameObject pai, string caminho)
		{
			Transform t = pai.transform;
			foreach (string nome in caminho.Split('/'))
			{
				Transform c = t.Find(nome);
				if (c == null)
				{
					c = new GameObject(nome).transform;
					c.SetParent(t, false);
				}
				t = c;
			}
			return t.gameObject;
		}
	}
}
