// The host's stand-in for the traffic part of a map scene and its prefabs: the vehicle models of the
// map's AI sets (the Resources prefabs MEPCONTROL.Awake instantiates), the pedestrian and cyclist
// models the traffic controller loads, the pbc skin, and a small layout: a street of car waypoints, a walkway of
// pedestrian waypoints, a three-section traffic light and the parked-car pool.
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
			foreach (string p in peds.Concat(Enumerable.Range(1, 10).SelectMany(i => new[] { "novos/Girl0" + i.ToString("00"), "novos/Man0" + i.ToString("00") })))
			{
				Host.RegisterResource("pedsAI/" + p, Model(p.Substring(p.LastIndexOf('/') + 1), "CYVEVIAPeds", typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody)));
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

			// "rua": car waypoints in order along z; "calcada": pedestrian waypoints p0 -> p1 -> p2.
			var rua = new GameObject("rua").transform;
			foreach (int z in new[] { 20, 60, 100 })
			{
				var w = new GameObject("w" + z).transform;
				w.position = new Vector3(5, 0, z);
				w.SetParent(rua);
			}
			var calcada = new GameObject("calcada").transform;
			PedsCYVEVIAWayPoint anterior = null;
			foreach (int z in new[] { 0, 3, 6 })
			{
				var p = new GameObject("p" + z).AddComponent<PedsCYVEVIAWayPoint>();
				p.transform.position = new Vector3(-5, 0, z);
				p.transform.SetParent(calcada);
				if (anterior != null)
				{
					anterior.nextWayPoint = p.transform;
				}
				anterior = p;
			}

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
	}
}
