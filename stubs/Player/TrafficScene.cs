// The host's stand-in for the traffic part of a map scene and its prefabs: the vehicle models of the
// map's AI sets (the Resources prefabs MEPCONTROL.Awake instantiates), the pedestrian and cyclist
// models the traffic controller loads, the scenery people, the pbc skin, and a small layout: a street
// of car waypoints and a walkway of pedestrian waypoints with their spawn points, a bus stop with
// waiting places, a three-section traffic light and the parked-car pool.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class TrafficScene
	{
		// Runs after the scene table's own handler (subscribe after Scenes.Install).
		public static void Install()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
			SceneManager.sceneLoaded += OnSceneLoaded;
			SkinPbc();
		}

		// The player's built-in pbc skin, which the traffic controller's Awake loads to paint the AI pbc
		// buses: registered ahead of the map load (at the start and at every scene load).
		static void SkinPbc()
		{
			Host.RegisterResource("onibus/pbc/skins/" + CyveviaPrefs.GetString("skin", "default"), new Texture2D(1, 1) { name = "skin pbc" });
		}

		static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			SkinPbc();
			if (Scenes.Kind(scene.name) != "map")
			{
				return;
			}
			try
			{
				Build();
			}
			catch (Exception e)
			{
				Host.Log?.Invoke("Player: traffic of " + scene.name + " failed: " + e.GetType().Name + ": " + e.Message);
			}
		}

		static GameObject Model(string name, string tag, params Type[] scripts)
		{
			GameObject go = Host.NewAsset(name);
			go.tag = tag;
			foreach (Type t in scripts)
			{
				go.AddComponent(t);
			}
			return go;
		}

		static void Build()
		{
			// The AI sets' models (their slots are in the scene now, their pools fill at the first frame).
			if (MEPAI_VehicleSlots.instance != null)
			{
				MEPAI_VehicleSlots.instance.carros = new[] { Model("carroAI", "AIBus", typeof(NovoAI_SegueWaypoint), typeof(BoxCollider)) };
				MEPAI_VehicleSlots.instance.carrosEstacionados = new[] { Model("carroEstacionado", "Untagged", typeof(BoxCollider)) };
			}
			if (MEPAI_BusesSlots.instance != null)
			{
				GameObject bus = Model("onibusAI", "AIBus", typeof(MEPAI_Bus), typeof(NovoAI_SegueWaypoint), typeof(BoxCollider), typeof(TrocaSkin_AI));
				var lataria = new GameObject("lataria").AddComponent<MeshRenderer>();
				lataria.transform.SetParent(bus.transform);
				bus.GetComponent<TrocaSkin_AI>().nomeDoOnibusAI = "pbc";
				bus.GetComponent<TrocaSkin_AI>().pecasPraMudarSkin = new Renderer[] { lataria };
				MEPAI_BusesSlots.instance.onibusDireita = new[] { bus };
			}
			string[] peds = { "Civilian_Female01", "Civilian_Male03", "Civilian_Male04", "Security_officer_Male01", "low/low1", "low/low2" };
			string[] pessoas = Enumerable.Range(1, 10).SelectMany(i => new[] { "Girl0" + i.ToString("00"), "Man0" + i.ToString("00") }).ToArray();
			// A pedestrian prefab is a stop passenger (walker script, Passageiros); the walker pool swaps
			// those for the walkway script.
			foreach (string p in peds.Concat(pessoas.Select(n => "novos/" + n)))
			{
				GameObject ped = Model(p.Substring(p.LastIndexOf('/') + 1), "CYVEVIAPeds", typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody),
					typeof(PedsCYVEVIASegueWayPoint), typeof(Passageiros));
				ped.GetComponent<PedsCYVEVIASegueWayPoint>().speed = 1.2f;
				Host.RegisterResource("pedsAI/" + p, ped);
			}
			foreach (string p in pessoas)
			{
				Host.RegisterResource("pessoasParadas/" + p, Model(p, "Untagged", typeof(Animator)));
			}
			for (int i = 0; i < 6; i++)
			{
				GameObject ciclista = Model("ciclista" + i, "CYVEVIAPeds", typeof(PedsCYVEVIASegueWayPointCiclista));
				var c = ciclista.GetComponent<PedsCYVEVIASegueWayPointCiclista>();
				c.roda1 = new GameObject("roda1").transform;
				c.roda2 = new GameObject("roda2").transform;
				c.roda1.SetParent(ciclista.transform);
				c.roda2.SetParent(ciclista.transform);
				Host.RegisterResource("pedsAI/ciclistas/ciclista" + i, ciclista);
			}

			// The player's bus starts at the origin heading +z. "rua": the AI lane beside it (x -3), from
			// 300 m ahead back past the start, with the car and bus spawn points on its first waypoint;
			// "calcada": the walkway (x -8) from 200 m ahead, each waypoint pointing at the next, with the
			// walkers' and cyclists' spawn points on the first (the camera is within their spawn distances).
			var rua = new GameObject("rua").transform;
			foreach (int z in new[] { 300, 200, 100, 0, -100 })
			{
				var w = new GameObject("w" + z).transform;
				w.position = new Vector3(-3, 0, z);
				w.SetParent(rua);
			}
			Spawner(rua.GetChild(0), MEPAI_Spawner.TipoSpawn.Carro);
			Spawner(rua.GetChild(0), MEPAI_Spawner.TipoSpawn.Onibus).intervaloPraSpawn = 8f;
			var calcada = new GameObject("calcada").transform;
			PedsCYVEVIAWayPoint anterior = null;
			foreach (int z in new[] { 200, 150, 100, 50, 0 })
			{
				var p = new GameObject("p" + z).AddComponent<PedsCYVEVIAWayPoint>();
				p.transform.position = new Vector3(-8, 0, z);
				p.transform.SetParent(calcada);
				if (anterior != null)
				{
					anterior.nextWayPoint = p.transform;
				}
				anterior = p;
			}
			Spawner(calcada.GetChild(0), MEPAI_Spawner.TipoSpawn.Pedestre);
			Spawner(calcada.GetChild(0), MEPAI_Spawner.TipoSpawn.Ciclista);

			// "ponto": the bus stop on the bus's right 40 m ahead, its trigger tagged as the bus looks it
			// up, and four waiting places along the kerb.
			var ponto = new GameObject("ponto") { tag = MEPAI_Traffic_System_Controller.strTagPonto };
			ponto.transform.position = new Vector3(4, 0, 40);
			var area = ponto.AddComponent<BoxCollider>();
			area.isTrigger = true;
			area.size = new Vector3(6, 3, 14);
			ponto.AddComponent<CYVEVIABusStop>().lugaresDeEspera = Enumerable.Range(0, 4).Select(i =>
			{
				var lugar = new GameObject("espera" + i).transform;
				lugar.SetParent(ponto.transform, false);
				lugar.localPosition = new Vector3(0.5f, 0, i * 1.5f - 2f);
				lugar.localRotation = Quaternion.Euler(0, -90, 0);
				return lugar;
			}).ToArray();

			// "semaforo": three sections of one light each, two seconds apart.
			var semaforo = new GameObject("semaforo");
			semaforo.SetActive(false);
			var luzes = semaforo.AddComponent<MEPAI_TrafficLights2>();
			luzes.lightSections = new[] { "verde", "amarelo", "vermelho" }.Select(n =>
			{
				var luz = new GameObject(n);
				luz.transform.SetParent(semaforo.transform);
				return new MEPAI_TrafficLights2.trafficLightsSections
				{
					objs = new MEPAI_TrafficLights2.trafficLightsObjects { objsToEnable = new[] { luz }, objsToDisable = new GameObject[0] }
				};
			}).ToArray();
			semaforo.SetActive(true);

			new GameObject("CYVEVIACarParkPool").AddComponent<CYVEVIACarParkPool>();
		}

		static MEPAI_Spawner Spawner(Transform waypoint, MEPAI_Spawner.TipoSpawn tipo)
		{
			MEPAI_Spawner spawner = waypoint.gameObject.AddComponent<MEPAI_Spawner>();
			spawner.tipo = tipo;
			return spawner;
		}
	}
}
