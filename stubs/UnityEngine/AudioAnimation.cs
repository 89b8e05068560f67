// Stand-in for UnityEngine's sound and animation: AudioClip, AudioSource and AudioListener keep
// their playing state and volumes (nothing is heard); Animator keeps its parameters and a current
// state whose normalized time grows with scaled time (the controllers are assets that are not here).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }
        /// <summary>A host-made clip: a name and a length in seconds.</summary>
        public AudioClip(string name, float length = 1) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        bool paused, resumes;
        public AudioClip clip { get; set; }
        public float volume { get; set => field = Mathf.Clamp01(value); } = 1;
        public bool ignoreListenerVolume { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        /// <summary>The clip of the last PlayOneShot (read by the host).</summary>
        public AudioClip lastOneShot { get; private set; }

        // A playing clip runs in real time and stops at its end.
        static AudioSource() => Engine.Animate += () =>
        {
            foreach (var a in Engine.Objects.ToList().SelectMany(g => g.components.OfType<AudioSource>()))
                if (a.isPlaying && a.clip != null && (a.time += Engine.FrameTime) >= a.clip.length) { a.isPlaying = false; a.time = 0; }
        };

        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
        public void Play() { if (CanPlay()) { isPlaying = true; paused = resumes = false; time = 0; } }
        public void Stop() { isPlaying = paused = resumes = false; time = 0; }
        // A paused source stays silent, one-shots too, until UnPause or Play.
        public void Pause() { paused = true; resumes |= isPlaying; isPlaying = false; }
        public void UnPause() { if (paused) isPlaying = resumes; paused = resumes = false; }
        public void PlayOneShot(AudioClip clip) { if (CanPlay() && !paused) lastOneShot = clip; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
        static AudioListener() => Engine.Cleared += () => { volume = 1; pause = false; };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float seconds;
        public float speed { get; set; } = 1;
        /// <summary>Seconds each state lasts, by name (a host setting; "" is the state it starts in); one second when not given.</summary>
        public readonly Dictionary<string, float> StateLengths = new Dictionary<string, float>();
        /// <summary>The state that follows a state when it ends, by name (a host setting, as a controller's exit transition).</summary>
        public readonly Dictionary<string, string> NextStates = new Dictionary<string, string>();
        /// <summary>The parameters the scripts set (read by the host).</summary>
        public IReadOnlyDictionary<string, object> Parameters => parameters;

        static Animator() => Engine.Animate += () =>
        {
            foreach (var a in Engine.Objects.ToList().SelectMany(g => g.components.OfType<Animator>()))
                if (a.isActiveAndEnabled && (a.seconds += Time.deltaTime * a.speed) >= a.Length && a.NextStates.TryGetValue(a.state, out var next)) a.Play(next);
        };

        float Length => StateLengths.TryGetValue(state, out var l) ? l : 1;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            seconds = normalizedTime * Length;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, length = Length, normalizedTime = seconds / Length };
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }
}
