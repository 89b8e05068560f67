// Stand-in for the headset (UnityEngine.VR) and for the VR samples' utilities the scripts call
// (VRStandardAssets.Utils): VR is off and the head rests at the origin.
using System;
using System.Collections;

namespace UnityEngine.VR
{
    public enum VRNode { LeftEye, RightEye, CenterEye, Head }

    public static class VRSettings
    {
        public static bool enabled { get; set; }
    }

    public static class InputTracking
    {
        public static Quaternion GetLocalRotation(VRNode node) => Quaternion.identity;
        public static Vector3 GetLocalPosition(VRNode node) => Vector3.zero;
        public static void Recenter() { }
    }
}

namespace VRStandardAssets.Utils
{
    using UnityEngine;

    public class VRCameraFade : MonoBehaviour
    {
        public bool IsFading { get; private set; }
        public IEnumerator BeginFadeOut(bool fadeOut) { yield break; }
    }

    public class SelectionRadial : MonoBehaviour
    {
        public event Action OnSelectionComplete;
        public void Show() { }
        public void Hide() { }
        public void Start() { }
    }

    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;
        public event Action OnOut;
    }

    public class VREyeRaycaster : MonoBehaviour
    {
        public void EyeRaycast() { }
    }
}
