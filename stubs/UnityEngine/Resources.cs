// Stand-in for Unity's Resources: the project ships no art, so Load gives a blank placeholder of the asked type,
// cached per (path, type): an asset GameObject (no components, in no scene), a 1x1 Texture2D, an empty AudioClip,
// a new Material; other types null. Objects registered by the host (Host.RegisterResource) come first.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly HashSet<Object> s_assets = new HashSet<Object>();

        internal static void ResetState()
        {
            s_cache.Clear();
            s_registered.Clear();
            s_assets.Clear();
        }

        internal static bool IsAsset(Object o)
        {
            if (s_assets.Contains(o)) return true;
            if (o is GameObject g) return g.SceneOf() == SceneState.assets;
            if (o is Component c && (object)c.m_gameObject != null) return c.m_gameObject.SceneOf() == SceneState.assets;
            return false;
        }

        internal static GameObject NewAssetGameObject(string name)
        {
            SceneState.creatingAsset = true;
            try { return new GameObject(name); }
            finally { SceneState.creatingAsset = false; }
        }

        internal static void Register(string path, Object obj)
        {
            if (obj is GameObject g && (object)g.m_transform.m_parent == null && g.m_scene != SceneState.assets)
            {
                var before = Engine.SnapshotActive(g);
                g.m_scene = SceneState.assets;
                Engine.ApplyActiveChanges(before);
            }
            if (!(obj is GameObject) && !(obj is Component)) s_assets.Add(obj);
            s_registered[path] = obj;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            if (path != null && s_registered.TryGetValue(path, out Object reg) && Object.IsAlive(reg))
            {
                if (type.IsInstanceOfType(reg)) return reg;
                if (reg is GameObject rg && typeof(Component).IsAssignableFrom(type)) return rg.GetComponent(type);
            }
            var key = (path ?? "", type);
            if (s_cache.TryGetValue(key, out Object cached) && Object.IsAlive(cached)) return cached;
            Object made = MakePlaceholder(path ?? "", type);
            if ((object)made != null)
            {
                s_cache[key] = made;
                if (!(made is GameObject)) s_assets.Add(made);
            }
            return made;
        }

        static Object MakePlaceholder(string path, Type type)
        {
            string name = path;
            int slash = name.LastIndexOf('/');
            if (slash >= 0) name = name.Substring(slash + 1);
            Object o;
            if (type == typeof(Object) || type == typeof(GameObject)) return NewAssetGameObject(name);
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(1, 1);
            else if (type == typeof(AudioClip)) o = new AudioClip();
            else if (type == typeof(Material)) o = new Material();
            else return null;
            o.name = name;
            return o;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The asset is loaded at once during this call, and only the request's completion waits
        /// for the next frame; Unity loads it in the background.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { m_asset = Load(path, type) };
            SceneState.nextFrameOps.Add(r);
            return r;
        }

        /// <summary>
        /// No assets are freed here: the operation is only queued and completes at the start of the
        /// next frame, whereas Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            SceneState.nextFrameOps.Add(op);
            return op;
        }

        /// <summary>
        /// Does nothing, unlike Unity, which frees the given asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        // Every object of the type, inactive ones and assets included.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            var seen = new HashSet<Object>();
            foreach (GameObject g in Engine.objects)
            {
                if (g.m_destroyed) continue;
                if (type.IsInstanceOfType(g) && seen.Add(g)) found.Add(g);
                foreach (Component c in g.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c) && seen.Add(c)) found.Add(c);
            }
            foreach (Object o in s_assets)
                if (Object.IsAlive(o) && type.IsInstanceOfType(o) && seen.Add(o)) found.Add(o);
            Array a = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
            return (Object[])a;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            Object[] all = FindObjectsOfTypeAll(typeof(T));
            var r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }
    }
}
