/*
 * While enabled, fires copies of bulletPrefab, which needs a Rigidbody2D and a Bullet, from its
 * own position. Each bullet gets the set velocity and damage times boost. boost speeds the timer
 * and scales damage together. Fired copies are kept so Clear can destroy those still alive.
 */
using System.Collections.Generic;
using UnityEngine;

// 激活时每隔 interval 秒发射一颗子弹
public class BulletEmitter : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float interval = 0.5f;
    public Vector2 velocity = new Vector2(0, 5);
    public float damage = 10;
    public float boost = 1; //技能加成：攻速与攻击力的倍数

    private float timeAccumulated;
    private List<GameObject> bullets = new List<GameObject>();

    void Update()
    {
        // Fires at most one bullet per frame and carries over the remainder. With interval 0.5 and
        // boost 2, it fires every 0.25 s of game time.
        timeAccumulated += Time.deltaTime * boost;
        if (timeAccumulated >= interval)
        {
            timeAccumulated -= interval;
            Fire();
        }
    }

    void Fire()
    {
        bullets.RemoveAll(b => !b);
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.position = transform.position;
        bullet.GetComponent<Rigidbody2D>().velocity = velocity;
        bullet.GetComponent<Bullet>().damage = damage * boost;
        bullets.Add(bullet);
    }

    // 销毁发射出去还存在的子弹
    public void Clear()
    {
        foreach (GameObject bullet in bullets)
        {
            if (bullet)
            {
                Destroy(bullet);
            }
        }
        bullets.Clear();
    }
}
