/*
 * Serializable group of KeyCode bindings for movement and action keys, editable in the inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CustomInput {

    public KeyCode KEY_TOGGLE_RUN_WALK;
    public KeyCode KEY_RELOAD;
    public KeyCode KEY_TRY_ATTACK;
    public KeyCode KEY_TOGGLE_VIEW;
    public KeyCode KEY_TOGGLE_CROUCH;
    public KeyCode KEY_JUMP;
}
