/*
 * Shows recent Unity log messages on screen with the legacy GUI while visible. Messages go into a
 * fixed ring buffer of twenty. Each update drops the oldest entry once its time runs out, and each
 * GUI pass draws the entries newest first, coloured by log type and faded out near removal. Show
 * and Hide connect and disconnect the update, render and log handlers together, so messages logged
 * while hidden are not captured.
 */
using System;
using UnityEngine;

namespace DraneTro.Unity.Diagnostics {
    public static class Console {

        private const float HIDING_TIME = 0.2f;

        private struct Item {
            public GUIContent message;
            public LogType logType;
            public float removeTime;
        }

        private const float DEFAULT_DISPLAY_TIME = 2;
        private const float ERROR_DISPLAY_TIME = 60;

        /// <summary>
        /// Ring buffer: m_itemsHead is the oldest entry and m_itemsCount is how many slots are in
        /// use; slots are reused and never cleared.
        /// </summary>
        private static Item[] m_items = new Item[20];

        private static bool m_visible;
        public static bool visible {
            get {
                return m_visible;
            }

            set {
                if(value) {
                    Show();
                } else {
                    Hide();
                }
            }
        }

        private static int m_itemsCount;
        private static int m_itemsHead;

        public static void Show() {
            if(m_visible) {
                return;
            }

            m_visible = true;
            Engine.update.Connect(OnUpdate, -1);
            Engine.legacyGuiRender.Connect(OnRender, -1);
            Application.logMessageReceived += OnLogMessageReceived;
        }

        public static void Hide() {
            if(!m_visible) {
                return;
            }

            m_visible = false;
            Engine.update.Disconnect(OnUpdate);
            Engine.legacyGuiRender.Disconnect(OnRender);
            Application.logMessageReceived -= OnLogMessageReceived;
        }

        private static void OnLogMessageReceived(string message, string stackTrace, LogType type) {
            // The new slot follows the last entry. When the buffer is full it lands on the head,
            // so moving the head forward overwrites the oldest entry; for example, head 3 with
            // count 20 writes slot 3 and moves the head to 4.
            var index = (m_itemsHead + m_itemsCount) % m_items.Length;
            if(m_itemsCount == m_items.Length) {
                m_itemsHead = (m_itemsHead + 1) % m_items.Length;
            } else {
                m_itemsCount++;
            }

            // For non-Log entries, the first line of the stack trace is appended directly to the
            // message, with no separator.
            if(type != LogType.Log && stackTrace != null) {
                message += stackTrace.Split('\n')[0];
            }

            var content = new GUIContent(message);
            m_items[index].message = content;
            m_items[index].logType = type;
            m_items[index].removeTime = Time.unscaledTime + GetMessageDisplayTime(type);
        }

        private static void OnUpdate(params object[] args) {
            // Only the head is checked, and at most one entry is removed per frame, so a newer
            // entry with a shorter time waits behind an older one.
            if(m_itemsCount > 0 && Time.unscaledTime > m_items[m_itemsHead].removeTime) {
                m_itemsHead = (m_itemsHead + 1) % m_items.Length;
                m_itemsCount--;
            }
        }

        private static void OnRender(params object[] args) {
            GUILayout.Space(120 * Screen.height / 1334f);

            var curTime = Time.unscaledTime;

            for(var i = m_itemsCount - 1; i >= 0; --i) {
                var index = (m_itemsHead + i) % m_items.Length;

                var color = new Color();

                switch (m_items[index].logType) {
                    case LogType.Error:
                        color = Color.red;
                        break;

                    case LogType.Assert:
                        color = Color.red;
                        break;

                    case LogType.Warning:
                        color = Color.yellow;
                        break;

                    case LogType.Log:
                        color = Color.white;
                        break;

                    case LogType.Exception:
                        color = Color.red;
                        break;
                }

                // Alpha stays 1 until the last 0.2 s before removal, then falls linearly to 0;
                // with 0.1 s left, (0.2 - 0.1) / 0.2 = 0.5, so alpha is 0.5.
                color.a = 1 - Mathf.Clamp((curTime + HIDING_TIME - m_items[index].removeTime) / HIDING_TIME, 0, 1);
                GUI.contentColor = color;

                GUILayout.Label(m_items[index].message);
            }

            GUI.contentColor = Color.white;
        }

        /// <summary>
        /// Errors, asserts and exceptions stay 60 s, while logs and warnings stay 2 s.
        /// </summary>
        private static float GetMessageDisplayTime(LogType type) {
            switch (type) {
                case LogType.Error:
                    return ERROR_DISPLAY_TIME;

                case LogType.Warning:
                    return DEFAULT_DISPLAY_TIME;

                case LogType.Log:
                    return DEFAULT_DISPLAY_TIME;
            }

            return ERROR_DISPLAY_TIME;
        }
    }
}
