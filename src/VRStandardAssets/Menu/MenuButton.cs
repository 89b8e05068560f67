/*
 * Turns a finished gaze selection into a menu action. Looking at the button shows the selection
 * radial, and looking away hides it. When the radial reports it has filled while gaze is still on
 * the button, a coroutine runs the action picked by the m_SceneToLoad string. Handlers are
 * attached in OnEnable and removed in OnDisable, so a disabled button ignores gaze. In the Menu
 * scene the action waits for the camera fade-out; elsewhere it runs at once.
 */
using System;
using System.Collections;
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRStandardAssets.Menu
{
    // This script is for the buttons in the main menu.
    // It implements the button behaviour.
    public class MenuButton : MonoBehaviour
    {
        public GameObject vrcam;
        [SerializeField] private string m_SceneToLoad;                // The name of the scene that will be loaded upon selecing this button.
        [SerializeField] private VRCameraFade m_CameraFade;           // Reference to the camera fader which can be used to fade the scene out.
        [SerializeField] private SelectionRadial m_SelectionRadial;   // Reference to the UI component that is responsible for filling in as the gaze timer progresses.
        [SerializeField] private VRInteractiveItem m_InteractiveItem; // Reference to the interactive component which exposes events that can be subscribed to for when this menu button is selected.

        /// <summary>
        /// Set by HandleOver and cleared by HandleOut, so a radial that completes after the gaze
        /// has left does not activate the button.
        /// </summary>
        private bool m_GazeOver; // Whether the user is looking at the this menu button.

        /// <summary>
        /// Raised before the fade and before the action runs, and only when something has
        /// subscribed.
        /// </summary>
        public event Action<MenuButton> OnButtonSelected; // This event is triggered when this button has been successfully selected.

        private void OnEnable()
        {
            // Subscribe to the events.
            m_InteractiveItem.OnOver += HandleOver;
            m_InteractiveItem.OnOut += HandleOut;
            m_SelectionRadial.OnSelectionComplete += HandleSelectionComplete;
        }

        private void OnDisable()
        {
            // Unsubscribe from the events.
            m_InteractiveItem.OnOver -= HandleOver;
            m_InteractiveItem.OnOut -= HandleOut;
            m_SelectionRadial.OnSelectionComplete -= HandleSelectionComplete;
        }

        private void HandleOver()
        {
            // Show the selection radial.
            m_SelectionRadial.Show();
            m_GazeOver = true;
        }

        private void HandleOut()
        {
            // Hide the selection radial.
            m_SelectionRadial.Hide();
            m_GazeOver = false;
        }

        private void HandleSelectionComplete()
        {
            // If the user is still looking at the menu button, activate it.
            if (m_GazeOver)
            {
                gameObject.SetActive(true);
                // A coroutine is needed so the action can wait for the fade-out to finish.
                StartCoroutine(ActivateButton());
            }
        }

        private IEnumerator ActivateButton()
        {
            // If the menu is in the process of already fading to another scene don't chain the fade.
            if (Application.loadedLevelName == "Menu" && m_CameraFade.IsFading)
                yield break;

            // If one exists, call the event.
            if (OnButtonSelected != null)
                OnButtonSelected(this);

            // In the menu scene, fade the camera out first.
            if (Application.loadedLevelName == "Menu")
             yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));

            // ... and the level is to be changed...
            if (m_SceneToLoad == "New")
                {
                    Loading("Level0");
                }
            // Each key is checked on its own. A value that matches none of them still raises the
            // event and fades, then does nothing more.
            if (m_SceneToLoad == "English")
            {
                GetComponentInParent<MainMenu>().English();
            }
            if (m_SceneToLoad == "Russian")
            {
                GetComponentInParent<MainMenu>().Russian();
            }
            if (m_SceneToLoad == "Restart")
            { 
                // Time.timeScale is global and survives scene loads, so it is reset to 1 before
                // the current level is reloaded.
                Time.timeScale = 1;
                Loading(Application.loadedLevelName);
            }
            if (m_SceneToLoad == "Continue")
            {
                Loading("Level1");
            }
            if (m_SceneToLoad == "Continue2")
            {
                m_SelectionRadial.Start();
                GameObject.Find("PauseMenuVR").GetComponent<PauseMenu>().Continue();
                // The eye raycast is only rerun when a camera object has been assigned.
                if (vrcam)
                    vrcam.GetComponent<VREyeRaycaster>().EyeRaycast();
            }
            if (m_SceneToLoad == "Exit")
            {
                Application.Quit();
            }
            
            yield break;
        }
        private void Loading(string levelName) { 
            // Disabling this component calls OnDisable, which unsubscribes the handlers so no
            // further selection can start a second load.
            enabled = false;
            LoadScreen.Instance.FakeLoading(levelName);            
        }
    }
}
