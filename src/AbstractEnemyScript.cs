using UnityEngine;

/// <summary>
/// An enemy walks toward the fighter and, once in reach, strikes it every strikeInterval seconds.
/// It dies when its health runs out, paying score and coins once.
/// </summary>
public class AbstractEnemyScript : MonoBehaviour
{
    public int health = 1;
    public float moveSpeed = 1;
    public float reach = 1;
    public float strikeInterval = 2;
    public int coin = 10;
    float strikeCooldown;
    bool isDie;

    void Update()
    {
        if (isDie || PlayerController.Instance == null)
        {
            return;
        }
        Vector2 position = transform.position;
        float deltaX = PlayerController.Instance.transform.position.x - position.x;
        if (Mathf.Abs(deltaX) > reach)
        {
            position.x += Mathf.Sign(deltaX) * moveSpeed * Time.deltaTime;
            transform.position = position;
            return;
        }
        strikeCooldown -= Time.deltaTime;
        if (strikeCooldown <= 0)
        {
            strikeCooldown = strikeInterval;
            PlayerController.Instance.Die(deltaX < 0 ? "right" : "left");
        }
    }

    public virtual void Die(int damage)
    {
        if (isDie)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            isDie = true;
            DataScript.Instance.AddScore();
            DataScript.Instance.AddCoinWhenKillEnemy(coin);
            Destroy(gameObject);
        }
    }

    public void Die()
    {
        Die(1);
    }

    public void DieBySkill()
    {
        Die(health);
    }
}
