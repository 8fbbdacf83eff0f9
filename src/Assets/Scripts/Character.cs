/*
 * Tracks hit points that start at maxHP, rise only up to maxHP and fall without a lower bound.
 */
using UnityEngine;

// 血量
public class Character : MonoBehaviour
{
    public float maxHP = 100;
    private float hp;

    void Awake()
    {
        hp = maxHP;
    }

    public void IncreaseHP(float num)
    {
        hp = Mathf.Min(hp + num, maxHP);
    }

    public void TakeDamage(float num)
    {
        // hp can drop below zero, which makes IsDead true and GetHpPercent negative.
        hp -= num;
    }

    public bool IsDead()
    {
        return hp <= 0;
    }

    public float GetHpPercent()
    {
        return hp / maxHP;
    }
}
