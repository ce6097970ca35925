// The engine's part (no Unity type): the host that the tests and the example drive. It keeps the
// live objects, steps frames (Start, FixedUpdate, Update, coroutines, LateUpdate, destroys) and
// puts the engine's static state back between plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(Object target, double at)> pendingDestroys = new List<(Object, double)>();

        /// <summary>The last exception a script threw (the engine logs it and goes on).</summary>
        public static Exception lastException { get; internal set; }

        /// <summary>Called with the build index once a scene load completes: the host builds that scene's objects.</summary>
        public static Action<int> onSceneLoaded;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects(bool includeInactive)
        {
            return objects.Where(g => !g.isDestroyed && g.inScene && (includeInactive || g.activeInHierarchy)).ToList();
        }

        /// <summary>Keeps <paramref name="prefab"/> out of the scene: no lifecycle, not found, only instantiated.</summary>
        public static void MakePrefab(GameObject prefab) { prefab.isPrefab = true; }

        /// <summary>Runs one frame of <paramref name="dt"/> unscaled seconds.</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.BeginFrame(dt);
            foreach (MonoBehaviour mb in Running())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    mb.Call("Start", null);
                }
            }
            if (Time.timeScale > 0f) Send("FixedUpdate");
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            foreach (var pending in pendingDestroys.Where(p => p.at <= Time.timeAsDouble + 1e-6).ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.target);
            }
            SceneManager.Advance();
        }

        /// <summary>Runs frames of <paramref name="dt"/> seconds for about <paramref name="seconds"/> seconds.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        private static List<MonoBehaviour> Running()
        {
            return SceneObjects(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started && !mb.isDestroyed && mb.isActiveAndEnabled) mb.Call(message, null);
            }
        }

        private static void RunCoroutines()
        {
            foreach (MonoBehaviour mb in Running())
            {
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (!mb.isDestroyed && mb.gameObject.activeInHierarchy && c.IsReady()) c.MoveNext();
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float t)
        {
            if (ReferenceEquals(target, null)) return;
            pendingDestroys.Add((target, Time.timeAsDouble + t));
        }

        internal static void DestroyNow(Object target)
        {
            if (ReferenceEquals(target, null) || target.isDestroyed) return;
            if (target is GameObject go)
            {
                List<GameObject> tree = go.transform.Tree().Select(t => t.gameObject).ToList();
                foreach (GameObject g in tree)
                {
                    bool active = g.activeInHierarchy;
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (active && mb.enabled && mb.awoken) mb.Call("OnDisable", null);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        mb.StopAllCoroutines();
                        if (mb.awoken) mb.Call("OnDestroy", null);
                    }
                }
                go.transform.DetachFromParent();
                foreach (GameObject g in tree)
                {
                    g.isDestroyed = true;
                    foreach (Component c in g.components) c.isDestroyed = true;
                    objects.Remove(g);
                }
            }
            else if (target is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                if (component is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("OnDisable", null);
                    mb.StopAllCoroutines();
                    if (mb.awoken) mb.Call("OnDestroy", null);
                }
                component.isDestroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                target.isDestroyed = true;
            }
        }

        /// <summary>Destroys every object of the active scene but those kept by DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.inScene && !g.keptOnLoad).ToList())
            {
                DestroyNow(go);
            }
        }

        /// <summary>Ends the play: every object goes, and the engine's static state is put back as at a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform == null || g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            pendingDestroys.Clear();
            onSceneLoaded = null;
            lastException = null;
            foreach (Type type in typeof(Host).Assembly.GetTypes())
            {
                MethodInfo reset = type.GetMethod("HostReset", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (reset != null && !type.ContainsGenericParameters) reset.Invoke(null, null);
            }
        }
    }
}
