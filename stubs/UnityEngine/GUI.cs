// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout) and for WWW. Nothing is drawn
// yet and no request is sent: labels vanish, buttons are never clicked and a download never ends.
namespace UnityEngine
{
    public class GUI
    {
        public static Color contentColor { get; set; } = Color.white;
    }

    public class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) => false;
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }

    public class WWW : YieldInstruction
    {
        public WWW(string url) { }
        public string text => "";
        public bool isDone => false;
        internal override bool Ready => isDone;
    }
}
