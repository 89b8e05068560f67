/*
 * Keeps the camera's UI canvas drawn above other canvases by switching it on at Awake and giving
 * it the highest sorting order, then rebuilding canvas layouts at once.
 */
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // This script forces the UI on the camera to be at the back of the render queue.
    // When not using this component, it's possible for other objects in the scene
    // to be rendered on top of the UI, and other components in the scene could
    // possibly render in the UI's place.
    public class VRCameraUI : MonoBehaviour
    {
        [SerializeField] private Canvas m_Canvas;                                    // The Canvas that is to be forced on top.


        private void Awake()
        {
            m_Canvas.enabled = true;            // Make sure we are actually rendering our UI Canvas to begin with.
            // 32767 is the largest 16-bit signed value, so no canvas can be given a higher order.
            m_Canvas.sortingOrder = 32767;      // Make the UI always render on top with high value.
            Canvas.ForceUpdateCanvases();       // Force the canvas to render.
        }
    }
}
