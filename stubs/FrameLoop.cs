// Stand-in for the Unity engine (UnityEngine): the frame loop, input, time, screen, application
// and log. Input comes from commands, one a line (see README); each command runs at least one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace UnityEngine
{
    public enum KeyCode { None = 0, F = 102, T = 116 }

    public class Input
    {
        public static bool GetButton(string buttonName) { return FrameLoop.buttonFrames > 0 && FrameLoop.button == buttonName; }
        public static bool GetKeyDown(KeyCode key) { return FrameLoop.key == key; }

        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse ScrollWheel") return FrameLoop.wheel;
            return axisName == "Mouse X" && FrameLoop.mouseMoved ? 1 : 0;
        }
    }

    public class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return FrameLoop.frame / 60f; } }
    }

    public class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Application
    {
        /// <summary>Player_Data beside the program, as in a Windows standalone build.</summary>
        public static string dataPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/Player_Data";
    }

    public class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class FrameLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<IEnumerator> coroutines = new List<IEnumerator>(), started = new List<IEnumerator>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<string> controls = new List<string>(), lastControls = new List<string>();
        internal static int frame;
        internal static string click, hold, button;
        internal static int holdFrames, buttonFrames;
        internal static float? slide;
        internal static KeyCode key;
        internal static bool mouseMoved, holdUsed;
        internal static float wheel;

        /// <summary>Empties the scene and starts time from zero.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            frame = 0;
            click = hold = button = null;
            holdFrames = buttonFrames = 0;
            GL.vertices.Clear();
            GL.texCoords.Clear();
        }

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null && Command(line)) { }
        }

        /// <summary>Runs one input command; false on quit.</summary>
        public static bool Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return true;
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            string last = rest.Substring(rest.LastIndexOf(' ') + 1);
            int frames = 1;
            switch (name)
            {
                case "click": click = rest; break;
                case "hold":
                    hold = rest.Substring(0, Math.Max(0, rest.LastIndexOf(' '))).Trim();
                    frames = holdFrames = int.Parse(last);
                    break;
                case "slide": slide = float.Parse(rest, CultureInfo.InvariantCulture); break;
                case "key": key = (KeyCode)Enum.Parse(typeof(KeyCode), rest); break;
                case "button":
                    button = rest.Split(' ')[0];
                    frames = buttonFrames = Seconds(last);
                    break;
                case "mouse": mouseMoved = true; break;
                case "wheel": wheel = float.Parse(rest, CultureInfo.InvariantCulture); break;
                case "wait": frames = Seconds(rest); break;
                case "screen": case "show": break;
                case "quit": return false;
                default: Debug.Log("unknown command: " + line); return true;
            }
            for (int i = 0; i < Math.Max(1, frames); i++) Frame();
            if (name == "screen") foreach (string c in lastControls) Console.WriteLine(c);
            if (name == "show") Show(rest);
            return true;
        }

        static int Seconds(string seconds)
        {
            return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60);
        }

        /// <summary>Awake of every new script, then Start, Update, the coroutines and one GUI pass.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Live())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Live())
            {
                if (b.started) continue;
                b.started = true;
                IEnumerator routine = Call(b, "Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            foreach (IEnumerator routine in coroutines.ToArray())
                if (!Resume(routine)) coroutines.Remove(routine);
            controls = new List<string>();
            holdUsed = false;
            foreach (MonoBehaviour b in Live()) Call(b, "OnGUI");
            lastControls = controls;
            if (click != null) Debug.Log("no button: " + click);
            click = null;
            slide = null;
            key = KeyCode.None;
            mouseMoved = false;
            wheel = 0;
            if (holdFrames > 0) holdFrames--;
            if (buttonFrames > 0) buttonFrames--;
            coroutines.AddRange(started);
            started.Clear();
            frame++;
            // Gives work on other threads (a download) time to go on while a coroutine waits for it.
            if (coroutines.Count > 0) Thread.Sleep(1);
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeSelf)
                    foreach (Component c in o.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) live.Add((MonoBehaviour)c);
            return live;
        }

        static object Call(MonoBehaviour b, string name)
        {
            string id = b.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(id, out method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[id] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(b, null); }
            catch (TargetInvocationException e) { Log(e.InnerException, id); return null; }
        }

        static void Log(Exception e, string where)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void Step(IEnumerator routine)
        {
            if (Resume(routine)) started.Add(routine);
        }

        static bool Resume(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Log(e, "a coroutine"); return false; }
        }

        /// <summary>Records a control; true for a button that a click or hold names.</summary>
        internal static bool Control(string kind, string text, GUIStyle style, Texture image)
        {
            string shown = text != null ? Regex.Replace(text, "</?color[^>]*>", string.Empty).Trim() : image != null ? image.name : string.Empty;
            string styleName = style != null ? style.name : string.Empty;
            controls.Add(kind + (shown.Length > 0 ? " " + shown : string.Empty) + (styleName.Length > 0 ? " [" + styleName + "]" : string.Empty));
            if (kind == "Label" || kind == "TextArea") return false;
            if (click != null && (click == shown || click == styleName))
            {
                click = null;
                return true;
            }
            if (kind == "RepeatButton" && holdFrames > 0 && !holdUsed && (hold == shown || hold == styleName))
            {
                holdUsed = true;
                return true;
            }
            return false;
        }

        internal static float Slider(float value)
        {
            if (slide != null) value = slide.Value;
            slide = null;
            controls.Add("HorizontalSlider " + value.ToString("F1", CultureInfo.InvariantCulture));
            return value;
        }

        static void Show(string name)
        {
            GameObject o = objects.Find(g => g.name == name);
            if (o == null)
            {
                Console.WriteLine(name + ": not found");
                return;
            }
            Transform t = o.transform;
            Console.WriteLine(name + ": active " + o.activeSelf + ", layer " + o.layer + ", position " + t.position + ", rotation " + t.rotation + ", scale " + t.localScale);
            Renderer r = o.renderer;
            if (r != null)
            {
                Material m = r.material;
                string floats = string.Empty;
                foreach (KeyValuePair<string, float> f in m.floats) floats += ", " + f.Key + " " + f.Value.ToString("F3", CultureInfo.InvariantCulture);
                Console.WriteLine("  material colour " + m.color + ", texture " + (m.mainTexture != null ? m.mainTexture.name : "none") + ", texture scale " + m.mainTextureScale + ", offset " + m.mainTextureOffset + floats);
            }
            MeshFilter filter = o.GetComponent<MeshFilter>();
            if (filter != null && filter.mesh != null)
                Console.WriteLine("  mesh " + filter.mesh.vertices.Length + " vertices, " + filter.mesh.triangles.Length / 3 + " triangles");
            GUIText text = o.GetComponent<GUIText>();
            if (text != null) Console.WriteLine("  text \"" + text.text + "\"" + (text.enabled ? string.Empty : " (hidden)"));
        }
    }
}
