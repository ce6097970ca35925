// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0> (Unity engine): a list of listeners
// called in the order they were added. Listeners set in a scene's inspector cannot exist here, so
// the host and tests wire them with AddListener.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>What every UnityEvent shares: its listeners, kept as delegates.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddDelegate(Delegate call)
        {
            if (call != null) listeners.Add(call);
        }

        /// <summary>Removes every registration equal to <paramref name="call"/>.</summary>
        protected void RemoveDelegate(Delegate call)
        {
            if (call != null) listeners.RemoveAll(d => d.Equals(call));
        }

        /// <summary>A copy, so a listener may add or remove listeners while the event runs.</summary>
        protected Delegate[] Snapshot() { return listeners.ToArray(); }

        /// <summary>Removes the listeners added from code.</summary>

        /// <summary>Host-side readback: how many listeners are registered.</summary>
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
