// Stand-in for the Unity engine (UnityEngine): the immediate GUI and GL. Nothing is drawn; each
// control of a GUI pass is recorded for the `screen` command, and buttons and sliders answer the
// `click`, `hold` and `slide` commands (FrameLoop). Layout options are taken and ignored.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(),
            focused = new GUIStyleState(), onHover = new GUIStyleState(), onNormal = new GUIStyleState();

        public GUIStyle() { }

        /// <summary>
        /// Copies only name, font and fontSize; the six state objects stay new ones with default
        /// text colours. Unity's copy constructor instead makes a style identical to the one given.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            font = other.font;
            fontSize = other.fontSize;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle();
    }

    public class GUILayoutOption { }

    public class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text) { FrameLoop.Control("Label", text, null, null); }

        public static string TextArea(Rect position, string text)
        {
            FrameLoop.Control("TextArea", text, null, null);
            return text;
        }

        public static bool Button(Rect position, Texture image) { return FrameLoop.Control("Button", null, null, image); }

        /// <summary>
        /// leftValue and rightValue are not passed on, so this stub does not keep the result within
        /// them as Unity's slider does; the GUILayout version below is the same.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return FrameLoop.Slider(value);
        }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(string style) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Space(float pixels) { }

        public static bool Button(string text, params GUILayoutOption[] options) { return FrameLoop.Control("Button", text, null, null); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return FrameLoop.Control("Button", text, style, null); }
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { return FrameLoop.Control("RepeatButton", text, style, null); }
        public static void Label(string text, params GUILayoutOption[] options) { FrameLoop.Control("Label", text, null, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { FrameLoop.Control("Label", text, style, null); }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return FrameLoop.Slider(value);
        }
    }

    /// <summary>Records the vertices and texture coordinates of what is drawn.</summary>
    public class GL
    {
        public const int QUADS = 7;
        public static List<Vector3> vertices = new List<Vector3>();
        public static List<Vector2> texCoords = new List<Vector2>();
        static Vector2 texCoord;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { texCoord = new Vector2(x, y); }

        public static void Vertex3(float x, float y, float z)
        {
            vertices.Add(new Vector3(x, y, z));
            texCoords.Add(texCoord);
        }
    }
}
