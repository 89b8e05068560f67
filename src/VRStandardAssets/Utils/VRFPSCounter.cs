/*
 * Shows a smoothed frames-per-second reading in the attached Text, and F toggles it. Each frame
 * blends the new frame time into a running average, inverts it and writes the whole-number result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    // This class is for measuring the fps rate during runtime.
    // It uses an exponential moving average to smooth the measurement display.
    [RequireComponent (typeof(Text))]
    public class VRFPSCounter : MonoBehaviour
    {
        private const float                     k_SmoothingCoef = 0.1f;                 // The ratio of smoothing.

        private float                           m_DeltaTime;                            // The seconds between this and the previous frame.
        private Text                            m_Text;                                 // Reference to the Text UI displaying the FPS.


        private void Start ()
        {
            m_Text = GetComponent<Text>();
        }

        // Calculate the fps based on the the time between the last frames.
        private void Update ()
        {
            // Moves the average a tenth of the way toward the latest frame time. Starting from 0,
            // a 0.02 s frame gives 0.002, which shows 500 fps before the reading settles toward
            // 50.
            m_DeltaTime += (Time.deltaTime - m_DeltaTime) * k_SmoothingCoef;

            float fps = 1.0f / m_DeltaTime;
            m_Text.text = Mathf.FloorToInt (fps) + " fps";
            if (Input.GetKeyDown (KeyCode.F))
                m_Text.enabled = !m_Text.enabled;
        }
    }
}
