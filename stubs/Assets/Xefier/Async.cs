// Stand-in for the Xefier threading asset (Xefier.Threading.Asynchronous): Run runs the action at
// once; Instantiate instantiates at once and reports Ready (also to handlers added afterwards).
// No ThreadPriority here: the scripts that import this namespace mean UnityEngine.ThreadPriority.
using System;
using UnityEngine;

namespace Xefier.Threading.Asynchronous
{
    public static class Async
    {
        public static void Run(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static Async<T> Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : UnityEngine.Object
        {
            Async<T> handle = new Async<T>();
            handle.Complete(UnityEngine.Object.Instantiate(original, position, rotation, parent));
            return handle;
        }

        // Destroys the instance of the handle (if it was made). The flag is accepted as the
        // callers pass it; the destruction is always the normal (end of frame) one.
        public static void Destroy(Async<GameObject> handle, bool flag)
        {
            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            if (handle.Instance != null)
            {
                UnityEngine.Object.Destroy(handle.Instance);
            }
        }
    }

    public class Async<T>
    {
        public T Instance { get; private set; }
        public bool IsDone { get; private set; }

        Action<Async<T>> ready;

        // Raised once the instance exists; a handler added after that is called at once.
        public event Action<Async<T>> Ready
        {
            add
            {
                if (IsDone)
                {
                    if (value != null)
                    {
                        value(this);
                    }
                }
                else
                {
                    ready += value;
                }
            }
            remove
            {
                ready -= value;
            }
        }

        internal void Complete(T instance)
        {
            Instance = instance;
            IsDone = true;
            Action<Async<T>> handlers = ready;
            ready = null;
            if (handlers != null)
            {
                handlers(this);
            }
        }

        public override string ToString()
        {
            return "Async<" + typeof(T).Name + ">(" + (IsDone ? "done: " + Instance : "pending") + ")";
        }
    }
}
