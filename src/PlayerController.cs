/*
 * Drives the player. A tap or arrow key starts a dash to a point distanceMove away, the dash
 * attacks the first enemy it meets, and the player returns to idle after a hit or miss delay.
 * isUsingSkill and isAttacking gate input: a dash sets both, CastAttack clears isUsingSkill, and
 * the idle coroutine clears isAttacking. Skill scripts call UseSkill, AutoReturn and
 * StopAutoReturnThread to take control and give it back. Normal, buffed and super states swap
 * speed, distance, reach and damage using values saved in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerController : AbstractPlayerController
{
    public float DELAY_MISS = 0.4f;
    public float DELAY_HIT = 0.25f;
    public float delayToReturnIdle = 0.25f;
    public float duration = 1.2f;
    public float blinkTime = 0.1f;
    public float delayThrow = 0.15f;
   
    public static PlayerController Instance;

    public bool isAttacking;

    //he thong mau
    public int maxHealth;
    public int currentHealth;
    public GameObject healthBar;
    public bool isDie;
    static public float INVISIBLE_COOLDOWN = 1.5f;
    float invisibleTime = 0;

    public bool canGetHit;
    public Renderer sprite;
    public bool isUsingSkill = false;
    public GameObject missAnimation;
    public GameObject throwItem;
    public Transform throwPosition;
    

    bool  canClick;


    //floatUp
    public bool floatUp;
    public float floatSpeed;
    public float timeFloat;
    public bool checkCallSwitchDirection;

    public BoxCollider2D boxCollider;

    public float superMoveSpeed;
    public float superAtkLength;
    /// <summary>
    /// Copies of the inspector values taken in Awake. FinishSuperState and NormalAttack restore
    /// from them.
    /// </summary>
    float normalMoveSpeed;
    float normalAtkLength;

    //Distance move
    public float superDistanceMove;
    float normalDistanceMove;

    //Attack damage
    public int atkDamage;
    public int superAtkDamage;

    //Move Name
    string moveName;

    //float cooldown
    public float floatCooldown;
    public float FLOAT_COOLDOWN;



    void Awake()
    {
        base.Awake();
        Instance = this;
        sprite = gameObject.GetComponentInChildren<Renderer>();
        //khoi tao mau
        maxHealth = DataScript.Instance.GetCurrentHealth();
        currentHealth = maxHealth;
        boxCollider = GetComponent<BoxCollider2D>();
        // The copies are taken after base.Awake and before any state change can alter moveSpeed,
        // attackLength or distanceMove.
        normalMoveSpeed = moveSpeed;
        normalAtkLength = attackLength;
        normalDistanceMove = distanceMove;
        atkDamage = 1;
        moveName = "Move";
     }

       



    void Update()
    {
        //control when click mouse
        if( Input.GetMouseButtonDown(0))
        {
            // Taps in the bottom fifth of the screen and taps while paused are ignored. On a
            // 1000-pixel-high screen, only y above 200 counts. A tap right of centre moves right,
            // left of centre moves left, and exactly on the centre does nothing.
            if( Input.mousePosition.y > Screen.height/5 && GameStateManager.Instance().gameState!= GameState.Paused)
            {
                if(Input.mousePosition.x > Screen.width/2)
                {
                    MoveRight();

                }
                if(Input.mousePosition.x < Screen.width/2)
                {
                    MoveLeft();
                }
            }
        }

        // Float making
        if (!isUsingSkill)
        {
            // Bobbing runs only while no dash or skill is active. The player drifts floatSpeed
            // units per second for FLOAT_COOLDOWN seconds, then reverses, e.g. 0.5 and 1 give a
            // half-unit swing.
            Vector2 position = transform.position;
            if (floatUp)
            {
                position.y += floatSpeed * Time.deltaTime;
            }
            else
            {
                position.y -= floatSpeed * Time.deltaTime;
            }
            floatCooldown -= Time.deltaTime;
            if(floatCooldown < 0)
            {
                checkCallSwitchDirection = false;
                floatCooldown = FLOAT_COOLDOWN;
                floatUp = !floatUp;
            }
            transform.position = position;
        }



        //control when test in pc
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }
        detector.DrawRay(boxCollider.bounds.center, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);

       
    }

    IEnumerator SwitchFloatDirection()
    {
        yield return new WaitForSeconds(timeFloat);
        floatUp = !floatUp;
        checkCallSwitchDirection = false;

    }
    public virtual void MoveRight()
    {
        // A running dash or skill blocks new moves. CastAttack, the throw return and skill returns
        // clear this flag.
        if (isUsingSkill)
        {
            return;
        }
        
 
        if (!isAttacking && !isDie)
        {
            //animation set attack
            isUsingSkill = true;
            // Cancels a pending AutoReturnToIdle and any earlier Move so the new dash starts
            // clean.
            StopAllCoroutines();
            isAttacking = true;
            ChangeDirection("right");
            // The target is distanceMove to the right at the same height, e.g. x 2 with
            // distanceMove 3 gives x 5.
            Vector2 target = new Vector2(transform.position.x + distanceMove, transform.position.y);
             if (!isInSuperState)
            {
                animator.Play(moveName);
            }
            else
            {
                animator.Play("MoveSuper");
            }
            // Started by name, like the other coroutines here, so it can also be stopped by name.
            StartCoroutine("Move", target);
        }

    }
    public virtual void MoveLeft()
    {
        if (isUsingSkill)
        {
            return;
        }
        if (!isAttacking && !isDie)
        {
            isUsingSkill = true;
            StopAllCoroutines();
            //animation set attack
            if (!isInSuperState)
            {
                animator.Play(moveName);
            }
            else
            {
                animator.Play("MoveSuper");
            }
            isAttacking = true;
            ChangeDirection("left");
            Vector2 target = new Vector2(transform.position.x - distanceMove, transform.position.y);
        
            StartCoroutine("Move", target);
        }

    }
    /// <summary>
    /// Tutorial moves skip the isUsingSkill, isAttacking and isDie checks and set no flags, so they
    /// run even during a dash.
    /// </summary>
    public void MoveRightInTutorial()
    {
        ChangeDirection("right");
        Vector2 target = new Vector2(transform.position.x + distanceMove, transform.position.y);
        animator.Play("Move");
        StartCoroutine("Move", target);

    }
    public void MoveLeftInTutorial()
    {
        
        ChangeDirection("left");
        Vector2 target = new Vector2(transform.position.x - distanceMove, transform.position.y);
        if (!isInSuperState)
        {
            animator.Play("Move");
        }
        else
        {
            animator.Play("MoveSuper");
        }
        StartCoroutine("Move", target);
    }
    //move toi vi tri target
    public IEnumerator Move(Vector2 target)
    {
        // Steps toward the target at moveSpeed each frame until it arrives. The first time the ray
        // holds more than one hit and one has the Enemy tag, Attack is called once and the target
        // is moved. If no enemy is met before arrival, Attack is called at the end.
        bool stopMove = false;
        bool hasAttacked = false;
        while (Vector2.Distance(gameObject.transform.position, target) > 0 && !stopMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            hits = detector.DetectedCollision(boxCollider.bounds.center, currentDirection == "right"?Vector2.right:Vector2.left, attackLength);
           
            if (hits.Length > 1 && !hasAttacked)
            {
              
                foreach (RaycastHit2D h in hits)
                {
                    if (h.collider.tag == "Enemy")
                    {
                        Attack();
                        hasAttacked = true;
                        float direction = (currentDirection == "right" ? 1: -1);
                        // The new target lies deltaXMoveAfterAtk past the current x in the facing
                        // direction, e.g. x 4 facing left with 1.5 gives x 2.5.
                        target = new Vector2(transform.position.x + deltaXMoveAfterAtk * direction, target.y);
                        break;
                    }
                }
            }
            yield return null;
        }
       
        if (!hasAttacked)
        {
            Attack();
        }
    }
    //tan cong
    public virtual void CastAttack()
    {
        // Every Enemy-tagged collider on the ray is hit, not only the first, with superAtkDamage
        // in super state and atkDamage otherwise. A ray with at most one hit, or with no enemy,
        // counts as a miss: the miss sound and animation play, and idle follows after DELAY_MISS.
        bool isHit = false;
        hits = detector.DetectedCollision(boxCollider.bounds.center, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        if (hits.Length > 1)
        {
            foreach (RaycastHit2D h in hits)
            {
                if (h.collider.tag == "Enemy")
                {
                    SoundManager.Instance.MakeRandomHitSound();
                    SpecialEffectsHelper.Instance.GenRandomEffect(h.collider.gameObject);
                    if (!isInSuperState)
                    {
                        h.collider.gameObject.GetComponent<AbstractEnemyScript>().Die(atkDamage);
                    }
                    else
                    {
                        h.collider.gameObject.GetComponent<AbstractEnemyScript>().Die(superAtkDamage);
                    }
                  
                    if (isHit == false)
                    {
                        isHit = true;
                        delayToReturnIdle = DELAY_HIT;
                    }

                }
            }

            if (isHit)
            {
                // On a hit isAttacking clears at once, so the next dash can start before idle. On
                // a miss it stays set until AutoReturnToIdle clears it.
                isAttacking = false;
                delayToReturnIdle = DELAY_HIT;
                FinishAttack();
            }
            else
            {
                SoundManager.Instance.MakeMissSound();
                missAnimation.SetActive(true);
                delayToReturnIdle = DELAY_MISS;
                FinishAttack();                
            }   
        }
        else
        {
            SoundManager.Instance.MakeMissSound();
            missAnimation.SetActive(true);
            delayToReturnIdle = DELAY_MISS;
            FinishAttack();
        }
        // Releases the isUsingSkill gate. After a miss, isAttacking still blocks moves until idle.
        isUsingSkill = false;
    }
    //sau khi tan cong xong, tu dong tro ve trang thai dung yen
    public void FinishAttack()
    {
        // Uses the delay CastAttack chose, so that delay must be set before this call.
        StartCoroutine("AutoReturnToIdle", delayToReturnIdle);

    }
    protected IEnumerator AutoReturnToIdle(float time)
    {
        yield return new WaitForSeconds(time);
        if (!isDie)
        {
            isAttacking = false;
            if (!isInSuperState)
            {
                animator.Play("Idle");

            }
            else
            {
                animator.Play("IdleSuper");
            }
        }

    }
    //neu dang dung yen, goi ham tro ve trang thai di chuyen
    public void AutoReturn(float time)
    {
        // Lets skills schedule the same idle return with their own delay.
        StartCoroutine("AutoReturnToIdle", time);
    }
    //stop thread 
    public void StopAutoReturnThread()
    {
        // Stopping by name ends only coroutines started by name, which is how AutoReturnToIdle is
        // started. The delay is also reset to the miss value.
        StopCoroutine("AutoReturnToIdle");
        delayToReturnIdle = DELAY_MISS;
    }
    public virtual void Throw()
    {
        // Cancels any dash or pending idle return. isUsingSkill stays set until
        // AutoReturnIdleAfterThrow clears it.
        StopAllCoroutines();
        isUsingSkill = true;
        isAttacking = false;
        if (!isInSuperState)
        {
            animator.Play("Throw");
        }
        else
        {
            animator.Play("ThrowSuper");
        }
    }
    public void TransformToSuperState()
    {
        // Super state widens reach as well as speed and distance. CastAttack picks the damage for
        // each hit from isInSuperState.
        isInSuperState = true;
        moveSpeed = superMoveSpeed;
        attackLength = superAtkLength;
        distanceMove = superDistanceMove;
    }
    public void BuffAttack()
    {
        // Unlike super state, this leaves attackLength alone and swaps the move animation.
        // NormalAttack and FinishSuperState both restore speed and distance from the Awake copies,
        // so whichever runs last decides them.
        atkDamage = 2;
        moveSpeed = superMoveSpeed;
        distanceMove = superDistanceMove;

        moveName = "FastMove";
    }
    public void NormalAttack()
    {
        atkDamage = 1;
        moveSpeed = normalMoveSpeed;
        distanceMove = normalDistanceMove;
        moveName = "Move";
    }
    public void FinishSuperState()
    {
        isInSuperState = false;
        moveSpeed = normalMoveSpeed;
        attackLength = normalAtkLength;
        distanceMove = normalDistanceMove;
    }
    public void ThrowItem()
    {
        // Uses up an item and refreshes its display before spawning the thrown object at
        // throwPosition.
        DataScript.Instance.UseItem();
        UI_Item.instance.UpdateItem();
        Instantiate(throwItem, throwPosition.position, throwPosition.rotation);
        StartCoroutine("AutoReturnIdleAfterThrow");
    }
    // Auto Return Idle 
    public IEnumerator AutoReturnIdleAfterThrow()
    {
        // Input is released at once and any pending idle return is cancelled, so only delayThrow
        // decides when idle plays.
        PlayerController.Instance.isUsingSkill = false;
        StopAutoReturnThread();

        yield return new WaitForSeconds(delayThrow);
        if (!isDie)
        {
            if (!isInSuperState)
            {
                animator.Play("Idle");
            }
            else
            {
                animator.Play("IdleSuper");
            }
        }
    }

    public void UseSkill()
    {
        // Skills call this after starting their animation. It stops every coroutine on the player,
        // including a Move that has not yet attacked, and marks the player busy.
        isUsingSkill = true;
        StopAllCoroutines();
        isAttacking = false;
    }

    public IEnumerator BlinkOut()
    {
        // Turns hits off, then toggles the renderer every blinkTime. Each step adds
        // blinkTime/duration, so 0.1 and 1.2 give about 12 toggles over about 1.2 seconds. The
        // sprite is then forced visible, and hits resume 0.2 seconds later.
        canGetHit = false;
       
        invisibleTime = INVISIBLE_COOLDOWN;
        for (double j = 0; j < 1; j+= (blinkTime * (1f / duration)))
        {
            //if blink
            sprite.enabled = !sprite.enabled;
            yield return new WaitForSeconds(blinkTime);
        }
       
        sprite.enabled = true;
        yield return new WaitForSeconds(0.2f);
        canGetHit = true;
    }

    //Mat mau
    public override void Die(string directionOfAttack)
    {
        // Ignored while hits are off, as during BlinkOut, or once dead. Each accepted hit costs
        // exactly one health point, whatever the attacker.
        if (!canGetHit)
        {
            return;
        }
        float xForce = 220;
        float yForce = 300;

        if (isDie)
        {
            return;
        }
        currentHealth--;
        UpdateHealthBar();
        SpecialEffectsHelper.Instance.GenRandomEffect(gameObject);
        if (currentHealth > 0)
        {
            BlinkScript.instance.BlinkWhenGetHit();
        }
       
        else
        {
            // Restores normal time in case SkillHelper had slowed it, then makes the body dynamic
            // so the knockback force moves it.
            Time.timeScale = 1f;

            GetComponent<Rigidbody2D>().isKinematic = false;
            isDie = true;
            StopAllCoroutines();
            AbstractSkillCenter.instance.StopAllCoroutines();

            // The player faces the attack and is pushed away from it: an attack from the right
            // gives a force of (-220, 300).
            if (directionOfAttack == "right")
            {
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-xForce, yForce));

            }
            else
            {
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(xForce, yForce));

            }
          

            // GameOver runs on GameController, so this object's StopAllCoroutines cannot cancel
            // it.
            GameController.Instance.StartCoroutine("GameOver");


        }
    }

    public void UpdateHealthBar()
    {
        // The cast avoids integer division: 2 of 5 gives 0.4, not 0. maxHealth must be above zero.
        float percentHealth = (float)currentHealth / maxHealth;
        healthBar.transform.localScale = new Vector3(percentHealth, 1, 1);
    }
    public void PreventIsUsingSkillTrueWhenIdle()
    {
        isUsingSkill = false;
    }

    public void IncreaseHealth()
    {
        // Health is capped at maxHealth, and the bar is redrawn either way.
        if(currentHealth < maxHealth)
        {
            currentHealth++;
        }
        UpdateHealthBar();
    }
    public void SwitchDirection()
    {
        // Any direction other than "right" becomes "right".
        if (currentDirection == "right")
        {
            ChangeDirection("left");
        }
        else
        {
            ChangeDirection("right");
        }
        
    }
}
