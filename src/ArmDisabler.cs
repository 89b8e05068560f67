/*
 * Each frame, shows or hides a hand object according to how far the current animation on layer 0
 * has played, using a cut-off looked up by state name. When MatChange is set, it sets the alpha of
 * the hand's second material to 1 or 0 instead of toggling the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmDisabler : MonoBehaviour
{
    public List<string> NameOfAnimation = new List<string>();
    public List<float> TimeToHideHand = new List<float>();
    public Animator Animator;
    public AnimatorStateInfo CurrentStateInfo;
    public float TimerToHideHandInPercantege;
    public float BlendIdle;
    public GameObject HandToHide;
    public bool MatChange;
    // Use this for initialization
    void Start()
    {
        Animator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {

        CurrentStateInfo = Animator.GetCurrentAnimatorStateInfo(0);
        // normalizedTime % 1 is the progress within the current loop, so 2.3 becomes 0.3; a value
        // exactly at the cut-off matches neither branch.
        if (CurrentStateInfo.normalizedTime % 1 < TimerToHideHandInPercantege)
        {
            if (!MatChange)
            {
                HandToHide.SetActive(true);
            }
            else
            {
                HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color = new Color(HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.r, HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.g, HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.b, 1);
            }

        }
        if (CurrentStateInfo.normalizedTime % 1 > TimerToHideHandInPercantege)
        {
            if (!MatChange)
            {
                HandToHide.SetActive(false);
            }
            else
            {
                HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color = new Color(HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.r, HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.g, HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.b, 0);
            }
        }
        // BlendIdle still holds last frame's parameter here, because it is read below.
        if(CurrentStateInfo.IsName("Idie") && BlendIdle>1.1)
        {
            HandToHide.SetActive(true);
        }

        BlendIdle = Animator.GetFloat("BlendIdle");
        // Names and cut-offs pair by index, so TimeToHideHand needs at least as many entries; a
        // new cut-off takes effect next frame, and the old one stays when no name matches.
        for (int i = 0; i < NameOfAnimation.Count; i++)
        {
            if (CurrentStateInfo.IsName(NameOfAnimation[i]))
            {
                
                TimerToHideHandInPercantege = TimeToHideHand[i];
                
            }
        }
    }
}
