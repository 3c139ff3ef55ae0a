// The host's stand-in for a scene's Inspector wiring: fills the serialized fields of a script
// that a scene would have set, the way Unity's serializer leaves them (empty arrays and lists,
// "" strings) plus one child object per referenced component or GameObject (shared by the scripts
// of an object that name it alike), the object's own component, or nothing for a run-time slot.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

#pragma warning disable SYSLIB0050 // the serializer attribute flags are what Unity reads too

namespace Player
{
	public static class Filler
	{
		// Components already in the set being built (the roots of one scene): a field whose type is
		// a script found here points to it, as a scene's reference would.
		[ThreadStatic] static List<Component> batch;

		const BindingFlags DeclaredInstance =
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void Fill(Component c)
		{
			Fill(c, 0);
		}

		// Fills every component of the given list, letting script fields refer to one another.
		internal static void FillAll(List<Component> components)
		{
			List<Component> old = batch;
			batch = components;
			try
			{
				foreach (Component c in components)
				{
					Fill(c, 0);
				}
			}
			finally
			{
				batch = old;
			}
		}

		static void Fill(Component c, int depth)
		{
			if (c == null || !(c is MonoBehaviour))
			{
				return;
			}
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				try
				{
					if ((f.GetValue(c) != null && !IsDestroyedUnityObject(f.GetValue(c))) || VaziosNaCena.Contains(f.DeclaringType.Name + "." + f.Name))
					{
						continue;
					}
					object value = (object)Proprio(c, f) ?? MakeValue(f.FieldType, f.Name, c.gameObject, depth, true);
					if (value != null)
					{
						f.SetValue(c, value);
					}
				}
				catch (Exception e)
				{
					Host.Log?.Invoke("Player: could not fill " + c.GetType().Name + "." + f.Name + ": " + e.Message);
				}
			}
		}

		// Run-time slots a saved scene or prefab leaves empty: what the game fills as it runs (the
		// passenger in the turnstile) and the links its author draws between placed objects (a
		// waypoint's next and alternative points), which a lone object put in has none of.
		static readonly HashSet<string> VaziosNaCena = new HashSet<string>
		{
			"Catraca.passageiroNaCatraca", "PedsCYVEVIAWayPoint.nextWayPoint", "PedsCYVEVIAWayPoint.altWayPoint",
		};

