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

        // Moves the player by Horizontal/Vertical at the walking speed, or the running one while
        // Left Shift is held; turns the body by Mouse X and the camera by Mouse Y times the
        // sensitivities; while attacked, turns toward the attacker instead.
        void Update()
        {
            m_IsWalking = !Input.GetKey(KeyCode.LeftShift);
            m_Jumping = Input.GetButton("Jump");
            var move = transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            move = move * ((m_IsWalking ? m_WalkSpeed : m_RunSpeed) * Time.deltaTime);
            var controller = GetComponent<CharacterController>();
            if (controller != null) controller.Move(move); else transform.position += move;
            if (m_IsAttack && m_Attaker != null)
            {
                var toAttacker = m_Attaker.position - transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(new Vector3(toAttacker.x, 0, toAttacker.z)), Time.deltaTime * 5);
                return;
            }
            transform.Rotate(new Vector3(0, Input.GetAxis("Mouse X") * m_MouseLook.XSensitivity, 0));
            var view = GetComponentInChildren<Camera>();
            if (view != null) view.transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y") * m_MouseLook.YSensitivity, 0, 0));
        }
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
