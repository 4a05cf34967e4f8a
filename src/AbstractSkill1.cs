/*
 * Base for one group of skills. UseSkill stops the coroutines of the second group and the center
 * skill, plays the animation state named after this GameObject, and hands control to
 * PlayerController. AutoReturnIdleAfterSkill1 later frees the player and refreshes the group's
 * buttons.
 */
using UnityEngine;

public class AbstractSkill1 : MonoBehaviour{
    /// <summary>
    /// Assigned in Awake. If several such objects exist, the last one to wake holds the reference.
    /// </summary>
    public static AbstractSkill1 instance;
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

        StopOtherSkillThread();
        animator.Play(name);
        PlayerController.Instance.UseSkill();
    }
    public void AutoReturnIdleAfterSkill1()
    {
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
        animator.Play("Idle");
        Skill1ButtonsControl.instance.Refresh();
    }
    public void StopOtherSkillThread()
    {
        AbstractSkill2.instance.StopAllCoroutines();
        AbstractSkillCenter.instance.StopAllCoroutines();
    }
    public void RefreshSkill1Btn()
    {
        Skill1ButtonsControl.instance.Refresh();
    }
}
