// Stand-in for Unity's events (UnityEngine.Events): UnityAction delegates and UnityEvents holding runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal abstract int ListenerCount { get; }
        public abstract void RemoveAllListeners();
        /// <summary>
        /// Always 0 here, since this stub keeps no persistent listeners; Unity counts the listeners
        /// set up in the Inspector.
        /// </summary>
        public int GetPersistentEventCount() => 0;
    }

    // Listeners run in the order they were added; Invoke works on a copy, so listeners may change the list.
    [Serializable]
    public abstract class UnityEventOf<TDelegate> : UnityEventBase where TDelegate : Delegate
    {
        readonly List<TDelegate> m_listeners = new List<TDelegate>();
        internal override int ListenerCount => m_listeners.Count;
        protected void Add(TDelegate call) { if (call != null) m_listeners.Add(call); }
        /// <summary>
        /// Removes only the first equal listener; Unity removes every runtime listener with the
        /// same target and method.
        /// </summary>
        protected void Remove(TDelegate call) { m_listeners.Remove(call); }
        public override void RemoveAllListeners() { m_listeners.Clear(); }
        protected TDelegate[] Calls => m_listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventOf<UnityAction>
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (UnityAction a in Calls) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventOf<UnityAction<T0>>
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls) a(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventOf<UnityAction<T0, T1>>
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Calls) a(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventOf<UnityAction<T0, T1, T2>>
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> a in Calls) a(arg0, arg1, arg2); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventOf<UnityAction<T0, T1, T2, T3>>
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (UnityAction<T0, T1, T2, T3> a in Calls) a(arg0, arg1, arg2, arg3); }
    }
}
