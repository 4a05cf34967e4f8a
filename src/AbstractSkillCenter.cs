/*
 * Base for the center skill. Its StopOtherSkillThread stops the coroutines of all three skill
 * groups before UseSkill plays the fixed SkillCenter state and locks the player through
 * PlayerController.UseSkill.
 */
using UnityEngine;
using System.Collections;

public class AbstractSkillCenter : MonoBehaviour {
    public static AbstractSkillCenter instance;
    protected Animator animator;

    public float delayToReturnIdle = 0;

    public void Awake()
    {
        instance = this;
        animator = GetComponent<Animator>();
    }
    public virtual void UseSkill()
    {
        StopOtherSkillThread();
        animator.Play("SkillCenter");
        PlayerController.Instance.UseSkill();
    }
    /// <summary>
    /// Must be run with StartCoroutine. It frees the player and cancels the player's pending idle
    /// return before waiting, so the skill's Idle state follows after delayToReturnIdle.
    /// </summary>
    public IEnumerator AutoReturnIdleAfterSkillCenter()
    {
        SkillCenterButton.instance.Refresh();
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.StopAutoReturnThread();
        yield return new WaitForSeconds(delayToReturnIdle);
        animator.Play("Idle");
    }

    public void StopOtherSkillThread()
    {
        AbstractSkill1.instance.StopAllCoroutines();
        AbstractSkill2.instance.StopAllCoroutines();
        AbstractSkill3.instance.StopAllCoroutines();


    }
}
