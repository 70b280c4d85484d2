using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Assets.game.app;
using CommandTerminal;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace GameHost
{
    /// <summary>
    /// Unity's part of the start: the first scene's root objects, and the player's typed lines
    /// (tap, type, back, pause, resume, wait, show, quit; anything else is a terminal command).
    /// </summary>
    public static class HostShell
    {
        /// <summary>Game seconds without a change on screen after which a typed line's effect counts as shown.</summary>
        const float AfterLine = 0.5f;

        /// <summary>
        /// The first scene as Unity loads it: runtime-initialize methods, then the camera, the canvas
        /// with the game's CanvasContentDriver, the EventSystem and last the GameLoop, whose Awake
        /// starts the game and finds the canvas. The canvas, EventSystem and GameLoop outlive level
        /// loads.
        /// </summary>
        public static void LoadFirstScene()
        {
            Host.Boot();
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            var canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasContentDriver>();
            canvas.AddComponent<DontDestroyOnLoad>();

            var events = new GameObject("EventSystem");
            events.AddComponent<EventSystem>();
            events.AddComponent<DontDestroyOnLoad>();

            var loop = new GameObject("GameLoop");
            loop.AddComponent<DontDestroyOnLoad>();
            loop.AddComponent<GameLoop>();
        }

        /// <summary>
        /// Runs one typed line, then (unless it was show or wait) frames until the screen settles;
        /// false after `quit`.
        /// </summary>
        public static bool Run(string line, TextWriter output)
        {
            line = line.Trim();
            if (line.Length == 0) return true;
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            try
            {
                if (!RunVerb(verb, rest, line, output)) return false;
            }
            catch (Exception e)
            {
                // As Unity's event system does, a throwing handler is logged and the game goes on.
                Debug.LogException(e);
            }
            if (verb != "show" && verb != "wait") Settle(AfterLine);
            return true;
        }

        static bool RunVerb(string verb, string rest, string line, TextWriter output)
        {
            switch (verb)
            {
                case "quit":
                    Host.Quit();
                    return false;
                case "show":
                    output.Write(Show());
                    return true;
                case "wait":
                    float seconds;
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
                    else output.WriteLine("wait <seconds>");
                    return true;
                case "tap":
                    if (!Tap(rest)) output.WriteLine("no active, interactable button named '" + rest + "'");
                    break;
                case "type":
                    if (!Type(rest)) output.WriteLine("no active input field for '" + rest + "' (type <object name> <text>)");
                    break;
                case "back":
                    Input.SetKey(KeyCode.Escape, true);
                    Host.Frame();
                    Input.SetKey(KeyCode.Escape, false);
                    break;
                case "pause":
                case "resume":
                    Host.Pause(verb == "pause");
                    break;
                default:
                    Terminal.Shell.RunCommand(line);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Clicks the topmost active, interactable button of that name: pointer down, up and click
        /// to every handler on its object, as Unity's event system does for a tap.
        /// </summary>
        public static bool Tap(string name)
        {
            var button = Shown().Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null && b.name == name && b.isActiveAndEnabled && b.IsInteractable());
            if (button == null) return false;
            var data = new PointerEventData(EventSystem.current);
            foreach (var handler in button.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (var handler in button.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
            foreach (var handler in button.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
            return true;
        }

        /// <summary>
        /// "name text": fills the topmost active input field of that name (the longest name that
        /// matches, since names may hold spaces) and ends the edit.
        /// </summary>
        public static bool Type(string nameAndText)
        {
            var words = nameAndText.Split(' ');
            for (var count = words.Length; count > 0; count--)
            {
                var name = string.Join(" ", words, 0, count);
                var field = Shown().Select(o => o.GetComponent<TMP_InputField>()).LastOrDefault(f => f != null && f.name == name && f.isActiveAndEnabled);
                if (field == null) continue;
                field.ActivateInputField();
                field.text = string.Join(" ", words, count, words.Length - count);
                field.DeactivateInputField();
                return true;
            }
            return false;
        }

        /// <summary>
        /// What the screen shows: each active view under a canvas (the last one drawn on top), with
        /// its texts, input fields and buttons in hierarchy order.
        /// </summary>
        public static string Show()
        {
            var text = new StringBuilder();
            var snaps = Snaps();
            foreach (var canvas in Roots().Where(r => r.GetComponent<Canvas>() != null))
            {
                foreach (Transform view in canvas.transform)
                {
                    if (!view.gameObject.activeInHierarchy) continue;
                    text.Append('[').Append(view.name).Append("]\n");
                    foreach (var o in Active(view.gameObject, snaps)) Describe(o, text, snaps);
                }
            }
            return text.ToString();
        }

        static void Describe(GameObject o, StringBuilder text, Dictionary<Transform, ScrollSnap> snaps)
        {
            var button = o.GetComponent<Button>();
            var field = o.GetComponent<TMP_InputField>();
            if (button != null && button.isActiveAndEnabled)
            {
                var label = Active(o, snaps).Select(Label).FirstOrDefault(l => !string.IsNullOrEmpty(l));
                text.Append("  button ").Append(o.name);
                if (label != null) text.Append(" \"").Append(label).Append('"');
                if (!button.IsInteractable()) text.Append(" (off)");
                text.Append('\n');
            }
            else if (field != null && field.isActiveAndEnabled)
            {
                text.Append("  input ").Append(o.name).Append(" \"").Append(field.text).Append("\"\n");
            }
            else if (!InsideControl(o))
            {
                var label = Label(o);
                if (!string.IsNullOrEmpty(label)) text.Append("  \"").Append(label).Append("\"\n");
            }
        }

        static string Label(GameObject o)
        {
            var ui = o.GetComponent<Text>();
            if (ui != null && ui.isActiveAndEnabled) return ui.text.Trim();
            var tmp = o.GetComponent<TMP_Text>();
            if (tmp != null && tmp.isActiveAndEnabled) return tmp.text.Trim();
            return null;
        }

        /// <summary>Texts under a button or input field are printed as its label or value.</summary>
        static bool InsideControl(GameObject o)
        {
            for (var t = o.transform.parent; t != null; t = t.parent)
                if (t.GetComponent<Button>() != null || t.GetComponent<TMP_InputField>() != null) return true;
            return false;
        }

        /// <summary>
        /// Runs frames (each about a millisecond of real time, for web requests) until the active
        /// objects stop changing for the given game seconds, for at most ten game seconds, or until
        /// the game quits.
        /// </summary>
        public static void Settle(float quietSeconds = AfterLine)
        {
            var quietFrames = (int)Math.Ceiling(quietSeconds * 60f);
            var last = string.Empty;
            var same = 0;
            for (var frame = 0; frame < 600 && same < quietFrames && !Host.quitRequested; frame++)
            {
                Host.Frame();
                Thread.Sleep(1);
                var now = string.Join("/", Shown().Select(o => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o)));
                same = now == last ? same + 1 : 0;
                last = now;
            }
        }

        static IEnumerable<GameObject> Roots()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
        }

        /// <summary>Every object on screen in every scene, in hierarchy order.</summary>
        static IEnumerable<GameObject> Shown()
        {
            var snaps = Snaps();
            return Roots().Where(r => r.activeSelf).SelectMany(r => Active(r, snaps));
        }

        /// <summary>The active scroll snaps by the container whose children are their pages.</summary>
        static Dictionary<Transform, ScrollSnap> Snaps()
        {
            var snaps = new Dictionary<Transform, ScrollSnap>();
            foreach (var snap in UnityEngine.Object.FindObjectsOfType<ScrollSnap>())
                if (snap.isActiveAndEnabled) snaps[snap.containerTransform] = snap;
            return snaps;
        }

        /// <summary>
        /// The object and its active children, depth first; of the pages of a scroll snap only the
        /// current one shows, as its viewport masks the others.
        /// </summary>
        static IEnumerable<GameObject> Active(GameObject root, Dictionary<Transform, ScrollSnap> snaps)
        {
            yield return root;
            ScrollSnap snap;
            snaps.TryGetValue(root.transform, out snap);
            var index = 0;
            foreach (Transform child in root.transform)
            {
                if (child.gameObject.activeSelf && (snap == null || index == snap.CurrentPage()))
                    foreach (var o in Active(child.gameObject, snaps)) yield return o;
                index++;
            }
        }
    }
}
