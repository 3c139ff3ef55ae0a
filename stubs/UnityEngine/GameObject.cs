// Stand-in for Unity's GameObject: a node of the real hierarchy with components, tag, layer, active state, Find and messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal SceneData m_scene;   // meaningful on roots: the scene (or DontDestroyOnLoad / assets) the hierarchy lives in
        string m_tag = "Untagged";

        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for other
        /// values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            base.name = name;
            Engine.RegisterGameObject(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        // Clone constructor: registered but without a Transform yet (the cloner adds it).
        internal GameObject(string name, bool raw)
        {
            base.name = name;
            Engine.RegisterGameObject(this, raw);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;

        public Scene scene => new Scene(SceneOf());

        internal SceneData SceneOf()
        {
            Transform t = m_transform;
            if ((object)t == null) return m_scene;
            while ((object)t.m_parent != null) t = t.m_parent;
            return t.m_gameObject.m_scene;
        }

        public string tag
        {
            get { return m_tag; }
            // Any tag is accepted here, and null or empty becomes "Untagged"; Unity throws a
            // UnityException when the tag is not defined in the Tag Manager.
            set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) => m_tag == tag;

        // ---- active state ----
        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed) return false;
                Transform t = m_transform;
                GameObject g = this;
                while (true)
                {
                    if (!g.m_activeSelf) return false;
                    if ((object)t == null || (object)t.m_parent == null) break;
                    t = t.m_parent;
                    g = t.m_gameObject;
                }
                return g.m_scene != null && g.m_scene.isLoaded;
            }
        }

        // Obsolete Unity API still used by the scripts.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            var before = Engine.SnapshotActive(this);
            m_activeSelf = value;
            Engine.ApplyActiveChanges(before);
        }

        // ---- components ----
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);
        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
            {
                Type t = c.GetType();
                while (t != null && t != typeof(Object))
                {
                    if (t.Name == type || t.FullName == type) return c;
                    t = t.BaseType;
                }
            }
            return null;
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public Component[] GetComponents(Type type) => ToTypedArray(type, Collect(type, false, Scope.Self));
        public T[] GetComponents<T>() => CollectT<T>(false, Scope.Self).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(CollectT<T>(false, Scope.Self)); }

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> l = Collect(type, includeInactive, Scope.Children);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> l = CollectT<T>(includeInactive, Scope.Children);
            return l.Count > 0 ? l[0] : default(T);
        }
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => ToTypedArray(type, Collect(type, includeInactive, Scope.Children));
        public T[] GetComponentsInChildren<T>() => CollectT<T>(false, Scope.Children).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => CollectT<T>(includeInactive, Scope.Children).ToArray();
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(CollectT<T>(includeInactive, Scope.Children)); }

        public Component GetComponentInParent(Type type)
        {
            List<Component> l = Collect(type, false, Scope.Parents);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInParent<T>()
        {
            List<T> l = CollectT<T>(false, Scope.Parents);
            return l.Count > 0 ? l[0] : default(T);
        }
        public Component[] GetComponentsInParent(Type type) => GetComponentsInParent(type, false);
        public Component[] GetComponentsInParent(Type type, bool includeInactive) => ToTypedArray(type, Collect(type, includeInactive, Scope.Parents));
        public T[] GetComponentsInParent<T>() => CollectT<T>(false, Scope.Parents).ToArray();
        public T[] GetComponentsInParent<T>(bool includeInactive) => CollectT<T>(includeInactive, Scope.Parents).ToArray();

        internal enum Scope { Self, Children, Parents }

        IEnumerable<GameObject> Walk(Scope scope, bool includeInactive)
        {
            if (scope == Scope.Self) { yield return this; yield break; }
            if (scope == Scope.Parents)
            {
                for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                    if (includeInactive || t.m_gameObject.activeInHierarchy) yield return t.m_gameObject;
                yield break;
            }
            // depth first, self first
            var stack = new Stack<Transform>();
            stack.Push(m_transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!includeInactive && !t.m_gameObject.activeInHierarchy) continue;
                yield return t.m_gameObject;
                for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
            }
        }

        List<Component> Collect(Type type, bool includeInactive, Scope scope)
        {
            var result = new List<Component>();
            foreach (GameObject g in Walk(scope, includeInactive))
                foreach (Component c in g.m_components)
                    if (type.IsInstanceOfType(c)) result.Add(c);
            return result;
        }

        List<T> CollectT<T>(bool includeInactive, Scope scope)
        {
            var result = new List<T>();
            foreach (GameObject g in Walk(scope, includeInactive))
                foreach (Component c in g.m_components)
                    if (c is T t) result.Add(t);
            return result;
        }

        static Component[] ToTypedArray(Type type, List<Component> list)
        {
            Type elem = typeof(Component).IsAssignableFrom(type) ? type : typeof(Component);
            Array a = Array.CreateInstance(elem, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Component[])a;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.SendMessageTo(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in new List<GameObject>(Walk(Scope.Children, false)))
                received |= Engine.SendMessageTo(g, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- static finds (active objects of the loaded scenes and DontDestroyOnLoad) ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject g in Engine.LiveGameObjects())
                    if (g.name == name && g.activeInHierarchy) return g;
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject g in Engine.LiveGameObjects())
            {
                if (g.name != first) continue;
                if (rootOnly && (object)g.m_transform.m_parent != null) continue;
                Transform t = string.IsNullOrEmpty(rest) ? g.m_transform : g.m_transform.Find(rest);
                if ((object)t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined just gives null here; Unity throws a UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.m_tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, where Unity throws as it does in
        /// FindGameObjectWithTag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.m_tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }
}
