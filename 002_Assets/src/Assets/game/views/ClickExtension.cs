/*
 * Click extensions that attach a debounced listener to one button or to an array of buttons. The
 * Func<Action> is evaluated at click time, and a null result does nothing. The last accepted click
 * time is static, so one 0.4 second window is shared by every button wired this way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views
{
      public static class ClickExtension
      {
            const float CLICK_INTERVAL = 0.4f;
            static float m_lastClickTime;

            public static void Click(this Button button, Func<Action> callback)
            {
                  if (button == null) throw new ArgumentNullException(nameof(button));
                  if (callback == null) throw new ArgumentNullException(nameof(callback));
                  var listener = MakeClickListener(callback);
                  button.onClick.AddListener(listener);
            }

            public static void Click(this Button[] buttons, Func<Action> callback)
            {
                  // A null array or any null element throws before any listener is added.
                  if (buttons == null || Array.FindIndex(buttons, b => b == null) != -1) throw new ArgumentNullException(nameof(buttons));
                  if (callback == null) throw new ArgumentNullException(nameof(callback));
                  var listener = MakeClickListener(callback);

                  foreach (var button in buttons)
                  {
                        button.onClick.AddListener(listener);
                  }
            }

            private static UnityEngine.Events.UnityAction MakeClickListener(Func<Action> callback)
            {
                  return () =>
                  {
                        if (TryEnterBlock())
                        {
                              callback()?.Invoke();
                        }
                  };
            }

            private static bool TryEnterBlock()
            {
                  // A click at 10.0 s is accepted, one at 10.3 s is dropped, and one at 10.5 s is
                  // accepted. Because the field starts at zero, clicks in the first 0.4 s after
                  // startup are dropped.
                  if (Time.realtimeSinceStartup - m_lastClickTime < CLICK_INTERVAL) return false;
                  m_lastClickTime = Time.realtimeSinceStartup;
                  return true;
            }
      }
}
