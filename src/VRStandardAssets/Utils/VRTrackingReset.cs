/*
 * Recenters VR tracking whenever Unity reports the application pausing or resuming.
 */
using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
    // VRTrackingReset
    // Resets the VR tracking when the app is paused or resumed.
    // This is works around an issue where the app is resumed while the
    // device is not putting out tracking data, which leaves the player's
    // head in a bad spot relative to their body. But will often work 
    // with the device off, if they were facing "forward" when paused.
    public class VRTrackingReset : MonoBehaviour
    {
        /// <summary>
        /// Unity calls this with true on pause and false on resume. The flag is ignored, so
        /// recentering happens on both.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            // reset the tracking data whenever the pause state changes.
            InputTracking.Recenter();
        }
    }
}
