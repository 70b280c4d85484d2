/*
 * Measures frame rate over short windows and, while shown, draws it with the legacy GUI in a box
 * at the top right. Each update adds the unscaled frame time. Once the window length is reached,
 * it stores the average frame time in ms and the fps, both rounded to one decimal, then resets the
 * totals.
 */
using System;
using UnityEngine;

namespace DraneTro.Unity.Diagnostics {
    public static class FPSCounter {

        private static readonly GUIContent m_content = new GUIContent();
        private static GUIStyle m_style;

        private static int m_frames;
        private static float m_accum;

        private static float m_frequency = 0.5f;
        public static float frequency {
            get {
                return m_frequency;
            }
            set {
                // The window length is floored at 0.1 s.
                m_frequency = Mathf.Max(0.1f, value);
            }
        }

        private static float m_ms;
        public static float ms {
            get {
                return m_ms;
            }
        }

        private static float m_fps;
        public static float fps {
            get {
                return m_fps;
            }
        }

        private static bool m_visible;

        /// <summary>
        /// The style copies the skin's box style, which is only available inside a GUI pass, so it
        /// is built on the first legacy GUI render.
        /// </summary>
        static FPSCounter() {
            Engine.legacyGuiRender.ConnectOnce(args => {
                m_style = new GUIStyle(GUI.skin.box);
            });
        }

        public static void Show() {
            if(m_visible) {
                return;
            }

            m_visible = true;
            Engine.update.Connect(OnUpdate, -1);
            Engine.legacyGuiRender.Connect(OnRender, -1);
        }

        public static void Hide() {
            if(!m_visible) {
                return;
            }

            m_visible = false;
            Engine.update.Disconnect(OnUpdate);
            Engine.legacyGuiRender.Disconnect(OnRender);
        }

        private static void OnUpdate(params object[] args) {
            m_frames++;
            m_accum += Time.unscaledDeltaTime;

            if(m_accum >= m_frequency) {
                // For example, 30 frames in 0.5 s give 0.01667 s per frame, which is 16.7 ms and
                // 60 fps.
                var ms = m_accum / m_frames;
                m_ms = (float)Math.Round(ms * 1000f, 1);
                m_fps = (float)Math.Round(1f / ms, 1);
                m_frames = 0;
                m_accum = 0;
            }
        }

        private static void OnRender(params object[] args) {
            m_content.text = $"{m_fps} FPS ({m_ms}ms)";
            var maxWidth = m_style.CalcSize(m_content).x;
            // Vertical offset scaled from 120 px at a 1334 px screen height, the same offset the
            // console uses.
            var topSpace = 120 * Screen.height / 1334f;
            GUI.Box(new Rect(Screen.width - maxWidth, topSpace, maxWidth, 20), m_content, m_style);
        }
    }
}
