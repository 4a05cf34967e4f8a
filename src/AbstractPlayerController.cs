using UnityEngine;

/// <summary>
/// Base of the fighter: movement and strike settings, facing, and the components it steers.
/// currentDirection is "right" or "left"; facing left turns the object 180 degrees about y, which
/// is what projectiles read from their rotation.
/// </summary>
public class AbstractPlayerController : MonoBehaviour
{
    public float moveSpeed;
    public float attackLength;
    public float distanceMove;
    public float deltaXMoveAfterAtk;
    public string currentDirection = "right";
    public bool isInSuperState;

    protected Animator animator;
    protected Rigidbody2D rig2D;
    protected DetectorCollision detector;
    protected RaycastHit2D[] hits;

    protected void Awake()
    {
        animator = GetComponent<Animator>();
        rig2D = GetComponent<Rigidbody2D>();
        detector = GetComponent<DetectorCollision>();
    }

    public void ChangeDirection(string direction)
    {
        currentDirection = direction;
        transform.rotation = Quaternion.Euler(0, direction == "right" ? 0 : 180, 0);
    }

    /// <summary>
    /// The strike's clip calls CastAttack.
    /// </summary>
    public void Attack()
    {
        if (!isInSuperState)
        {
            animator.Play("Attack");
        }
        else
        {
            animator.Play("AttackSuper");
        }
    }

    public virtual void Die(string directionOfAttack)
    {
    }
}
