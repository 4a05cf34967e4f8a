/*
 * Third-group skill that ignores presses while the player is busy. Its turn methods change the
 * player's facing, and it spawns its effect with the player's current direction.
 */
using UnityEngine;

public class BuKhe : AbstractSkill3 {
    /// <summary>
    /// State name passed to animator.Play. It hides the inherited Component name, so the
    /// GameObject's name is not used here.
    /// </summary>
    public string name;
    public GameObject skillEffect;
    public Transform skillTransform;
    public override void UseSkill() {

      if(PlayerController.Instance.isUsingSkill)
        {
            return;
        }

        StopOtherSkillThread();
        animator.Play(name);

        PlayerController.Instance.UseSkill();
    }

    public override void TurnLeft()
    {
        PlayerController.Instance.ChangeDirection("left");
    }
    public override void TurnRight()
    {
        PlayerController.Instance.ChangeDirection("right");
    }
    // sinh hieu ung den skill
    public void GenBuKheSkillEffect()
    {
        GameObject obj = Instantiate(skillEffect, skillTransform.position, skillTransform.rotation);
        // SendMessage calls SetDirection on any component of the new object that has it.
        obj.SendMessage("SetDirection", PlayerController.Instance.currentDirection);
        SoundManager.Instance.MakeBlastSound();
    }
    //anim
    public void MakeBlastSound()
    {
        SoundManager.Instance.MakeBlastSound();
    }
}
