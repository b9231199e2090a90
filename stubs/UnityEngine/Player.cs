// Stand-in for the host's part of the Unity engine, not a Unity API: the player that runs frames
// (Start, Update, OnGUI and the pending destroys), takes a frame's input and draws the IMGUI
// controls as text lines: a window's title with its position, labels, buttons as [label], the
// text area's text, and the controls of a horizontal group on one line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static bool inFrame;
        internal static KeyCode? sKeyUp;
        internal static int sTouchCount;
        internal static List<string> sRow;
        internal static bool sWindowDraggable;
        private static string sClick, sTyped;
        private static Vector2? sDrag;
        private static readonly List<string> sLines = new List<string>();
        private static readonly Stopwatch sClock = Stopwatch.StartNew();
        private static double sLastFrame;

        /// <summary>
        /// Reads one command a line and writes the screen as it stands after it took effect,
        /// until the input ends: "key Insert" (a key released), "touch 2" (the fingers held from
        /// now on), "click 执行" (the first button with that label), "type SetFog 1 0 100" (the
        /// text area's new text), "drag 100 50" (the window moved there), or an empty line.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            output.WriteLine(Frame());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                try { output.WriteLine(Step(line)); }
                catch (Exception e) { output.WriteLine(e.Message); }
                output.WriteLine("----");
            }
        }

        /// <summary>
        /// Runs one command of the text loop: a frame with its input, then a plain frame, whose
        /// screen it returns.
        /// </summary>
        public static string Step(string command)
        {
            var parts = command.Split(' ', 2);
            var arg = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "": break;
                case "key": sKeyUp = Enum.Parse<KeyCode>(arg); break;
                case "touch": sTouchCount = int.Parse(arg); break;
                case "click": sClick = arg; break;
                case "type": sTyped = arg; break;
                case "drag":
                    var xy = arg.Split(' ');
                    sDrag = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                    break;
                default: throw new ArgumentException("unknown command: " + command);
            }
            Frame();
            return Frame();
        }

        /// <summary>
        /// One frame: Start once before a behaviour's first Update, then Update, then OnGUI, on
        /// every enabled behaviour of an active object; pending destroys at the end. Returns the
        /// frame's screen.
        /// </summary>
        public static string Frame()
        {
            var now = sClock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)(now - sLastFrame);
            sLastFrame = now;
            inFrame = true;
            sLines.Clear();
            foreach (var message in new[] { "Start", "Update", "OnGUI" })
            {
                foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (!behaviour || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy || behaviour.mStarted == (message == "Start"))
                        continue;
                    behaviour.mStarted = true;
                    GUI.matrix = Matrix4x4.identity;
                    sRow = null;
                    Send(behaviour, message);
                }
            }
            sKeyUp = null;
            sClick = sTyped = null;
            sDrag = null;
            inFrame = false;
            Object.FlushDestroys();
            return string.Join("\n", sLines);
        }

        /// <summary>
        /// As a restart of the game: every object is gone, the screen is back at its start size,
        /// no finger is down, the frame clock starts anew, and PlayerPrefs are read again from their
        /// file.
        /// </summary>
        public static void Restart()
        {
            foreach (var obj in Object.sLive.ToArray())
                if (obj) obj.DestroyNow();
            Screen.SetResolution(1920, 1080, true);
            sTouchCount = 0;
            sLastFrame = sClock.Elapsed.TotalSeconds;
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// Calls a message of a behaviour if its class has one; an exception is logged, as the
        /// engine does, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { method?.Invoke(behaviour, null); }
            catch (TargetInvocationException e)
            {
                Application.Log(LogType.Exception, e.InnerException.GetType().Name + ": " + e.InnerException.Message, e.InnerException.StackTrace);
            }
        }

        internal static void Draw(string text)
        {
            if (sRow != null) sRow.Add(text);
            else sLines.Add(text);
        }

        internal static bool Button(string text)
        {
            Draw("[" + text + "]");
            if (sClick != text)
                return false;
            sClick = null;
            return true;
        }

        internal static string TextArea(string text)
        {
            if (sTyped != null)
            {
                text = sTyped;
                sTyped = null;
            }
            Draw(text);
            return text;
        }

        internal static Rect Window(int id, Rect rect, GUI.WindowFunction func, string title)
        {
            Draw(title + " (" + rect.x + ", " + rect.y + ")");
            sWindowDraggable = false;
            func(id);
            if (sWindowDraggable && sDrag.HasValue)
            {
                rect.x = sDrag.Value.x;
                rect.y = sDrag.Value.y;
                sDrag = null;
            }
            return rect;
        }
    }
}
