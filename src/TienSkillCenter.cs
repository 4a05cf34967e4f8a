/*
 * Center skill with a timed loop phase. ChangeToLoop plays Skill3_Loop, then after skillTime plays
 * Skill3End and ends looping. While isLooping is set, taps above the bottom fifth of the screen
 * turn the player instead of moving it. Fly and FlyBack shift this object by deltaYFly and must
 * come in pairs to end at the starting height. FlyBack also shows the score text again after
 * HideText hid it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TienSkillCenter : AbstractSkillCenter
{

    public float deltaYFly;
    public float skillTime;
    public bool isLooping = false;
    public Text txtScore;

    void Update()
    {
        // isUsingSkill, set through UseSkill, keeps the player's own tap handler from dashing
        // meanwhile.
        if (isLooping && Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.y > Screen.height / 5 && GameStateManager.Instance().gameState != GameState.Paused)
            {
                if (Input.mousePosition.x > Screen.width / 2)
                {
                    TurnRight();

                }
                if (Input.mousePosition.x < Screen.width / 2)
                {
                    TurnLeft();
                }
            }
        }
    }

    public void HideText()
    {
        txtScore.enabled = false;
    }
    public void SetIsLooping()
    {
        isLooping = true;
    }

    public void ChangeToLoop()
    {
        animator.Play("Skill3_Loop");
        StartCoroutine(FinishSkill());

    }
    IEnumerator FinishSkill()
    {
        yield return new WaitForSeconds(skillTime);
        animator.Play("Skill3End");
        isLooping = false;
    }
    public void TurnRight()
    {
        PlayerController.Instance.ChangeDirection("right");
    }
    public void TurnLeft()
    {
        PlayerController.Instance.ChangeDirection("left");

    }

    // bay len de dam vao bong
    public void Fly()
    {
        Vector2 position = transform.position;
        position.y = position.y + deltaYFly;
        transform.position = position;
    }
    //ket thuc skill bay
    public void FlyBack()
    {
        Vector2 position = transform.position;
        position.y = position.y - deltaYFly;
        transform.position = position;
        txtScore.enabled = true;
    }
}
