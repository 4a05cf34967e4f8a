/*
 * Base for a third skill group. AutoReturnIdleAfterSkill3 clears the player's skill flag,
 * schedules the player's own return to idle after delayToReturnIdle, and refreshes this group's
 * buttons.
 */
using UnityEngine;

public class AbstractSkill3 : MonoBehaviour{
    public static AbstractSkill3 instance;
    protected Animator animator;

    public float delayToReturnIdle = 0;

    public void Awake()
    {
        instance = this;
        animator = GetComponent<Animator>();
    }
    public virtual void TurnLeft()
    {

    }
    public virtual void TurnRight()
    {

    }
    public virtual void UseSkill()
    {
        
        
    }

    public void AutoReturnIdleAfterSkill3()
    {
        PlayerController.Instance.isUsingSkill = false;
        // Unlike the first group, this does not set this skill's animator to Idle.
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
        Skill3ButtonsControl.instance.Refresh();
    }
    public void StopOtherSkillThread()
    {

    }
    public void RefreshSkill3Btn()
    {
        Skill3ButtonsControl.instance.Refresh();
    }
}
