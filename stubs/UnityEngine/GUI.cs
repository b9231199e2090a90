// Stand-in for the Unity engine (UnityEngine IMGUI), not the engine: only the members that the
// project's scripts call. The controls are drawn as text lines by the Player.
namespace UnityEngine
{
    public class GUILayoutOption { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>
        /// The player sets it back to identity before each OnGUI.
        /// </summary>
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static bool Button(Rect position, string text) { return Player.Button(text); }
        public static void Box(Rect position, string text) { if (text.Length > 0) Player.Draw(text); }
        public static void DragWindow(Rect position) { Player.sWindowDraggable = true; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { Player.sRow = new System.Collections.Generic.List<string>(); }

        public static void EndHorizontal()
        {
            var row = Player.sRow;
            Player.sRow = null;
            Player.Draw(string.Join(" ", row));
        }

        public static bool Button(string text, params GUILayoutOption[] options) { return Player.Button(text); }
        public static void Label(string text, params GUILayoutOption[] options) { Player.Draw(text); }
        public static string TextArea(string text, params GUILayoutOption[] options) { return Player.TextArea(text); }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }

        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            return Player.Window(id, screenRect, func, text);
        }
    }
}
