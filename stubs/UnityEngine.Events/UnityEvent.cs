// Stand-in for Unity's UnityEngine.Events (engine not available here): UnityAction delegates and
// UnityEvent / UnityEvent<T0> with runtime listeners, called in the order they were added.
// Instantiate gives each copied component its own event with the same listeners (CloneEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        internal void AddDelegate(Delegate listener)
        {
            if (listener != null)
            {
                m_Listeners.Add(listener);
            }
        }

        // Listeners added while the event runs are called from the next Invoke on.
        internal Delegate[] Snapshot()
        {
            return m_Listeners.ToArray();
        }

        /// <summary>A new event of the same type holding the same listeners (for Instantiate).</summary>
        internal UnityEventBase CloneEvent()
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.m_Listeners.AddRange(m_Listeners);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