		// The first field of a component type the object itself carries is that component (a bus's
		// body, vehicle and input, a camera's Camera); later fields of the type are other objects'
		// (a trailer's body), a Transform is a point of its own, a script's own type a peer.
		static Component Proprio(Component c, FieldInfo f)
		{
			Type t = f.FieldType;
			if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Transform) || t.IsInstanceOfType(c) || c.GetComponent(t) == null)
			{
				return null;
			}
			return SerializedFields(c.GetType()).First(g => g.FieldType == t) == f ? c.GetComponent(t) : null;
		}

		static bool IsDestroyedUnityObject(object o)
		{
			UnityEngine.Object u = o as UnityEngine.Object;
			return !ReferenceEquals(u, null) && u == null;
		}

		// The fields Unity serializes, from the script's class down to (not incl.) MonoBehaviour.
		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			var chain = new List<Type>();
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
			{
				if (k.Assembly == typeof(MonoBehaviour).Assembly)
				{
					break; // engine classes hold no scene wiring
				}
				chain.Add(k);
			}
			chain.Reverse();
			foreach (Type k in chain)
			{
				foreach (FieldInfo f in k.GetFields(DeclaredInstance))
				{
					if (IsSerialized(f))
					{
						yield return f;
					}
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral)
			{
				return false;
			}
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || HasAttribute(f, "NonSerializedAttribute"))
			{
				return false;
			}
			if (f.Name.Contains("<"))
			{
				return false; // compiler-made backing fields
			}
			return f.IsPublic || HasAttribute(f, "SerializeField") || HasAttribute(f, "SerializeFieldAttribute");
		}

		static bool HasAttribute(MemberInfo m, string name)
		{
			foreach (object a in m.GetCustomAttributes(true))
			{
				if (a.GetType().Name == name)
				{
					return true;
				}
			}
			return false;
		}

		static object MakeValue(Type t, string fieldName, GameObject owner, int depth, bool allowPlainClass)
		{
			if (t == typeof(string))
			{
				return "";
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(t);
			}
			if (t.IsValueType || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object))
			{
				return null;
			}
			if (t == typeof(GameObject))
			{
				return owner.transform.Find(fieldName)?.gameObject ?? NewChild(owner, fieldName);
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				return MakeComponent(t, fieldName, owner, depth);
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				return MakeAsset(t, fieldName);
			}
			if (allowPlainClass && !t.IsAbstract && IsSerializableClass(t))
			{
				object o = NewInstance(t);
				if (o != null && t.Assembly != typeof(MonoBehaviour).Assembly)
				{
					FillPlain(o, owner, depth);
				}
				return o;
			}
			return null;
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && ((t.Attributes & TypeAttributes.Serializable) != 0 || HasAttribute(t, "SerializableAttribute"));
		}

		// One level: the fields of a [Serializable] class get the same treatment, but its own plain
		// class fields are left null.
		static void FillPlain(object o, GameObject owner, int depth)
		{
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!IsSerialized(f))
				{
					continue;
				}
				try
				{
					if (f.GetValue(o) != null)
					{
						continue;
					}
					object v = MakeValue(f.FieldType, f.Name, owner, depth, false);
					if (v != null)
					{
						f.SetValue(o, v);
					}
				}
				catch (Exception e)
				{
					Host.Log?.Invoke("Player: could not fill " + o.GetType().Name + "." + f.Name + ": " + e.Message);
				}
			}
		}

		static GameObject NewChild(GameObject owner, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		static Component MakeComponent(Type t, string fieldName, GameObject owner, int depth)
		{
			// The child named after the field that another script of the object already has: a scene
			// wires both to that one object (a screen's dropdown and its translator's).
			Component mesmo = owner.transform.Find(fieldName)?.GetComponent(t);
			if (mesmo != null)
			{
				return mesmo;
			}
			// A script the scene holds elsewhere is referenced, not made again.
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly)
			{
				Component existing = FindExisting(t);
				if (existing != null)
				{
					return existing;
				}
				// The root scripts of a scene (a bus's controls, the map's MEPCONTROL...) live in their
				// own scene: a field of that type elsewhere is wired at run time, so it stays null.
				if (Scenes.IsRootScript(t))
				{
					return null;
				}
			}
			Type concrete = Concrete(t);
			GameObject child = NewChild(owner, fieldName);
			if (concrete == null)
			{
				return null;
			}
			if (concrete == typeof(Transform))
			{
				return child.transform;
			}
			Component added = child.GetComponent(concrete);
			if (added == null)
			{
				added = child.AddComponent(concrete);
			}
			// The scripts made for a field get their own wiring too, a few levels deep.
			if (added is MonoBehaviour && depth < 2)
			{
				Fill(added, depth + 1);
			}
			return added;
		}

		static Component FindExisting(Type t)
		{
			if (batch != null)
			{
				foreach (Component c in batch)
				{
					if (c != null && t.IsInstanceOfType(c))
					{
						return c;
					}
				}
			}
			return null;
		}

		// Abstract engine types get the usual concrete one.
		static Type Concrete(Type t)
		{
			if (!t.IsAbstract)
			{
				return t;
			}
			string[] prefer;
			switch (t.Name)
			{
				case "Renderer": prefer = new[] { "MeshRenderer" }; break;
				case "Collider": prefer = new[] { "BoxCollider" }; break;
				case "Graphic":
				case "MaskableGraphic": prefer = new[] { "Image", "Text" }; break;
				case "Selectable": prefer = new[] { "Button" }; break;
				default: prefer = new string[0]; break;
			}
			foreach (string name in prefer)
			{
				foreach (Type k in t.Assembly.GetTypes())
				{
					if (k.Name == name && t.IsAssignableFrom(k) && !k.IsAbstract)
					{
						return k;
					}
				}
			}
			return null;
		}

		static object MakeAsset(Type t, string fieldName)
		{
			if (typeof(Texture).IsAssignableFrom(t) && t.IsAssignableFrom(typeof(Texture2D)))
			{
				var tex = new Texture2D(1, 1);
				tex.name = fieldName;
				return tex;
			}
			if (t.IsAbstract)
			{
				return null;
			}
			object o = NewInstance(t);
			UnityEngine.Object u = o as UnityEngine.Object;
			if (!ReferenceEquals(u, null))
			{
				try { u.name = fieldName; } catch { }
			}
			return o;
		}

		static object NewInstance(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null)
			{
				return null;
			}
			try
			{
				return ctor.Invoke(null);
			}
			catch
			{
				return null;
			}
		}
	}
}
