// Stand-in for UnityEngine.MonoBehaviour (Unity engine): a script whose engine messages (Awake,
// OnEnable, Start, Update, ...) are found by name and called by the host, with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Awake once, then OnEnable when enabled: the object has just become active.</summary>
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", null);
                if (isDestroyed || !owner.activeInHierarchy) return;
            }
            if (enabled) Call("OnEnable", null);
        }

        /// <summary>OnDisable: the script was disabled, or its object has just become inactive.</summary>
        internal void Deactivate(bool objectInactive)
        {
            if (!awoken) return;
            if (!objectInactive || enabled) Call("OnDisable", null);
            if (objectInactive) StopAllCoroutines();
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = Find(GetType(), methodName, value);
            if (method == null) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the other scripts.
                Debug.LogError(e.InnerException);
                Host.lastException = e.InnerException;
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        private static MethodInfo Find(Type type, string methodName, object value)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
                    }
                }
                found = methods[(type, methodName)] = list.ToArray();
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] p = m.GetParameters();
                // With no value, a one-parameter method taking a reference type is still chosen
                // and called with null; Unity does not call Update or other frame messages that
                // take parameters.
                if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
            }
            foreach (MethodInfo m in found)
            {
                if (m.GetParameters().Length == 0) return m;
            }
            return null;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.Stop();
            coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.routine == routine) StopCoroutine(c);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
            coroutines.Clear();
        }
    }
}
