/*
 * Turns this transform's local rotation toward a pitch and yaw built from mouse axes, or from the
 * movement axes when either is nonzero. Both angles are clamped and then reached smoothly, but
 * only after a startup delay.
 */
using UnityEngine;

public class MouseLook_v2 : MonoBehaviour
{
    private float rotY = 0.0f;
    private float rotX = 0.0f;
    public float mouseSensitivity = 100.0f;
    public float clampAngleX = 40.0f;
    public float clampAngleXnX = 40.0f;
    public float clampAngleY = 40.0f;
    public float clampAngleYnY = 40.0f;
    public float SmoothStop = 0.0f;
    public float SmoothSpeed = 4f;
    public float TimerToLaunchRot = 3;

    void Start()
    {
        Vector3 rotPlayer = transform.localRotation.eulerAngles;
        rotY = rotPlayer.y;
        rotX = rotPlayer.x;
    }

    void Update()
    {
        float mouseX = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse X");
        float mouseY = -UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse Y");
        // Any nonzero movement axis replaces the mouse input entirely for this frame.
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            mouseX = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
            mouseY = -UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
        }

        rotY += mouseX * mouseSensitivity * Time.deltaTime;
        rotX += mouseY * mouseSensitivity * Time.deltaTime;

        // Each axis has separate negative and positive limits, for example pitch from -clampAngleX
        // up to clampAngleXnX.
        rotX = Mathf.Clamp(rotX, -clampAngleX, clampAngleXnX);
        rotY = Mathf.Clamp(rotY, -clampAngleY, clampAngleYnY);

        Quaternion localRotation = Quaternion.Euler(rotX, rotY, 0.0f);
        // The angles keep accumulating during the delay, so the first Slerp heads toward the
        // target built up by then.
        TimerToLaunchRot -= Time.deltaTime;
        if (TimerToLaunchRot < 0)
        {
            // Each frame moves a fraction of deltaTime times SmoothSpeed of the remaining angle,
            // about 6.7 percent at 60 fps with speed 4.
            transform.localRotation = Quaternion.Slerp(transform.localRotation, localRotation, Time.deltaTime * SmoothSpeed); 
        }
    }
}
