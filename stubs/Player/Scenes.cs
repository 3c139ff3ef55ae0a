// The host's stand-in for the game's scene files: the build list and, for each scene name the
// code loads, the root scripts that scene runs (put in when SceneManager.sceneLoaded fires).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Scenes
	{
		// One root GameObject of a scene: its name, tag, scripts (type names as in src) and children.
		public sealed class Root
		{
			public string Name;
			public string Tag;
			public string[] Scripts;
			public string[] Children = new string[0];

			public Root(string name, params string[] scripts)
			{
				Name = name;
				Scripts = scripts;
			}
		}

		public const string MainMenu = "menu";

		// Build order: the main menu first (index 0, as every "back" loads 0), then the screens in
		// the order the menus lead through them.
		public static readonly string[] BuildOrder =
		{
			MainMenu,
			"LOAD1_cenaEscolhaOnibus", "LOAD2_cenaEscolhaSkin", "LOAD2_cenaEscolhaSkinPasta",
			"LOAD1_cenaEscolhaOnibusMod", "LOAD2_cenaEscolhaSkinMod",
			"LOAD3_cenaEscolhaMapa", "LOAD4_cenaEscolhaLinha", "cenaSavegames", "carregaMapa",
			"op som", "op vozes", "op jogo", "op graficos", "op extras", "op extras 2",
			"cenaMods", "MOD_letreiros",
			"cenaComprasAntes1", "cenaCompras", "cenaSenha", "cenaAgradecimentos",
			"avisoCompatibilidade", "avisoSoParaColaborador", "XXPCPRELOAD",
		};

		// Scene name -> roots. A scene whose script is missing from src loads empty.
		public static readonly Dictionary<string, Root[]> Table = new Dictionary<string, Root[]>
		{
			[MainMenu] = One("Canvas", "CYVEVIACanvasStart", "CYVEVIACanvasEntrada_Translate"),
			["op som"] = One("op som", "cenaOpcoesSom", "TraduzCenaOpSom"),
			["op vozes"] = One("op vozes", "cenaOpcoesVozes", "traduzCanvasOpVozes"),
			["op jogo"] = One("op jogo", "cenaOpcoesJogo", "TraduzCenaOpJogo"),
			["op graficos"] = One("op graficos", "cenaOpcoesGraficos", "TraduzCenaOpGraficos"),
			["op extras"] = One("op extras", "cenaOpcoesExtras", "TraduzCenaExtras"),
			["op extras 2"] = One("op extras 2", "cenaOpcoesExtras2", "traduzCenaExtras2"),
			["LOAD1_cenaEscolhaOnibus"] = One("cenaEscolhaOnibus", "cenaEscolhaOnibus", "TraduzCenaBus"),
			["LOAD2_cenaEscolhaSkin"] = One("cenaEscolhaSkin", "cenaEscolhaSkin", "TraduzCenaSkin"),
			["LOAD2_cenaEscolhaSkinPasta"] = One("cenaEscolhaSkinPasta", "cenaEscolhaSkinPasta", "TraduzCenaSkinPasta"),
			["LOAD1_cenaEscolhaOnibusMod"] = One("cenaEscolhaOnibusMod", "cenaEscolhaOnibusMod", "traduzCenaEscolhaMod"),
			["LOAD2_cenaEscolhaSkinMod"] = One("cenaEscolhaSkinMod", "cenaEscolhaSkinPastaMod", "traduzCenaEscolhaModSkin"),
			["LOAD3_cenaEscolhaMapa"] = One("cenaEscolhaMapa", "cenaEscolhaMapa", "TraduzCenaMapa"),
			["LOAD4_cenaEscolhaLinha"] = One("cenaEscolhaLinha", "cenaEscolhaLinha", "TraduzCenaLinha"),
			["cenaSavegames"] = One("cenaSavegames", "cenaCarregaSavegames", "traduzCarregaSavegames"),
			["carregaMapa"] = One("carregaMapa", "carregaMapa", "TraduzCenaLoading"),
			["cenaMods"] = One("cenaMods", "cenaMods"),
			["MOD_letreiros"] = One("MOD_letreiros", "cenaModLetreiro"),
			["cenaComprasAntes1"] = One("cenaComprasAntes1", "cenaComprasAntes1"),
			["cenaCompras"] = One("cenaCompras", "TraduzCenaComprar"),
			["cenaSenha"] = One("cenaSenha", "TraduzCenaSenha"),
			["cenaAgradecimentos"] = One("cenaAgradecimentos", "cenaAgradecimentos"),
			["avisoCompatibilidade"] = new Root[0],
			["avisoSoParaColaborador"] = new Root[0],
			["XXPCPRELOAD"] = new Root[0],
		};

		// The maps the map screen offers (and the loaders' defaults).
		public static readonly string[] KnownMaps =
		{
			"MOBILE1_cidade", "Aricanduva", "AricanduvaHD", "Polo Industrial", "Longeee", "Matagal",
			"UBETA", "MAPA DO RODOVIARIO", "Tests for mods", "empty_test_bus_fps",
		};

		// The buses the bus screen offers.
		public static readonly string[] KnownBuses =
		{
			"pbc", "t14", "vip4", "tgv", "MiBRTS", "vip14p", "vip12p", "PAR1200", "vip2", "Mi2U11", "t07",
			"riob58", "urplus", "Mond08", "Mi2M", "senmidi", "Mi3UDA", "MiBRTUDA", "JPickup",
			"bus do rodoviario", "outro etc", "TesteTrem", "invisbus_test",
		};

		static Root[] One(string name, params string[] scripts)
		{
			return new[] { new Root(name, scripts) };
		}

		public static void Install()
		{
			Host.BuildList.Clear();
			Host.BuildList.AddRange(BuildOrder);
			SceneManager.sceneLoaded -= OnSceneLoaded;
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			try
			{
				Build(RootsFor(scene.name));
			}
			catch (Exception e)
			{
				Host.Log?.Invoke("Player: scene " + scene.name + " failed: " + e.GetType().Name + ": " + e.Message);
			}
		}

		// The roots of the named scene; null or empty = an empty scene.
		public static Root[] RootsFor(string name)
		{
			Root[] roots;
			if (name != null && Table.TryGetValue(name, out roots))
			{
				return roots;
			}
			string kind = Kind(name);
			switch (kind)
			{
				case "map": return MapRoots(name);
				case "bus": return BusRoots(name);
				case "tile": return new Root[0];
				default:
					Host.Log?.Invoke("Player: scene \"" + name + "\" is not known; it loads empty");
					return new Root[0];
			}
		}

		static readonly Regex TileName = new Regex(@"_(-?\d+x-?\d+|det1|skins_\w+|ads_low)$");

		// "map", "bus", "tile" (additive map parts, empty for now) or "" (unknown).
		public static string Kind(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return "";
			}
			if (name == "pool_umbrellas_low" || TileName.IsMatch(name))
			{
				return "tile";
			}
			if (name == ChosenMap() || KnownMaps.Contains(name))
			{
				return "map";
			}
			string bus = name;
			if (bus.EndsWith("manual"))
			{
				bus = bus.Substring(0, bus.Length - "manual".Length);
			}
			else if (bus.EndsWith("lite"))
			{
				bus = bus.Substring(0, bus.Length - "lite".Length);
			}
			if (bus == ChosenBus() || KnownBuses.Contains(bus))
			{
				return "bus";
			}
			return "";
		}

		public static string ChosenMap()
		{
			return CyveviaPrefs.GetString("mapa", "MOBILE1_cidade");
		}

		public static string ChosenBus()
		{
			return CyveviaPrefs.GetString("bus", "pbc");
		}

		// The map scene: the main camera with the map control, the bus spawner, the tile manager,
		// the traffic controller, the mobile controls and the entry points of its routes.
		static Root[] MapRoots(string map)
		{
			var cam = new Root("Main Camera", "Camera", "MEPCONTROL", "MouseOrbitCSHARP") { Tag = "MainCamera" };
			var entries = new List<string>(Routes(map));
			string chosen = CyveviaPrefs.GetString("entrypoint", "DEFAULT");
			if (!string.IsNullOrEmpty(chosen) && !entries.Contains(chosen))
			{
				entries.Add(chosen);
			}
			if (!entries.Contains("DEFAULT"))
			{
				entries.Add("DEFAULT");
			}
			return new[]
			{
				cam,
				new Root("CyveviaMobileControls", "CyveviaMobileControls"),
				new Root("GerenciaTiles", "GerenciaTiles"),
				new Root("MEPAI_Traffic_System_Controller", "MEPAI_Traffic_System_Controller"),
				new Root("CarregaBusNoInicio", "CarregaBusNoInicio"),
				new Root("Entrypoints") { Children = entries.ToArray() },
			};
		}

		// The route names the route screen (cenaEscolhaLinha) offers for a map.
		public static string[] Routes(string map)
		{
			if (map == "UBETA")
			{
				return new[] { "111", "22", "333", "etc" };
			}
			if (map == "Aricanduva" || map == "AricanduvaHD")
			{
				return new[]
				{
					"101C-10 TP", "101C-10 TS", "1022-10 TP", "1022-10 TS", "407B-10 TP", "407B-10 TS",
					"407U-10 TP", "407U-10 TS", "123TRO TP", "123TRO TS", "767 TP", "768 TP",
					"2027-10 TP", "2027-10 TS", "407U-51 TP", "407U-51 TS", "127TRO TP", "127TRO TS",
					"880 TP", "880 TS", "3207-10 TP", "3209-10 TP", "4520-10 TP", "4520-10 TS",
					"5367-10 TP", "5367-10 TS", "515W-10 TP", "575Y-10 TP", "575Y-10 TS",
					"7700-10 TP", "7700-10 TS", "7700-51 TP", "7700-51 TS", "129I-10 TP", "129I-10 TS",
					"3005-10 TP", "3005-10 TS", "Garagem 1",
				};
			}
			if (map == "Matagal")
			{
				return new[] { "100-01", "100-02" };
			}
			if (map == "Longeee")
			{
				return new[] { "1", "2" };
			}
			if (map == "Polo Industrial")
			{
				return new[] { "1 TP", "1 TS", "2 TP", "2 TS", "3 TP", "3 TS", "4 TP", "4 TS", "5 TP", "6 TP" };
			}
			return new[] { "TREINAMENTO" };
		}

		// A bus scene: one root named after the scene (CarregaBusNoInicio finds it by that name).
		static Root[] BusRoots(string bus)
		{
			return One(bus, "Cyvevia.CYVEVIAControlesBus", "CYVEVIACtrlPortasPeds", "TrocaItinerario", "carregaSkin");
		}

		static HashSet<Type> rootScripts;

		// Whether the type is (or derives from) a root script of some scene in the table, the map
		// scene or a bus scene.
		public static bool IsRootScript(Type t)
		{
			if (rootScripts == null)
			{
				var set = new HashSet<Type>();
				IEnumerable<Root> all = Table.Values.SelectMany(r => r).Concat(MapRoots("")).Concat(BusRoots(""));
				foreach (Root r in all)
				{
					foreach (string s in r.Scripts)
					{
						Type k = FindType(s);
						if (k != null && typeof(MonoBehaviour).IsAssignableFrom(k))
						{
							set.Add(k);
						}
					}
				}
				rootScripts = set;
			}
			foreach (Type k in rootScripts)
			{
				if (k.IsAssignableFrom(t))
				{
					return true;
				}
			}
			return false;
		}

		public static GameObject AddRoot(string name, params Type[] scripts)
		{
			return Build(new List<RootTypes> { new RootTypes(name, null, scripts, new string[0]) })[0];
		}

		sealed class RootTypes
		{
			public string Name, Tag;
			public Type[] Types;
			public string[] Children;

			public RootTypes(string name, string tag, Type[] types, string[] children)
			{
				Name = name;
				Tag = tag;
				Types = types;
				Children = children;
			}
		}

		// Builds the roots of one scene: all made inactive, scripts added, fields filled (scripts
		// of the same scene refer to one another), then activated in order (Awake/OnEnable run).
		public static List<GameObject> Build(Root[] roots)
		{
			var list = new List<RootTypes>();
			foreach (Root r in roots ?? new Root[0])
			{
				var types = new List<Type>();
				foreach (string s in r.Scripts)
				{
					Type t = FindType(s);
					if (t == null)
					{
						Host.Log?.Invoke("Player: script " + s + " is missing; " + r.Name + " goes without it");
					}
					else
					{
						types.Add(t);
					}
				}
				list.Add(new RootTypes(r.Name, r.Tag, types.ToArray(), r.Children));
			}
			return Build(list);
		}

		static List<GameObject> Build(List<RootTypes> roots)
		{
			var made = new List<GameObject>();
			var components = new List<Component>();
			foreach (RootTypes r in roots)
			{
				var go = new GameObject(r.Name);
				go.SetActive(false);
				if (!string.IsNullOrEmpty(r.Tag))
				{
					go.tag = r.Tag;
				}
				foreach (string child in r.Children)
				{
					var c = new GameObject(child);
					c.transform.SetParent(go.transform, false);
				}
				foreach (Type t in r.Types)
				{
					if (t == typeof(Transform))
					{
						continue;
					}
					Component c = go.GetComponent(t);
					if (c == null)
					{
						c = go.AddComponent(t);
					}
					components.Add(c);
				}
				made.Add(go);
			}
			Filler.FillAll(components);
			foreach (GameObject go in made)
			{
				go.SetActive(true);
			}
			return made;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		// A type by full or simple name: the scripts (Game) first, then the engine.
		public static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found))
			{
				return found;
			}
			var assemblies = new List<Assembly> { typeof(CyveviaPrefs).Assembly, typeof(GameObject).Assembly };
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!assemblies.Contains(a))
				{
					assemblies.Add(a);
				}
			}
			foreach (bool full in new[] { true, false })
			{
				foreach (Assembly a in assemblies)
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types.Where(x => x != null).ToArray();
					}
					foreach (Type t in types)
					{
						if (full ? t.FullName == name : t.Name == name)
						{
							typeCache[name] = t;
							return t;
						}
					}
				}
			}
			typeCache[name] = null;
			return null;
		}
	}
}
