// Stand-in for Unity's player loop bookkeeping: Awake/OnEnable/Start/OnDisable/OnDestroy and deferred destroys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> s_registered = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);
        private static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Object> s_loose = new List<Object>();

        internal static void AddLoose(Object o) { s_loose.Add(o); }

        private static void Register(MonoBehaviour mb)
        {
            if (s_registered.Add(mb)) s_behaviours.Add(mb);
        }

        private static void Unregister(MonoBehaviour mb)
        {
            if (s_registered.Remove(mb)) s_behaviours.Remove(mb);
        }

        internal static void OnComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.transform.root.gameObject.m_isAsset) return;
            Register(mb);
            if (c.gameObject.IsLive) Wake(mb);
        }

        /// <summary>Awake once, then OnEnable if enabled; queues Start.</summary>
        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_destroyed || !mb.gameObject.IsLive) return;
            if (mb.m_enabled && !mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
                if (!mb.m_started) s_pendingStart.Add(mb);
            }
        }

        /// <summary>The object became active in a scene: wake every behaviour now active under it.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var g in GameObject.ActiveUnder(new[] { go }).ToArray())
            {
                foreach (var c in g.ComponentList.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed || !g.IsLive) continue;
                    Register(mb);
                    Wake(mb);
                }
            }
        }

        /// <summary>The object stopped being active: OnDisable where OnEnable ran, and coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            DeactivateTree(go, go);
        }

        private static void DeactivateTree(GameObject g, GameObject top)
        {
            if (g != top && !g.activeSelf) return;
            foreach (var c in g.ComponentList.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                Coroutines.StopAll(mb);
                Disable(mb);
            }
            foreach (var child in g.transform.ChildList.ToArray()) DeactivateTree(child.gameObject, top);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_enabled == value) return;
            b.m_enabled = value;
            var mb = b as MonoBehaviour;
            if (mb == null || mb.m_destroyed || mb.gameObject == null || !mb.gameObject.IsLive) return;
            if (value) Wake(mb);
            else Disable(mb);
        }

        /// <summary>OnDisable where OnEnable ran.</summary>
        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_onEnableCalled) return;
            mb.m_onEnableCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void RunPendingStarts()
        {
            while (s_pendingStart.Count > 0)
            {
                var batch = s_pendingStart.ToArray();
                s_pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_started || mb.m_destroyed || !mb.m_onEnableCalled) continue;
                    mb.m_started = true;
                    var result = Messages.Call(mb, "Start") as System.Collections.IEnumerator;
                    if (result != null && !mb.m_destroyed) Coroutines.Start(mb, result);
                }
            }
        }

        /// <summary>Sends a per-frame message to every started, active and enabled behaviour.</summary>
        internal static void CallStarted(string message)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (mb.m_started && mb.m_onEnableCalled && !mb.m_destroyed) Messages.Call(mb, message);
        }

        /// <summary>Sends an application message to every active and enabled behaviour.</summary>
        internal static void CallActive(string message, object arg)
        {
            foreach (var mb in s_behaviours.ToArray())
            {
                if (!mb.m_onEnableCalled || mb.m_destroyed) continue;
                if (arg == null) Messages.Call(mb, message);
                else Messages.Call(mb, message, arg);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float time)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void ProcessDestroys()
        {
            if (s_destroyQueue.Count == 0) return;
            var due = s_destroyQueue.Where(e => e.Value <= Time.s_time + 1e-5f).ToArray();
            if (due.Length == 0) return;
            s_destroyQueue.RemoveAll(e => e.Value <= Time.s_time + 1e-5f);
            foreach (var e in due)
                if (Object.IsAlive(e.Key)) DestroyNow(e.Key);
        }

        internal static void DestroyNow(Object o)
        {
            var go = o as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (o is Transform)
            {
                // Unity also refuses to destroy a lone Transform and logs an error, but its
                // message is worded differently from the one logged here.
                Debug.LogError("A Transform cannot be destroyed on its own; destroy its GameObject.");
                return;
            }
            var c = o as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            var so = o as ScriptableObject;
            if (so != null)
            {
                Messages.Call(so, "OnDisable");
                Messages.Call(so, "OnDestroy");
                s_loose.Remove(so);
            }
            o.DestroyCore();
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroyed) return;
            if (go.IsLive) Deactivate(go);
            var all = go.SubtreeAll().ToArray();
            foreach (var g in all)
            {
                foreach (var c in g.ComponentList.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null) Retire(mb);
                }
            }
            var t = go.transform;
            if (t.m_parent != null) t.m_parent.ChildList.Remove(t);
            else SceneManagement.SceneManager.RemoveRoot(go);
            foreach (var g in all)
            {
                foreach (var c in g.ComponentList) c.DestroyCore();
                g.DestroyCore();
            }
        }

        private static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                Retire(mb);
            }
            if (c.gameObject != null) c.gameObject.ComponentList.Remove(c);
            c.DestroyCore();
        }

        /// <summary>Coroutines stop, OnDestroy if Awake ran, and no more messages.</summary>
        private static void Retire(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
            Unregister(mb);
        }

        /// <summary>Host.Reset: every object is dropped at once, with no callbacks.</summary>
        internal static void Reset()
        {
            foreach (var go in GameObject.AllSceneObjects().ToArray())
            {
                foreach (var c in go.ComponentList) c.DestroyCore();
                go.DestroyCore();
            }
            foreach (var o in s_loose) o.DestroyCore();
            s_loose.Clear();
            s_behaviours.Clear();
            s_registered.Clear();
            s_pendingStart.Clear();
            s_destroyQueue.Clear();
        }
    }
}
