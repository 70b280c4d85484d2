/*
 * Lazily creates one persistent MonoBehaviour and re-emits its Unity callbacks as static signals,
 * so plain classes can hook into update, GUI and application events. Every static accessor first
 * makes sure the instance exists. The class also runs actions queued from any thread on the game
 * thread at the start of Update, before the update signal fires, and starts coroutines on the
 * shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneTro.Signals;
using UnityEngine;

namespace DraneTro.Unity {
    public class Engine : MonoBehaviour {

        public static ISignal update {
            get {
                EnsureInstance();
                return m_updateSignal;
            }
        }

        public static ISignal lateUpdate {
            get {
                EnsureInstance();
                return m_lateUpdateSignal;
            }
        }

        public static ISignal fixedUpdate {
            get {
                EnsureInstance();
                return m_fixedUpdateSignal;
            }
        }

        public static ISignal legacyGuiRender {
            get {
                EnsureInstance();
                return m_legacyGuiRenderSignal;
            }
        }

        public static ISignal applicationFocus {
            get {
                EnsureInstance();
                return m_applicationFocusSignal;
            }
        }

        public static ISignal applicationPause {
            get {
                EnsureInstance();
                return m_applicationPauseSignal;
            }
        }

        public static ISignal applicationQuit {
            get {
                EnsureInstance();
                return m_applicationQuitSignal;
            }
        }

        /// <summary>
        /// A GameObject is created only when no instance exists; OnDisable clears the reference, so
        /// the next access after a disable creates another one.
        /// </summary>
        private static void EnsureInstance() {
            if(s_instance != null) {
                return;
            }

            var container = new GameObject(nameof(Engine));
            DontDestroyOnLoad(container);

            s_instance = container.AddComponent<Engine>();
            DontDestroyOnLoad(s_instance);
        }

        /// <summary>
        /// Callable from any thread: the action is added under the queue lock and runs during a
        /// later Update on the game thread, and a null action throws.
        /// </summary>
        public static void RunOnGameThread(Action action) {
            if(action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            EnsureInstance();

            lock (s_queue) {
                s_queue.Add(action);
                // The flag is cleared inside the lock but read without it in Update, so Update can
                // skip locking when nothing is queued.
                sQueueEmpty = false;
            }
        }

        public static Coroutine StartCoroutine(IEnumerator coroutine) {
            if(coroutine == null) {
                throw new ArgumentNullException(nameof(coroutine));
            }

            EnsureInstance();
            // The cast is needed because this static method hides MonoBehaviour.StartCoroutine,
            // and an unqualified call would bind back to itself.
            return ((MonoBehaviour)s_instance).StartCoroutine(coroutine);
        }

        private void Awake() {
            DontDestroyOnLoad(gameObject);
        }

        private void OnDisable() {
            if(s_instance == this) {
                s_instance = null;
            }
        }

        /// <summary>
        /// Fires once per OnGUI call, which Unity can make several times in one frame for layout
        /// and input events.
        /// </summary>
        private void OnGUI() {
            m_legacyGuiRenderSignal.Emit();
        }

        private void OnApplicationFocus(bool hasFocus) {
            m_applicationFocusSignal.Emit(hasFocus);
        }

        private void OnApplicationPause(bool pauseStatus) {
            m_applicationPauseSignal.Emit(pauseStatus);
        }

        private void OnApplicationQuit() {
            m_applicationQuitSignal.Emit();
        }

        private void FixedUpdate() {
            m_fixedUpdateSignal.Emit();
        }

        private void LateUpdate() {
            m_lateUpdateSignal.Emit();
        }

        private void Update() {
            if(!sQueueEmpty) {
                // Actions are copied out and the shared list is cleared under the lock, then run
                // outside it, so an action that queues another leaves it for the next frame.
                m_localQueue.Clear();
                lock (s_queue) {
                    m_localQueue.AddRange(s_queue);
                    s_queue.Clear();
                    sQueueEmpty = true;
                }

                for(var i = 0; i < m_localQueue.Count; ++i) {
                    m_localQueue[i]();
                }
            }

            m_updateSignal.Emit();
        }

        private List<Action> m_localQueue = new List<Action>();

        private static Engine s_instance = null;
        private static List<Action> s_queue = new List<Action>();
        private static volatile bool sQueueEmpty = true;
        private static Signal m_updateSignal = new Signal();
        private static Signal m_lateUpdateSignal = new Signal();
        private static Signal m_fixedUpdateSignal = new Signal();
        private static Signal m_legacyGuiRenderSignal = new Signal();
        private static Signal m_applicationFocusSignal = new Signal();
        private static Signal m_applicationPauseSignal = new Signal();
        private static Signal m_applicationQuitSignal = new Signal();
    }
}
