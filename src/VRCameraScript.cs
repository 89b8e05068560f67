/*
 * Switches a scene between flat-screen and headset presentation and holds the VR rig against head
 * movement. ChangeState chooses by the loaded scene's name which cameras to enable and whether the
 * listed canvases are screen overlays or placed in world space at fixed spots. It runs from Start
 * and again whenever the VRMode button flips VRSettings.enabled in the Menu scene. Update offsets
 * VRCamera's parent against head tracking outside the menu, shows VRCamera's first child only
 * while Time.timeScale is zero, and recenters tracking on R.
 */
using UnityEngine;
using UnityEngine.VR;
using UnityStandardAssets.Characters.FirstPerson;
using VRStandardAssets.Utils;

public class VRCameraScript : MonoBehaviour
{
    public GameObject camera;
    public GameObject VRCamera;
    public GameObject VRCamera2;
    public GameObject menu;
    public GameObject VRMenu;
    public Canvas[] VRcanvas;
    public Vector3 origpos;
    public Quaternion origrot;
    public GameObject fading;
    public GameObject cameraForHands;
    public GameObject FirstPersonController;
    public GameObject cameraForHands2;
    public GameObject FirstPersonController2;
    public GameObject camera2;



    // Start is called before the first frame update
    void Start()
    {
        ChangeState();
        // The parent's pose is sampled once, after ChangeState. Update then offsets origpos by the
        // head position every frame.
        origrot = VRCamera.transform.parent.rotation;
        origpos = VRCamera.transform.parent.position;

    }

    // Update is called once per frame
    void Update()
    {
        if (VRCamera.transform.childCount > 0)
        {
            if (Time.timeScale == 0f)
            {
                VRCamera.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                VRCamera.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        if (VRSettings.enabled)
        {
            if (Time.timeScale != 0f && Application.loadedLevelName != "Menu")
            {
                Quaternion rotation = InputTracking.GetLocalRotation(VRNode.Head);
                Vector3 pos = InputTracking.GetLocalPosition(VRNode.Head);
                // The parent takes the inverse of the head rotation so tracked rotation beneath it
                // is undone in world space. The parent's position moves opposite to the head. For
                // example, a head at (0, 0.1, 0) puts the parent 0.1 below origpos.
                VRCamera.transform.parent.rotation = Quaternion.Inverse(rotation);
                VRCamera.transform.parent.position = origpos - pos;
            }
        }


        if (Application.loadedLevelName == "Menu")
        {
            if (Input.GetButtonDown("VRMode"))
            {
                // When VRCamera2 carries a VRCameraFade, the toggle is ignored while it is fading;
                // without one, every press goes through. ChangeState must follow each flip so
                // cameras and canvases match the new VRSettings.enabled value.
                if (VRCamera2.GetComponent<VRCameraFade>())
                {
                    if (!VRCamera2.GetComponent<VRCameraFade>().IsFading)
                    {
                        VRSettings.enabled = !VRSettings.enabled;
                        ChangeState();
                    }
                }
                else
                {
                    VRSettings.enabled = !VRSettings.enabled;
                    ChangeState();
                }

            }
        }

        if (VRSettings.enabled)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                InputTracking.Recenter();
            }
        }
    }

    public void ChangeState()
    {
        // Only these five scene names and Menu below get any changes; in other scenes ChangeState
        // does nothing.
        if (Application.loadedLevelName == "level0" || Application.loadedLevelName == "level0_2" || Application.loadedLevelName == "level2part1" || Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2")
        {
            if (VRSettings.enabled)
            {
                // Only the level0 scenes swap camera for VRCamera2. The other listed levels leave
                // camera's active state as it is.
                if (Application.loadedLevelName == "level0" || Application.loadedLevelName == "level0_2")
                {
                    camera.SetActive(false);
                    VRCamera2.SetActive(true);
                }
                VRCamera.SetActive(true);
                foreach (Canvas i in VRcanvas)
                {
                    i.renderMode = RenderMode.WorldSpace;
                    i.transform.position = new Vector3(300.3f, 25.46f, 189.95f);
                    i.transform.localScale = new Vector3(0.01591869f, 0.01591869f, 0.01591869f);
                    // LoadScreen first gets the common scale, then the larger 0.0209 value that
                    // the menu canvases also use.
                    if (i.name == "LoadScreen")
                    {
                        i.transform.localScale = new Vector3(0.02091869f, 0.02091869f, 0.02091869f);
                    }
                }
                if (Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2part1")
                {
                    cameraForHands.transform.localPosition = new Vector3(0f, 0.474f, 0f);
                    FirstPersonController.transform.localPosition = new Vector3(0.238f, 1.494f, 0f);
                    camera.GetComponent<FirstPersonController>().VRMode = true;
                }
                // In level2, VRMode is set on both camera and camera2, and the second hand camera
                // and controller pair is moved.
                if (Application.loadedLevelName == "level2")
                {
                    camera.GetComponent<FirstPersonController>().VRMode = true;
                    cameraForHands2.transform.localPosition = new Vector3(0f, 0.474f, 0f);
                    FirstPersonController2.transform.localPosition = new Vector3(0.238f, 1.494f, 0f);
                    camera2.GetComponent<FirstPersonController>().VRMode = true;
                }

            }
            else
            {
                if (Application.loadedLevelName == "level0" || Application.loadedLevelName == "level0_2")
                {
                    VRCamera2.SetActive(false);
                    camera.SetActive(true);
                }
                VRCamera.SetActive(false);
                foreach (Canvas i in VRcanvas)
                {
                    i.renderMode = RenderMode.ScreenSpaceOverlay;
                }
                // Turning VR off resets only cameraForHands' local position, in all three of these
                // levels.
                if (Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2" || Application.loadedLevelName == "level2part1")
                {
                    cameraForHands.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
            }
        }

        if (Application.loadedLevelName == "Menu")
        {
            if (VRSettings.enabled)
            {
                Cursor.visible = false;
                // The panel is looked up by name and skipped when absent. Its image is shown in VR
                // and hidden on the flat screen.
                if (GameObject.Find("SpecialPanel"))
                {
                    GameObject.Find("SpecialPanel").GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                VRCamera.SetActive(true);
                VRCamera2.SetActive(true);
                camera.SetActive(false);
                foreach (Canvas i in VRcanvas)
                {
                    i.renderMode = RenderMode.WorldSpace;
                    i.transform.position = new Vector3(300.3f, 25.46f, 189.95f);
                    i.transform.localScale = new Vector3(0.02091869f, 0.02091869f, 0.02091869f);
                }
            }
            else
            {
                Cursor.visible = true;
                if (GameObject.Find("SpecialPanel"))
                {
                    GameObject.Find("SpecialPanel").GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
                VRCamera2.SetActive(false);
                VRCamera.SetActive(false);
                camera.SetActive(true);
                foreach (Canvas i in VRcanvas)
                {
                    i.renderMode = RenderMode.ScreenSpaceOverlay;
                    // Flat mode restores a fixed screen position and a scale of 1.47875; the VR
                    // branch above replaces both with world-space values.
                    i.transform.position = new Vector3(591.5f, 314f, 0.0f);
                    i.transform.localScale = new Vector3(1.47875f, 1.47875f, 1.47875f);
                }
            }
        }


    }
}
