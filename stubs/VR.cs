// Stand-in for the headset (UnityEngine.VR) and for the VR samples' utilities the scripts call
// (VRStandardAssets.Utils). The host moves the head with InputTracking.MoveHead; the eye raycaster
// casts through the stand-in physics each frame; the radial fills in real time (a paused game
// included) and the fader fades in game time.
using System;
using System.Collections;

namespace UnityEngine.VR
{
    public enum VRNode { LeftEye, RightEye, CenterEye, Head }

    public static class VRSettings
    {
        public static bool enabled { get; set; }
        public static float renderScale { get; set; } = 1;
        static VRSettings() => Engine.Cleared += () => enabled = false;
    }

    public static class InputTracking
    {
        static Quaternion head = Quaternion.identity, originRotation = Quaternion.identity;
        static Vector3 headPosition, originPosition;
        static InputTracking() => Engine.Cleared += () => { head = originRotation = Quaternion.identity; headPosition = originPosition = Vector3.zero; };

        /// <summary>The host moves the head (in the tracking space).</summary>
        public static void MoveHead(Quaternion rotation, Vector3 position) { head = rotation; headPosition = position; }

        public static Quaternion GetLocalRotation(VRNode node) => Quaternion.Inverse(originRotation) * head;
        public static Vector3 GetLocalPosition(VRNode node) => Quaternion.Inverse(originRotation) * (headPosition - originPosition);
        /// <summary>Makes the current pose the new origin.</summary>
        public static void Recenter() { originRotation = head; originPosition = headPosition; }
    }
}

namespace VRStandardAssets.Utils
{
    using UnityEngine;

    public class VRCameraFade : MonoBehaviour
    {
        public float m_FadeDuration = 1.5f;
        public bool IsFading { get; private set; }
        public IEnumerator BeginFadeOut(bool fadeOut)
        {
            IsFading = true;
            yield return new WaitForSeconds(m_FadeDuration);
            IsFading = false;
        }
    }

    public class SelectionRadial : MonoBehaviour
    {
        public float m_SelectionDuration = 2f;
        bool shown, filled;
        /// <summary>How full the radial is, 0 to 1 (read by the host).</summary>
        public float Fill { get; private set; }
        public event Action OnSelectionComplete;
        public void Show() => shown = true;
        public void Hide() { shown = false; Fill = 0; filled = false; }
        public void Start() { Fill = 0; filled = false; }

        void Update()
        {
            if (!shown || filled) return;
            Fill = Mathf.Min(1, Fill + Engine.FrameTime / m_SelectionDuration);
            if (Fill < 1) return;
            filled = true;
            OnSelectionComplete?.Invoke();
        }
    }

    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;
        public event Action OnOut;
        internal void Over() => OnOver?.Invoke();
        internal void Out() => OnOut?.Invoke();
    }

    // Casts along its forward each frame and tells the interactive item it meets, and the one it left.
    public class VREyeRaycaster : MonoBehaviour
    {
        public float m_RayLength = 500f;
        VRInteractiveItem current;

        void Update() => EyeRaycast();

        public void EyeRaycast()
        {
            VRInteractiveItem item = null;
            if (Physics.Raycast(transform.position, transform.forward, out var hit, m_RayLength))
                item = hit.collider.GetComponent<VRInteractiveItem>();
            if (item == current) return;
            var left = current;
            current = item;
            if (left != null) left.Out();
            if (item != null) item.Over();
        }
    }
}
