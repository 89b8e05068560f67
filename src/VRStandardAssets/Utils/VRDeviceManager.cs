/*
 * Keeps a single manager object alive across scene loads. Awake lets the first instance claim the
 * static slot and mark itself persistent, while later copies destroy their own GameObject. The
 * Instance property looks one up in the scene when the slot is still empty.
 */
using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
    // This script manages the VR device.
    // It creates a singleton that persists between scene changes.
    public class VRDeviceManager : MonoBehaviour
    {
        [SerializeField] private float m_RenderScale = 1.4f;               // The VR render scale, normally 1.4f, to increase the render resolution.

        private static VRDeviceManager s_Instance;
        public static VRDeviceManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<VRDeviceManager>();
                    
                    // Since we want an instance of this to persist between scene changes.
                    DontDestroyOnLoad(s_Instance.gameObject);
                }

                return s_Instance;
            }
        }

        private void Awake()
        {
            // Since we want an instance of this to persist between scene changes.
            if (s_Instance == null)
            {
                s_Instance = this;
                DontDestroyOnLoad(this);
                VRSettings.renderScale = m_RenderScale;
            }
            else
            {
                // A copy arriving with a newly loaded scene removes its whole GameObject, not only
                // this component.
                if (this != s_Instance)
                    Destroy(gameObject);
            }
        }
    }
}
