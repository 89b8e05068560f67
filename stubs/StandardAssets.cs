// Stand-in for Unity's Standard Assets as the scripts use them: the first-person controller (its
// fields; the player's movement), cross-platform input (handed on to Input), and the image effects
// PP_Noise and GrayscaleEffect, which keep their values (nothing is drawn).
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
    }

    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5;
        public float m_RunSpeed = 10;
        public bool m_IsWalking = true;
        public bool m_Jumping;
        public bool m_IsAttack;
        public Transform m_Attaker;
        public bool VRMode;
        public MouseLook m_MouseLook = new MouseLook();
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

public class PP_Noise : MonoBehaviour
{
    public float noiseScale;
}

public class GrayscaleEffect : MonoBehaviour
{
    public float rampOffset;
}
