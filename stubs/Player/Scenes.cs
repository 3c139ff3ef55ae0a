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
			// What the scene's Inspector sets beyond the filling (values, child objects): run on the
			// root after its scripts are added, before the filling and the activation.
			public Action<GameObject> Setup;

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
			// gAds: the house-ads singleton is put in at the start of the game and kept (DontDestroyOnLoad).
			// The error screen and the options panel start closed (Awake opens the panel if it was left open).
			[MainMenu] = new[] { new Root("Canvas", "CYVEVIACanvasStart", "CYVEVIACanvasEntrada_Translate") { Setup = Fechados }, new Root("gAds", "gAds") },
			["op som"] = One("op som", "cenaOpcoesSom", "TraduzCenaOpSom"),
			["op vozes"] = One("op vozes", "cenaOpcoesVozes", "traduzCanvasOpVozes"),
			["op jogo"] = Eventos(One("op jogo", "cenaOpcoesJogo", "TraduzCenaOpJogo"), "sliderCarros:AtualizaDadosSliders", "sliderPedestres:AtualizaDadosSliders",
				"sliderPassageiros:AtualizaDadosSliders", "sliderOnibus:AtualizaDadosSliders", "sliderCarrosEst:AtualizaDadosSliders"),
			["op graficos"] = Eventos(One("op graficos", "cenaOpcoesGraficos", "TraduzCenaOpGraficos"), "sliderDistancia:AtualizaDadosSliders",
				"usarAmbientOcclusion:AvisoAmbientOcclusion", "otimizadorXFrame:AvisoOtimizadorXFrame"),
			// The translator first: its Awake rebuilds the dropdowns' lists (which resets their choice),
			// then the screen's Awake puts the stored choices on them.
			["op extras"] = Eventos(One("op extras", "TraduzCenaExtras", "cenaOpcoesExtras"), "ativarColisao:AvisoColisao",
				"dropAmbiente:AtualizaDropLuzNoturnaSimples:dropTipoAmbiente"),
			["op extras 2"] = One("op extras 2", "cenaOpcoesExtras2", "traduzCenaExtras2"),
			["LOAD1_cenaEscolhaOnibus"] = Lista(One("cenaEscolhaOnibus", "cenaEscolhaOnibus", "TraduzCenaBus"), "listaEscolhaBus", "textoDaListaBus", "AtualizaImagemDoBus",
				aviso: "avisosBusoesBloqueados"),
			["LOAD2_cenaEscolhaSkin"] = Lista(One("cenaEscolhaSkin", "cenaEscolhaSkin", "TraduzCenaSkin"), "listaEscolhaSkin", "textoNomeSkin", "listaSkinsTrocouAtualizaVisualizacao"),
			["LOAD2_cenaEscolhaSkinPasta"] = Lista(One("cenaEscolhaSkinPasta", "cenaEscolhaSkinPasta", "TraduzCenaSkinPasta"), "listaEscolhaSkin", "textoNomeSkin", "listaSkinsTrocouAtualizaVisualizacao"),
			["LOAD1_cenaEscolhaOnibusMod"] = Lista(One("cenaEscolhaOnibusMod", "cenaEscolhaOnibusMod", "traduzCenaEscolhaMod"), "listaEscolhaBus", "textoNomeBus", "listaTrocouAtualizaVisualizacao"),
			["LOAD2_cenaEscolhaSkinMod"] = Lista(One("cenaEscolhaSkinMod", "cenaEscolhaSkinPastaMod", "traduzCenaEscolhaModSkin"), "listaEscolhaSkin", "textoNomeSkin", "listaSkinsTrocouAtualizaVisualizacao"),
			["LOAD3_cenaEscolhaMapa"] = Lista(One("cenaEscolhaMapa", "cenaEscolhaMapa", "TraduzCenaMapa"), "listaEscolhaMapa", "txtEscolhaMapa", "listaMapasAtualizaImagem", "usarSkinsDoMapa", "tgSkinsMapaAlterou"),
			["LOAD4_cenaEscolhaLinha"] = Lista(One("cenaEscolhaLinha", "cenaEscolhaLinha", "TraduzCenaLinha"), "listaEscolhaLinha", "textoLinhaEscolhida", "listaLinhasTrocouAtualizaVisualizacao"),
			["cenaSavegames"] = One("cenaSavegames", "cenaCarregaSavegames", "traduzCarregaSavegames"),
			// NaoApagaTela: the scene that holds it is not known; the map's loading screen is where the screen must stay on.
			["carregaMapa"] = One("carregaMapa", "carregaMapa", "TraduzCenaLoading", "NaoApagaTela"),
			["cenaMods"] = One("cenaMods", "cenaMods"),
			["MOD_letreiros"] = Lista(One("MOD_letreiros", "cenaModLetreiro"), "listaEscolhaLetreiro", "textoDropDown", "AtualizaImagensDaPasta",
				opcoes: Enumerable.Range(1, 10).Select(i => i.ToString()).ToArray()),
			["cenaComprasAntes1"] = new[] { new Root("cenaComprasAntes1", "cenaComprasAntes1") { Setup = Mensagens } },
			["cenaCompras"] = One("cenaCompras", "TraduzCenaComprar"),
			["cenaSenha"] = One("cenaSenha", "TraduzCenaSenha"),
			["cenaAgradecimentos"] = One("cenaAgradecimentos", "cenaAgradecimentos"),
			["avisoCompatibilidade"] = One("avisoCompatibilidade", "cenaAvisoCompatibilidade"),
			["avisoSoParaColaborador"] = new Root[0],
			["XXPCPRELOAD"] = new Root[0],
			// The exit scene: src never loads it by name; the Player can ("load cenasaida").
			["cenasaida"] = One("cenasaida", "cenasaida"),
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

		// A list screen as its Inspector wires it: the dropdown shows its choice in a Text field of
		// the first script (the dropdown's label, captionText) and its On Value Changed calls a
		// method of that script; a Toggle field's On Value Changed may call another.
		// "aviso" names a GameObject[] field that gets one notice object of the scene.
		static Root[] Lista(Root[] roots, string dropdown, string label, string onChange, string toggle = null, string onToggle = null, string aviso = null, string[] opcoes = null)
		{
			Root r = roots[0];
			r.Setup = go =>
			{
				Component script = go.GetComponent(FindType(r.Scripts[0]));
				Type t = script.GetType();
				var lista = new GameObject(dropdown);
				lista.transform.SetParent(go.transform, false);
				var d = lista.AddComponent<UnityEngine.UI.Dropdown>();
				var rotulo = new GameObject(label);
				rotulo.transform.SetParent(lista.transform, false);
				d.captionText = rotulo.AddComponent<UnityEngine.UI.Text>();
				if (opcoes != null)
				{
					d.AddOptions(opcoes.ToList());
				}
				t.GetField(dropdown).SetValue(script, d);
				t.GetField(label).SetValue(script, d.captionText);
				MethodInfo m = t.GetMethod(onChange);
				d.onValueChanged.AddListener(v => m.Invoke(script, null));
				if (toggle != null)
				{
					var chave = new GameObject(toggle);
					chave.transform.SetParent(go.transform, false);
					var tg = chave.AddComponent<UnityEngine.UI.Toggle>();
					t.GetField(toggle).SetValue(script, tg);
					MethodInfo mt = t.GetMethod(onToggle);
					tg.onValueChanged.AddListener(v => mt.Invoke(script, null));
				}
				if (aviso != null)
				{
					var g = new GameObject(aviso);
					g.transform.SetParent(go.transform, false);
					t.GetField(aviso).SetValue(script, new[] { g });
				}
			};
			return roots;
		}

		// An option screen as its Inspector wires it: each "control:Method" is a control of the screen
		// script whose On Value Changed calls that method of it; a third part names the field of
		// another script (the translator) that holds the same control.
		static Root[] Eventos(Root[] roots, params string[] ligacoes)
		{
			roots[0].Setup = go =>
			{
				MonoBehaviour[] scripts = go.GetComponents<MonoBehaviour>();
				foreach (string[] p in ligacoes.Select(l => l.Split(':')))
				{
					// The script the control belongs to (a translator may name its label alike).
					MonoBehaviour script = scripts.First(s => typeof(UnityEngine.UI.Selectable).IsAssignableFrom(s.GetType().GetField(p[0])?.FieldType ?? typeof(object)));
					FieldInfo f = script.GetType().GetField(p[0]);
					var controle = new GameObject(p[0]);
					controle.transform.SetParent(go.transform, false);
					Component c = controle.AddComponent(f.FieldType);
					f.SetValue(script, c);
					MethodInfo m = script.GetType().GetMethod(p[1]);
					(c as UnityEngine.UI.Slider)?.onValueChanged.AddListener(v => m.Invoke(script, null));
					(c as UnityEngine.UI.Toggle)?.onValueChanged.AddListener(v => m.Invoke(script, null));
					(c as UnityEngine.UI.Dropdown)?.onValueChanged.AddListener(v => m.Invoke(script, null));
					if (p.Length > 2)
					{
						MonoBehaviour tradutor = scripts.First(s => s.GetType().GetField(p[2]) != null);
						tradutor.GetType().GetField(p[2]).SetValue(tradutor, c);
					}
				}
			};
			return roots;
		}

		static void Fechados(GameObject go)
		{
			var tela = go.GetComponent<CYVEVIACanvasStart>();
			tela.telaAzul = BusScene.Filho(go, "telaAzul");
			tela.telaAzul.SetActive(false);
			tela.grupoBotoesUIEntrada = BusScene.Filho(go, "grupoBotoesUIEntrada");
			tela.grupoBotoesUIEntrada.SetActive(false);
		}

		// The support screen's ten messages with their pictures (placeholders: the scene's texts and art are not here).
		static void Mensagens(GameObject go)
		{
			var tela = go.GetComponent<cenaComprasAntes1>();
			tela.txtENG = Enumerable.Range(1, 10).Select(i => "message " + i).ToArray();
			tela.txtPTB = Enumerable.Range(1, 10).Select(i => "mensagem " + i).ToArray();
			tela.imagens = Enumerable.Range(1, 10).Select(i => new Texture2D(1, 1) { name = "imagem " + i }).ToArray();
		}

		public static void Install()
		{
			Host.BuildList.Clear();
			Host.BuildList.AddRange(BuildOrder);
			SceneManager.sceneLoaded -= OnSceneLoaded;
			SceneManager.sceneLoaded += OnSceneLoaded;
			BusScene.Cobrador();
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
				case "map":
					MapResources(name);
					return MapRoots(name);
				case "bus": return BusRoots(name);
				case "tile": return TileRoots(name);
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

		// The maps made of 3 km tiles (the route screen names a start tile only for these).
		public static readonly string[] TiledMaps = { "Aricanduva", "AricanduvaHD" };

		// The map scene: the tile manager (tiled maps) and the control panel first, as MEPCONTROL's
		// Awake looks for them; the main camera with the map control; the detail loader (other maps);
		// the traffic controller, the bus spawner, the overlays, the water and the entry points of the
		// map's routes with "DEFAULT". The camera carries the image effects MEPCONTROL switches.
		static Root[] MapRoots(string map)
		{
			bool tiled = TiledMaps.Contains(map);
			var entries = new List<string>(Routes(map));
			if (!entries.Contains("DEFAULT"))
			{
				entries.Add("DEFAULT");
			}
			var roots = new List<Root>();
			if (tiled)
			{
				roots.Add(new Root("GerenciaTiles", "GerenciaTiles"));
			}
			roots.Add(new Root("CyveviaMobileControls", "CyveviaMobileControls"));
			roots.Add(new Root("Main Camera", "Camera", "MEPCONTROL", "MouseOrbitCSHARP", "CarregaBusao", "SleekRenderPostProcess",
				"Bloom", "ScreenSpaceAmbientOcclusion", "Tonemapping", "Antialiasing") { Tag = "MainCamera" });
			if (!tiled)
			{
				roots.Add(new Root("load_det1", "load_det1"));
			}
			roots.Add(new Root("MEPAI_Traffic_System_Controller", "MEPAI_Traffic_System_Controller"));
			roots.Add(new Root("CarregaBusNoInicio", "CarregaBusNoInicio"));
			roots.Add(new Root("InfoDisplay", "Text", "InfoDisplay"));
			roots.Add(new Root("TakeScreenshot", "TakeScreenshot"));
			roots.Add(new Root("CyveviaStatsMonitor", "CyveviaStatsMonitor"));
			roots.Add(new Root("Agua", "WaterBasicCYVEVIA", "CyveviaDesativaAguaSimples"));
			roots.Add(new Root("AguaPC", "WaterBasicCYVEVIA", "CyveviaDesativaAguaPC"));
			roots.Add(new Root("Entrypoints") { Children = entries.ToArray() });
			return roots.ToArray();
		}

		// The prefabs a map asks Resources for: the AI vehicle and bus sets (MEPCONTROL.Awake) carry
		// the slots the traffic controller fills its pools from (no models here, so the pools stay
		// empty); the rain objects (CarregaBusNoInicio) carry CyveviaChuva with its light, medium and
		// heavy children and the wet-glass script; the debug console (mod buses) carries its manager,
		// the mod buses' base (ModBase), and the skyboxes of day, night and rain (MEPCONTROL).
		static void MapResources(string map)
		{
			foreach (string nivel in new[] { "low", "mid", "high" })
			{
				Prefab("objsMapas/" + map + "/AIVehicles_" + nivel, typeof(MEPAI_VehicleSlots));
				Prefab("objsMapas/" + map + "/AIBuses_" + nivel, typeof(MEPAI_BusesSlots));
			}
			Prefab("objChuvaLeve", typeof(CyveviaChuva), typeof(CyveviaChuvaVidrosJogadorUltra));
			Prefab("objChuvaPesada", typeof(CyveviaChuva), typeof(CyveviaChuvaVidrosJogadorUltra));
			Prefab("IngameDebugConsole", typeof(IngameDebugConsole.DebugLogManager));
			ModBase.Registra();
			foreach (var (ceus, n) in new[] { ("imgsSkyBoxDia", 18), ("imgsSkyBoxNoite", 3), ("imgsSkyBoxDiaChuva", 5) })
			{
				for (int i = 0; i < n; i++)
				{
					Host.RegisterResource(ceus + "/" + i, new Material() { name = ceus + "/" + i });
				}
			}
		}

		static void Prefab(string path, params Type[] scripts)
		{
			int slash = path.LastIndexOf('/');
			GameObject go = Host.NewAsset(path.Substring(slash + 1));
			foreach (Type t in scripts)
			{
				Filler.Fill(go.AddComponent(t));
			}
			Host.RegisterResource(path, go);
		}

		static readonly Regex TileCoords = new Regex(@"_(-?\d+)x(-?\d+)(_det1)?$");

		// A tile "<map>_<X>x<Y>": the root "<X>x<Y>" with CYVEVIATile and, at its origin, the four
		// triggers that load the tile to the west (4), east (6), north (8) and south (2);
		// "<map>_<X>x<Y>_det1": the root "<X>x<Y>_det1", the tile's details. "pool_umbrellas_low":
		// the umbrella pool with one umbrella model. Other parts (skins, ads, details) load empty.
		static Root[] TileRoots(string scene)
		{
			if (scene == "pool_umbrellas_low")
			{
				return new[] { new Root("pool_umbrellas_low", "PoolUmbrellas")
				{
					Setup = go => go.GetComponent<PoolUmbrellas>().umbrellasMale = new[] { Host.NewAsset("guardaChuva") }
				} };
			}
			Match m = TileCoords.Match(scene);
			if (!m.Success)
			{
				return new Root[0];
			}
			int x = int.Parse(m.Groups[1].Value), y = int.Parse(m.Groups[2].Value);
			bool detalhes = m.Groups[3].Success;
			return One(x + "x" + y + (detalhes ? "_det1" : ""), "CYVEVIATile").Select(r =>
			{
				r.Setup = go =>
				{
					var tile = go.GetComponent<CYVEVIATile>();
					tile.coordX = x;
					tile.coordY = y;
					tile.ehCenaDeDetalhes = detalhes;
					foreach (int tipo in detalhes ? new int[0] : new[] { 4, 6, 8, 2 })
					{
						var c = new GameObject("trigger" + tipo);
						c.transform.SetParent(go.transform, false);
						var trigger = c.AddComponent<CYVEVIATile_Trigger>();
						trigger.tipoTile = tipo;
						trigger.scriptTile = tile;
					}
				};
				return r;
			}).ToArray();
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

		// A bus scene: the root named after the scene (CarregaBusNoInicio finds it by that name) with
		// its scripts, vehicle physics and model parts (BusScene).
		static Root[] BusRoots(string bus)
		{
			return BusScene.Roots(bus);
		}

		static HashSet<Type> rootScripts;

		// Whether the type is (or derives from) a root script of some scene in the table, the map
		// scene or a bus scene (of either physics: the set is kept, so it may not follow the option).
		public static bool IsRootScript(Type t)
		{
			if (rootScripts == null)
			{
				var set = new HashSet<Type>();
				IEnumerable<Root> all = Table.Values.SelectMany(r => r).Concat(MapRoots("")).Concat(MapRoots(TiledMaps[0])).Concat(TileRoots("_0x0")).Concat(BusScene.TodosOsScripts);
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
			public Action<GameObject> Setup;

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
				list.Add(new RootTypes(r.Name, r.Tag, types.ToArray(), r.Children) { Setup = r.Setup });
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
				r.Setup?.Invoke(go);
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
