/*
 * Base for a second skill group whose StopOtherSkillThread stops the first group's and the center
 * skill's coroutines. Its idle return is a coroutine: it frees the player at once and cancels the
 * player's pending idle return. Only after delayToReturnIdle does it set this skill's own animator
 * back to Idle.
 */
using System.Collections;
using UnityEngine;

public class AbstractSkill2 : MonoBehaviour{
    public static AbstractSkill2 instance;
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
    public IEnumerator AutoReturnIdleAfterSkill2()
    {
        Skill2ButtonsControl.instance.Refresh();
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.StopAutoReturnThread();
        yield return new WaitForSeconds(delayToReturnIdle);
        animator.Play("Idle");
    }

    public void RefreshSkill2Btn()
    {
        Skill2ButtonsControl.instance.Refresh();
    }
    public void StopOtherSkillThread()
    {
        AbstractSkill1.instance.StopAllCoroutines();
        AbstractSkillCenter.instance.StopAllCoroutines();
    }
}
