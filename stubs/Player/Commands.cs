// The Player's typed commands: what a player's clicks and keys (and a tester's look into the
// objects) do, one line each. Run returns what the command prints; errors print "error: ...".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Commands
	{
		public static bool QuitRequested { get; private set; }

		public const string Help =
@"commands:
  load SCENE            load a scene by name or build index (runs the load now)
  frames [N]            run N frames (default 1)
  press KEY / release KEY   a KeyCode name (Escape, Return, A...), Mouse0..2, or an Input button name
  axis NAME VALUE       set an input axis
  mouse X Y / mouse PATH    put the mouse at pixel X Y (from the bottom left), or over an object
                        (its position through the main camera)
  get PATH              print a value; PATH = GameObjectPath/Component.member[.member]
                        (""op som/opSomAmbiente/Toggle.isOn"", ""opSomAmbiente/Toggle.isOn""),
                        Component.member (a component of that type anywhere), GameObject.member,
                        or Class.member for statics (MEPCONTROL.ehRodoviario)
  set PATH VALUE        set a field or property (bool, int, float, string, enum name, x,y,z, null,
                        or a GameObject path for object references)
  call PATH.method [args]   call a method (instance or static) and run pending scene loads
  add PATH [SCRIPT...]  put in an object the scene table does not hold (scenery, tools, other
                        cameras), its scripts filled as a scene would have them; PATH a/b makes
                        b under a (under an inactive a, Awake waits until a is activated)
  box N                 press button N of the open EasyMessageBox
  prefs                 dump PlayerPrefs
  tree [PATH]           the object hierarchy (inactive marked, components listed)
  scene                 the active scene
  urls                  the URLs the game opened
  help                  this text
  quit                  save PlayerPrefs and leave";

		public static string Run(string line)
		{
			try
			{
				return Dispatch(line ?? "");
			}
			catch (Exception e)
			{
				while ((e is TargetInvocationException || e is TypeInitializationException) && e.InnerException != null)
				{
					e = e.InnerException;
				}
				return "error: " + (e is CommandError ? e.Message : e.GetType().Name + ": " + e.Message);
			}
		}

		sealed class CommandError : Exception
		{
			public CommandError(string m) : base(m) { }
		}

		static string Dispatch(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return "";
			}
			int sp = line.IndexOf(' ');
			string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd)
			{
				case "load": return Load(rest);
				case "frames":
				case "frame": return Frames(rest);
				case "press": return Press(rest, true);
				case "release": return Press(rest, false);
				case "axis": return Axis(rest);
				case "mouse": return Mouse(rest);
				case "get": return Get(rest);
				case "set": GuardaLicenca(rest); return Set(rest);
				case "call": GuardaLicenca(rest); return Call(rest);
				case "add": return Add(rest);
				case "box": return Box(rest);
				case "prefs": return Prefs();
				case "tree": return Tree(rest);
				case "scene": return SceneInfo();
				case "urls": return Urls();
				case "help": return Help;
				case "quit":
				case "exit":
					PlayerPrefs.Save();
					QuitRequested = true;
					return "ok: bye";
				default:
					throw new CommandError("unknown command \"" + cmd + "\" (try help)");
			}
		}

		// The access levels and purchase flags stay the game's own: the Player neither sets them nor
		// renames or writes their keys, the key names read at each check (a test alone may set a
		// paid level, in its own code).
		static void GuardaLicenca(string rest)
		{
			if (System.Text.RegularExpressions.Regex.IsMatch(rest, @"ProtonConstantes\.(usuario|userTaBanido|SalvaUsuario|SalvaTrial|KEY_USUARIO)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			{
				throw new CommandError("the access level is not set from the Player");
			}
			var m = System.Text.RegularExpressions.Regex.Match(rest, @"(PlayerPrefs|CyveviaPrefs|PrefCrypt)\.Set\w*\s+""?([^\s""]+)");
			var chaves = typeof(ProtonConstantes).GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(f => f.Name.StartsWith("KEY_USUARIO") && f.FieldType == typeof(string))
				.Select(f => (string)f.GetValue(null)).Append("u");
			if (m.Success && chaves.Contains(m.Groups[2].Value))
			{
				throw new CommandError("the purchase keys are not written from the Player");
			}
		}

		// ---- scenes, frames, input ----

		static string Load(string rest)
		{
			string name = Unquote(rest);
			if (name.Length == 0)
			{
				throw new CommandError("load SCENE");
			}
			int index;
			if (int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
			{
				SceneManager.LoadScene(index);
			}
			else
			{
				SceneManager.LoadScene(name);
			}
			Host.ProcessPendingLoads();
			return "ok: " + SceneInfo();
		}

		static string Frames(string rest)
		{
			int n = 1;
			if (rest.Length > 0 && !int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				throw new CommandError("frames N");
			}
			Host.Frames(n);
			// A scene load asked for in the last frame is done now, as the next frame would.
			Host.ProcessPendingLoads();
			return "ok: frame " + Time.frameCount + ", time " + Time.time.ToString("0.###", CultureInfo.InvariantCulture);
		}

		static string Press(string rest, bool down)
		{
			string name = Unquote(rest);
			if (name.Length == 0)
			{
				throw new CommandError((down ? "press" : "release") + " KEY");
			}
			string what;
			if (name.Length == 6 && name.StartsWith("Mouse", StringComparison.OrdinalIgnoreCase) && name[5] >= '0' && name[5] <= '2')
			{
				Host.SetMouseButton(name[5] - '0', down);
				KeyCode mk;
				if (Enum.TryParse(name, true, out mk))
				{
					Host.SetKey(mk, down);
				}
				what = "mouse button " + name[5];
			}
			else
			{
				KeyCode key;
				if (!char.IsDigit(name[0]) && name[0] != '-' && Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
				{
					Host.SetKey(key, down);
					what = "key " + key;
				}
				else
				{
					Host.SetButton(name, down);
					what = "button " + name;
				}
			}
			return "ok: " + what + (down ? " down" : " up");
		}

		static string Axis(string rest)
		{
			int sp = rest.LastIndexOf(' ');
			if (sp < 0)
			{
				throw new CommandError("axis NAME VALUE");
			}
			string name = Unquote(rest.Substring(0, sp).Trim());
			float value = float.Parse(rest.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture);
			Host.SetAxis(name, value);
			return "ok: axis " + name + " = " + Format(value);
		}

		static string Mouse(string rest)
		{
			string[] xy = rest.Split(' ');
			float x, y;
			Vector3 p;
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				p = new Vector3(x, y, 0f);
			}
			else
			{
				GameObject go = FindObject(Unquote(rest));
				if (go == null || Camera.main == null)
				{
					throw new CommandError(go == null ? "mouse X Y, or mouse PATH of an object" : "no main camera");
				}
				p = Camera.main.WorldToScreenPoint(go.transform.position);
				if (p.z <= 0f)
				{
					throw new CommandError(go.name + " is behind the main camera");
				}
			}
			Host.SetMousePosition(new Vector3(p.x, p.y, 0f));
			return "ok: mouse at " + Format(p.x) + ", " + Format(p.y);
		}

		static string Box(string rest)
		{
			int n;
			if (!int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				throw new CommandError("box N");
			}
			Type box = Scenes.FindType("EasyMessageBox");
			MethodInfo press = box?.GetMethod("Press", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int) }, null);
			if (press == null)
			{
				throw new CommandError("EasyMessageBox.Press(int) is not there");
			}
			object r = press.Invoke(null, new object[] { n });
			Host.ProcessPendingLoads();
			return r == null ? "ok" : Format(r);
		}

		static string SceneInfo()
		{
			Scene s = SceneManager.GetActiveScene();
			return "scene \"" + s.name + "\" (index " + s.buildIndex + ")";
		}

		static string Urls()
		{
			if (Host.OpenedUrls.Count == 0)
			{
				return "ok: no URLs opened";
			}
			return string.Join("\n", Host.OpenedUrls);
		}

		// ---- prefs ----

		static string Prefs()
		{
			// Read from memory, so that looking does not save.
			var entries = Host.PlayerPrefsEntries();
			return entries.Count == 0 ? "ok: no prefs" : string.Join("\n", entries.Select(p => p.Key + " = " + Format(p.Value)));
		}

		// ---- tree ----

		static string Tree(string rest)
		{
			var sb = new StringBuilder();
			if (rest.Length > 0)
			{
				GameObject go = FindObject(Unquote(rest));
				if (go == null)
				{
					throw new CommandError("no GameObject \"" + rest + "\"");
				}
				TreeLine(sb, go, 0);
			}
			else
			{
				foreach (GameObject root in Host.RootObjects().ToList())
				{
					TreeLine(sb, root, 0);
				}
			}
			return sb.Length == 0 ? "ok: no objects" : sb.ToString().TrimEnd('\n');
		}

		static void TreeLine(StringBuilder sb, GameObject go, int depth)
		{
			if (go == null)
			{
				return;
			}
			sb.Append(' ', depth * 2).Append(go.name);
			if (!go.activeSelf)
			{
				sb.Append(" [inactive]");
			}
			var names = new List<string>();
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c != null && !(c is Transform))
				{
					string n = c.GetType().Name;
					Behaviour b = c as Behaviour;
					if (b != null && !b.enabled)
					{
						n += " (disabled)";
					}
					names.Add(n);
				}
			}
			if (names.Count > 0)
			{
				sb.Append(" : ").Append(string.Join(", ", names));
			}
			sb.Append('\n');
			foreach (GameObject child in Children(go))
			{
				TreeLine(sb, child, depth + 1);
			}
		}

		// ---- objects and paths ----

		static List<GameObject> Children(GameObject go)
		{
			var list = new List<GameObject>();
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; i++)
			{
				Transform c = t.GetChild(i);
				if (c != null)
				{
					list.Add(c.gameObject);
				}
			}
			return list;
		}

		// Every loaded object, roots first then depth first, inactive ones too.
		static List<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			var stack = new Stack<GameObject>();
			List<GameObject> roots = Host.RootObjects().Where(r => r != null).ToList();
			for (int i = roots.Count - 1; i >= 0; i--)
			{
				stack.Push(roots[i]);
			}
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				all.Add(go);
				List<GameObject> kids = Children(go);
				for (int i = kids.Count - 1; i >= 0; i--)
				{
					stack.Push(kids[i]);
				}
			}
			return all;
		}

		// A GameObject by name or by path ("a/b/c" from a root, or from any object named "a");
		// an active match is preferred.
		public static GameObject FindObject(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			bool fromRoot = path.StartsWith("/");
			string[] segs = path.Trim('/').Split('/');
			List<GameObject> roots = Host.RootObjects().Where(r => r != null).ToList();
			IEnumerable<GameObject> starts = fromRoot ? roots : roots.Concat(AllObjects().Where(o => o.transform.parent != null));
			GameObject first = null;
			foreach (GameObject s in starts)
			{
				if (s.name != segs[0])
				{
					continue;
				}
				GameObject found = Descend(s, segs, 1);
				if (found != null)
				{
					if (found.activeInHierarchy)
					{
						return found;
					}
					if (first == null)
					{
						first = found;
					}
				}
			}
			return first;
		}

		static GameObject Descend(GameObject go, string[] segs, int i)
		{
			if (i == segs.Length)
			{
				return go;
			}
			foreach (GameObject c in Children(go))
			{
				if (c.name == segs[i])
				{
					GameObject r = Descend(c, segs, i + 1);
					if (r != null)
					{
						return r;
					}
				}
			}
			return null;
		}

		static bool TypeNamed(Type t, string name, bool orBase)
		{
			for (Type k = t; k != null; k = orBase ? k.BaseType : null)
			{
				if (k.Name == name || k.FullName == name)
				{
					return true;
				}
			}
			return false;
		}

		static Component ComponentOn(GameObject go, string typeName)
		{
			Component[] all = go.GetComponents<Component>();
			foreach (bool orBase in new[] { false, true })
			{
				foreach (Component c in all)
				{
					if (c != null && TypeNamed(c.GetType(), typeName, orBase))
					{
						return c;
					}
				}
			}
			return null;
		}

		static Component ComponentAnywhere(string typeName)
		{
			Component inactive = null;
			foreach (GameObject go in AllObjects())
			{
				Component c = ComponentOn(go, typeName);
				if (c != null)
				{
					if (go.activeInHierarchy)
					{
						return c;
					}
					if (inactive == null)
					{
						inactive = c;
					}
				}
			}
			return inactive;
		}

		// What a path's head names: an object (with its type) or a class (static members).
		sealed class Head
		{
			public object Obj;
			public Type Type;
			public string[] Members;
		}

		// Splits "GameObjectPath/Component.m1.m2" / "Component.m1" / "GameObject.m1" /
		// "Class.m1" into the target and its member chain.
		static Head Resolve(string path)
		{
			path = Unquote(path);
			int slash = path.LastIndexOf('/');
			if (slash >= 0)
			{
				string goPath = path.Substring(0, slash);
				string tail = path.Substring(slash + 1);
				string[] parts = tail.Split('.');
				GameObject go = FindObject(goPath);
				if (go == null)
				{
					throw new CommandError("no GameObject \"" + goPath + "\"");
				}
				// "a/b/Comp.member" or "a/b.member" (the last part an object, the member on it)
				Component comp = ComponentOn(go, parts[0]);
				if (comp != null)
				{
					return new Head { Obj = comp, Type = comp.GetType(), Members = parts.Skip(1).ToArray() };
				}
				if (parts[0] == "GameObject")
				{
					return new Head { Obj = go, Type = typeof(GameObject), Members = parts.Skip(1).ToArray() };
				}
				GameObject whole = FindObject(goPath + "/" + parts[0]);
				if (whole != null)
				{
					return OnObject(whole, parts.Skip(1).ToArray());
				}
				throw new CommandError("no component " + parts[0] + " on \"" + goPath + "\"");
			}
			string[] segs = path.Split('.');
			// An object's name first (members on the GameObject, else on one of its components).
			GameObject named = FindObject(segs[0]);
			if (named != null && segs.Length > 1)
			{
				Head h = OnObject(named, segs.Skip(1).ToArray(), false);
				if (h != null)
				{
					return h;
				}
			}
			Component any = ComponentAnywhere(segs[0]);
			if (any != null)
			{
				return new Head { Obj = any, Type = any.GetType(), Members = segs.Skip(1).ToArray() };
			}
			Type type = Scenes.FindType(segs[0]);
			if (type != null)
			{
				return new Head { Obj = null, Type = type, Members = segs.Skip(1).ToArray() };
			}
			if (named != null)
			{
				return new Head { Obj = named, Type = typeof(GameObject), Members = segs.Skip(1).ToArray() };
			}
			throw new CommandError("\"" + segs[0] + "\" is no GameObject, component or class");
		}

		static Head OnObject(GameObject go, string[] members, bool orGameObject = true)
		{
			if (members.Length == 0 || FindMember(typeof(GameObject), BaseName(members[0])) != null
				|| FindMethods(typeof(GameObject), members[0]).Any())
			{
				return new Head { Obj = go, Type = typeof(GameObject), Members = members };
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c != null && (FindMember(c.GetType(), BaseName(members[0])) != null || FindMethods(c.GetType(), members[0]).Any()))
				{
					return new Head { Obj = c, Type = c.GetType(), Members = members };
				}
			}
			return orGameObject ? new Head { Obj = go, Type = typeof(GameObject), Members = members } : null;
		}

		// ---- members ----

		sealed class Member
		{
			public FieldInfo Field;
			public PropertyInfo Property;
			public Type Type => Field != null ? Field.FieldType : Property.PropertyType;
			public bool IsStatic => Field != null ? Field.IsStatic : (Property.GetMethod ?? Property.SetMethod).IsStatic;

			public object Get(object target)
			{
				return Field != null ? Field.GetValue(target) : Property.GetValue(target);
			}

			public void Set(object target, object value)
			{
				if (Field != null)
				{
					Field.SetValue(target, value);
				}
				else if (Property.CanWrite)
				{
					Property.SetValue(target, value);
				}
				else
				{
					throw new CommandError(Property.Name + " is read-only");
				}
			}
		}

		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

		static Member FindMember(Type type, string name)
		{
			foreach (bool ignoreCase in new[] { false, true })
			{
				var cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
				for (Type t = type; t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetFields(All).FirstOrDefault(x => string.Equals(x.Name, name, cmp));
					if (f != null)
					{
						return new Member { Field = f };
					}
					PropertyInfo p = t.GetProperties(All).FirstOrDefault(x => string.Equals(x.Name, name, cmp) && x.GetIndexParameters().Length == 0);
					if (p != null)
					{
						return new Member { Property = p };
					}
				}
			}
			return null;
		}

		static IEnumerable<MethodInfo> FindMethods(Type type, string name)
		{
			var seen = new HashSet<string>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name == name && seen.Add(m.ToString()))
					{
						yield return m;
					}
				}
			}
		}

		// "items[2]" -> "items", 2
		static string BaseName(string member)
		{
			int b = member.IndexOf('[');
			return b < 0 ? member : member.Substring(0, b);
		}

		static int IndexOf(string member)
		{
			int b = member.IndexOf('[');
			if (b < 0)
			{
				return -1;
			}
			return int.Parse(member.Substring(b + 1).TrimEnd(']'), CultureInfo.InvariantCulture);
		}

		static Member Need(Type type, string member)
		{
			Member m = FindMember(type, BaseName(member));
			if (m == null)
			{
				throw new CommandError(type.Name + " has no field or property \"" + BaseName(member) + "\"");
			}
			return m;
		}

		static object Target(Member m, object obj)
		{
			if (obj == null && !m.IsStatic)
			{
				throw new CommandError("no instance to read " + (m.Field?.Name ?? m.Property.Name) + " from");
			}
			return m.IsStatic ? null : obj;
		}

		static object GetChain(object obj, Type type, string[] members, out Type lastType)
		{
			lastType = type;
			for (int i = 0; i < members.Length; i++)
			{
				Member m = Need(type, members[i]);
				obj = m.Get(Target(m, obj));
				type = m.Type;
				int index = IndexOf(members[i]);
				if (index >= 0)
				{
					IList list = obj as IList;
					if (list == null)
					{
						throw new CommandError(members[i] + " is no array or list");
					}
					obj = list[index];
					type = ElementType(type);
				}
				if (obj != null && i < members.Length - 1)
				{
					type = obj.GetType();
				}
				if (obj == null && i < members.Length - 1)
				{
					throw new CommandError(string.Join(".", members.Take(i + 1)) + " is null");
				}
				lastType = obj != null ? obj.GetType() : type;
			}
			return obj;
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray)
			{
				return t.GetElementType();
			}
			if (t.IsGenericType)
			{
				return t.GetGenericArguments()[0];
			}
			return typeof(object);
		}

		// Sets the last member; value types met on the way are written back.
		static object SetChain(object obj, Type type, string[] members, int i, string raw, out string shown)
		{
			Member m = Need(type, members[i]);
			object target = Target(m, obj);
			int index = IndexOf(members[i]);
			if (i == members.Length - 1)
			{
				if (index >= 0)
				{
					IList list = (IList)m.Get(target);
					object v = Convert(raw, ElementType(m.Type));
					list[index] = v;
					shown = Format(v);
				}
				else
				{
					object v = Convert(raw, m.Type);
					m.Set(target, v);
					shown = Format(m.Get(target));
				}
				return obj;
			}
			object child = m.Get(target);
			IList holder = null;
			if (index >= 0)
			{
				holder = (IList)child;
				child = holder[index];
			}
			if (child == null)
			{
				throw new CommandError(string.Join(".", members.Take(i + 1)) + " is null");
			}
			object changed = SetChain(child, child.GetType(), members, i + 1, raw, out shown);
			if (child.GetType().IsValueType)
			{
				if (holder != null)
				{
					holder[index] = changed;
				}
				else
				{
					m.Set(target, changed);
				}
			}
			return obj;
		}

		// ---- get / set / call ----

		static string Get(string rest)
		{
			if (rest.Length == 0)
			{
				throw new CommandError("get PATH");
			}
			Head h = Resolve(rest);
			Type t;
			object v = GetChain(h.Obj, h.Type, h.Members, out t);
			return Format(v);
		}

		// The path may hold spaces ("op som/x/Toggle.isOn false"): the shortest run of words that
		// resolves is the path, the rest the value. A quoted path is taken as it is.
		static string Set(string rest)
		{
			string path, value;
			Head h = SplitPath(rest, out path, out value, false);
			if (h.Members.Length == 0)
			{
				throw new CommandError("set PATH VALUE: no member named in \"" + path + "\"");
			}
			string shown;
			SetChain(h.Obj, h.Type, h.Members, 0, value, out shown);
			return "ok: " + path + " = " + shown;
		}

		// An object with its scripts, as a scene would have it: made inactive, scripts added and
		// filled, then activated (Awake/OnEnable run unless its parent is inactive).
		static string Add(string rest)
		{
			List<string> words = Words(rest);
			if (words.Count == 0)
			{
				throw new CommandError("add PATH [SCRIPT...]");
			}
			string path = words[0];
			int slash = path.LastIndexOf('/');
			GameObject parent = slash < 0 ? null : FindObject(path.Substring(0, slash));
			if (slash >= 0 && parent == null)
			{
				throw new CommandError("no object " + path.Substring(0, slash));
			}
			var types = new List<Type>();
			foreach (string s in words.Skip(1))
			{
				Type t = Scenes.FindType(s);
				if (t == null || !typeof(Component).IsAssignableFrom(t))
				{
					throw new CommandError("no script " + s);
				}
				types.Add(t);
			}
			var go = new GameObject(path.Substring(slash + 1));
			go.SetActive(false);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
			}
			var components = new List<Component>();
			foreach (Type t in types)
			{
				components.Add(t == typeof(Transform) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t));
			}
			Filler.FillAll(components);
			go.SetActive(true);
			return "ok: added " + path;
		}

		static string Call(string rest)
		{
			string path, args;
			Head h = SplitPath(rest, out path, out args, true);
			if (h.Members.Length == 0)
			{
				throw new CommandError("call PATH.method [args]");
			}
			string methodName = h.Members[h.Members.Length - 1];
			Type t;
			object target = GetChain(h.Obj, h.Type, h.Members.Take(h.Members.Length - 1).ToArray(), out t);
			if (target != null)
			{
				t = target.GetType();
			}
			List<string> words = Words(args);
			MethodInfo method = null;
			object[] values = null;
			string why = "no method " + methodName + " on " + t.Name;
			foreach (MethodInfo m in FindMethods(t, methodName).OrderBy(m => m.GetParameters().Length == words.Count ? 0 : 1))
			{
				try
				{
					values = Arguments(m, words);
					method = m;
					break;
				}
				catch (Exception e)
				{
					why = e.Message;
				}
			}
			if (method == null)
			{
				throw new CommandError(why);
			}
			if (!method.IsStatic && target == null)
			{
				throw new CommandError("no instance for " + t.Name + "." + methodName);
			}
			object r = method.Invoke(method.IsStatic ? null : target, values);
			if (r is IEnumerator && method.ReturnType == typeof(IEnumerator))
			{
				// A coroutine runs as its caller in the game would start it: on the script called, or
				// (a static one) on a script of the loaded scenes; "frames" carries it on.
				MonoBehaviour runner = target as MonoBehaviour ?? UnityEngine.Object.FindObjectOfType<MonoBehaviour>();
				if (runner == null)
				{
					throw new CommandError("no script to run the coroutine " + methodName + " on");
				}
				runner.StartCoroutine((IEnumerator)r);
				Host.ProcessPendingLoads();
				return "ok: coroutine " + methodName + " started";
			}
			Host.ProcessPendingLoads();
			if (method.ReturnType == typeof(void))
			{
				return "ok";
			}
			return Format(r);
		}

		static object[] Arguments(MethodInfo m, List<string> words)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (words.Count > ps.Length)
			{
				// more words than parameters: the rest goes to a last string parameter
				if (ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(string))
				{
					var joined = words.Take(ps.Length - 1).ToList();
					joined.Add(string.Join(" ", words.Skip(ps.Length - 1)));
					words = joined;
				}
				else
				{
					throw new CommandError(m.Name + " takes " + ps.Length + " argument(s)");
				}
			}
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i < words.Count)
				{
					values[i] = Convert(words[i], ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType);
				}
				else if (ps[i].HasDefaultValue)
				{
					values[i] = ps[i].DefaultValue;
				}
				else
				{
					throw new CommandError(m.Name + " takes " + ps.Length + " argument(s)");
				}
			}
			return values;
		}

		static Head SplitPath(string rest, out string path, out string remainder, bool method)
		{
			rest = rest.Trim();
			if (rest.StartsWith("\""))
			{
				int close = rest.IndexOf('"', 1);
				if (close > 0)
				{
					path = rest.Substring(1, close - 1);
					remainder = rest.Substring(close + 1).Trim();
					return Resolve(path);
				}
			}
			string[] words = rest.Split(' ');
			Exception firstError = null;
			for (int k = 1; k <= words.Length; k++)
			{
				path = string.Join(" ", words.Take(k));
				remainder = string.Join(" ", words.Skip(k)).Trim();
				if (!method && k == words.Length && words.Length > 1)
				{
					break; // a set needs a value
				}
				try
				{
					Head h = Resolve(path);
					if (h.Members.Length > 0 && Resolves(h, method))
					{
						return h;
					}
				}
				catch (Exception e)
				{
					if (firstError == null || (firstError.Message.StartsWith("no GameObject") && !e.Message.StartsWith("no GameObject")))
					{
						firstError = e;
					}
				}
			}
			if (firstError != null)
			{
				throw firstError;
			}
			throw new CommandError("cannot resolve \"" + rest + "\"");
		}

		// Whether the head's members lead to a member (set) or a method (call).
		static bool Resolves(Head h, bool method)
		{
			Type t;
			int n = h.Members.Length;
			object o = GetChain(h.Obj, h.Type, h.Members.Take(n - 1).ToArray(), out t);
			if (o != null)
			{
				t = o.GetType();
			}
			if (method)
			{
				if (!FindMethods(t, h.Members[n - 1]).Any())
				{
					throw new CommandError("no method " + h.Members[n - 1] + " on " + t.Name);
				}
				return true;
			}
			Need(t, h.Members[n - 1]);
			return true;
		}

		// ---- values ----

		static List<string> Words(string s)
		{
			var list = new List<string>();
			int i = 0;
			while (i < s.Length)
			{
				if (s[i] == ' ')
				{
					i++;
					continue;
				}
				if (s[i] == '"')
				{
					int close = s.IndexOf('"', i + 1);
					if (close < 0)
					{
						close = s.Length;
					}
					list.Add(s.Substring(i + 1, close - i - 1));
					i = close + 1;
					continue;
				}
				int end = s.IndexOf(' ', i);
				if (end < 0)
				{
					end = s.Length;
				}
				list.Add(s.Substring(i, end - i));
				i = end;
			}
			return list;
		}

		static string Unquote(string s)
		{
			s = (s ?? "").Trim();
			if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
			{
				return s.Substring(1, s.Length - 2);
			}
			return s;
		}

		public static object Convert(string raw, Type t)
		{
			string s = Unquote(raw);
			if (t == typeof(string))
			{
				return s;
			}
			if (!t.IsValueType && s == "null")
			{
				return null;
			}
			Type under = Nullable.GetUnderlyingType(t);
			if (under != null)
			{
				return s == "null" || s == "" ? null : Convert(s, under);
			}
			if (t == typeof(bool))
			{
				switch (s.ToLowerInvariant())
				{
					case "true": case "1": case "yes": case "on": return true;
					case "false": case "0": case "no": case "off": return false;
				}
				throw new CommandError("not a bool: " + s);
			}
			if (t.IsEnum)
			{
				return Enum.Parse(t, s, true);
			}
			if (t.IsPrimitive || t == typeof(decimal))
			{
				try
				{
					return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					throw new CommandError("not a " + t.Name + ": " + s);
				}
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = FindObject(s);
				if (go == null)
				{
					throw new CommandError("no GameObject \"" + s + "\"");
				}
				if (t == typeof(GameObject))
				{
					return go;
				}
				Component c = go.GetComponent(t);
				if (c == null)
				{
					throw new CommandError("\"" + s + "\" has no " + t.Name);
				}
				return c;
			}
			if (t == typeof(object))
			{
				return s;
			}
			if (t.IsValueType)
			{
				// Vector2/3/4, Color...: numbers separated by commas or spaces
				string[] nums = s.Trim('(', ')').Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				var floats = nums.Select(n => (object)float.Parse(n, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
				ConstructorInfo ctor = t.GetConstructor(Enumerable.Repeat(typeof(float), floats.Length).ToArray());
				if (ctor != null)
				{
					return ctor.Invoke(floats);
				}
			}
			if (s == "new" && t.IsClass && t.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				// A new entry of a serializable class (an inspector list item); its fields are set after
				return Activator.CreateInstance(t);
			}
			if (t.IsArray)
			{
				// An inspector array: "a|b|c", each part made as one element
				string[] parts = s.Length == 0 ? new string[0] : s.Split('|');
				Array arr = Array.CreateInstance(t.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
				{
					arr.SetValue(Convert(parts[i], t.GetElementType()), i);
				}
				return arr;
			}
			if (t.IsAssignableFrom(typeof(Texture2D)) && File.Exists(s))
			{
				// An image file as a texture named after the file (the art the project does not ship)
				var tex = new Texture2D(1, 1);
				tex.LoadImage(File.ReadAllBytes(s));
				tex.name = Path.GetFileNameWithoutExtension(s);
				return tex;
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				// An asset (Texture2D, AudioClip...) by its Resources path
				return Resources.Load(s, t);
			}
			throw new CommandError("cannot make a " + t.Name + " from \"" + s + "\"");
		}

		public static string Format(object v)
		{
			if (v == null)
			{
				return "null";
			}
			UnityEngine.Object u = v as UnityEngine.Object;
			if (!ReferenceEquals(u, null))
			{
				return u == null ? "null" : u.name;
			}
			if (v is string)
			{
				return (string)v;
			}
			if (v is bool)
			{
				return (bool)v ? "true" : "false";
			}
			if (v is float)
			{
				return ((float)v).ToString(CultureInfo.InvariantCulture);
			}
			if (v is double)
			{
				return ((double)v).ToString(CultureInfo.InvariantCulture);
			}
			IDictionary d = v as IDictionary;
			if (d != null)
			{
				var items = new List<string>();
				foreach (DictionaryEntry e in d)
				{
					items.Add(Format(e.Key) + ": " + Format(e.Value));
				}
				return "{" + string.Join(", ", items) + "}";
			}
			IEnumerable en = v as IEnumerable;
			if (en != null)
			{
				var items = new List<string>();
				foreach (object o in en)
				{
					items.Add(Format(o));
				}
				return "[" + string.Join(", ", items) + "]";
			}
			IFormattable f = v as IFormattable;
			if (f != null && v.GetType().IsPrimitive)
			{
				return f.ToString(null, CultureInfo.InvariantCulture);
			}
			return v.ToString();
		}
	}
}
