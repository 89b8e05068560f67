// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout) and for WWW. Nothing is drawn:
// each OnGUI pass keeps the lines it laid out for the host to read, and a button the host clicked
// answers true in the next pass. WWW sends a real HTTP GET (through the proxy that .NET's
// HttpClient.DefaultProxy names, a host setting); on failure its text is empty.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public static Color contentColor { get; set; } = Color.white;
    }

    public class GUILayout
    {
        static string clicked;
        /// <summary>The labels and buttons of the last OnGUI pass (read by the host).</summary>
        public static readonly List<string> Lines = new List<string>();

        static GUILayout() => Engine.BeforeGUI += () => { Lines.Clear(); };

        /// <summary>The host clicks the button with this text in the next OnGUI pass.</summary>
        public static void Click(string text) => clicked = text;

        public static void Label(string text) => Lines.Add(text);
        public static bool Button(string text)
        {
            Lines.Add(text);
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }

    public class WWW : YieldInstruction
    {
        readonly System.Threading.Tasks.Task<string> download;

        public WWW(string url)
        {
            var client = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
            download = client.GetStringAsync(url);
            download.ContinueWith(_ => client.Dispose());
        }

        public string text => download.IsCompletedSuccessfully ? download.Result : "";
        public bool isDone => download.IsCompleted;
        internal override bool Ready => isDone;
    }
}
