/*
 * A skill projectile that moves each frame, horizontally by its facing and vertically by
 * moveSpeedY, until it explodes. The first enemy it touches starts a coroutine that waits
 * delayExplosionTime, plays the explosion animation and stops the movement. Until Dissapear is
 * called, every enemy touched dies by skill.
 */
using UnityEngine;
using System.Collections;

public class OcXoay : MonoBehaviour
{
    public string name = "Explosion";
    public string direction;
    public float moveSpeed;
    public float moveSpeedY;
    
    public bool hasExplosion;
    public bool hasFinishExplosion;
    public float delayExplosionTime;

    private bool hasStartedExplosion;

    // Update is called once per frame
    void Update()
    {
        if (!hasExplosion)
        {
            //ay moi move
            Vector2 position = transform.position;
            position.x += moveSpeed * GetIntDirection() * Time.deltaTime;
            position.y += moveSpeedY * Time.deltaTime;

            transform.position = position;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Enemy"))
        {
            // Only the first enemy contact starts the delayed explosion; later contacts skip this.
            if (!hasStartedExplosion)
            {
                hasStartedExplosion = true;
                StartCoroutine(DelayExplosion());
            }

            // The flag was set just above, so the enemy that starts the explosion is killed too.
            if (!hasFinishExplosion && hasStartedExplosion)
            {
                other.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
            }
        }
    }

    public IEnumerator DelayExplosion()
    {
        yield return new WaitForSeconds(delayExplosionTime);
        GetComponent<Animator>().Play(name);
        hasExplosion = true;
        MakeExplosionSound();
    }

    public void RemoveObject()
    {
        Destroy(this.gameObject);
    }

    public void Dissapear()
    {
        hasFinishExplosion = true;
    }

    public void MakeExplosionSound()
    {
        SoundManager.Instance.MakeExplosionSound();
    }

    public void MakeBlastSound()
    {
        SoundManager.Instance.MakeBlastSound();
    }

    public void Remove()
    {
        Destroy(gameObject);
    }

    public void SetDirection(string direction)
    {
        this.direction = direction;
    }

    public int GetIntDirection()
    {
        // Facing is read from the y rotation: 0 moves right (+1), any other angle, such as 180,
        // moves left (-1).
        if (transform.rotation.eulerAngles.y == 0)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Destroys the projectile once no camera renders it.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
