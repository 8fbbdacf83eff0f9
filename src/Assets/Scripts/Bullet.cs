/*
 * Damages the Character of an opposing-side body it collides with, then destroys itself. It also
 * destroys itself once the absolute value of y exceeds -2 times GlobalFunction.getBottomEdge().
 */
using UnityEngine;

// 子弹：打中对方的角色就扣血并销毁自己
public class Bullet : MonoBehaviour
{
    public float damage;

    void Update()
    {
        // 飞出画面就销毁
        if (Mathf.Abs(transform.position.y) > -2 * GlobalFunction.getBottomEdge())
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Character target = coll.gameObject.GetComponent<Character>();
        bool isPlayer = coll.gameObject.tag == TheTags.PlayerTag;
        // Player bullets hurt anything not tagged Player, and enemy bullets hurt only the player.
        // A same-side body, or one without a Character, leaves the bullet alive.
        bool isOtherSide = (gameObject.tag == TheTags.PlayerBulletTag && !isPlayer) || (gameObject.tag == TheTags.EnemyBulletTag && isPlayer);
        if (target && isOtherSide)
        {
            target.TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
