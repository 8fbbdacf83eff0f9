/*
 * Drives the player's weapons: weaponChange keeps only the weapon child at the given index active,
 * starting with 0. A timed skill doubles every child BulletEmitter's boost, and a Bounce trigger
 * goes to the animator.
 */
using System.Collections;
using UnityEngine;

// 玩家八八
public class PlayerBehaviour : MonoBehaviour
{
    public WeaponSpeedUpgrate weaponUpgrate;
    public GameObject[] weapons; //0 石头, 1 拳头, 2 弓箭, 3 加血球
    public Animator animator;

    void Start()
    {
        weaponChange(0);
    }

    public void weaponChange(int index)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(i == index);
        }
    }

    // 呐喊：seconds 秒内攻击力翻倍，攻速翻倍
    public void skillNaHan(float seconds)
    {
        StartCoroutine(naHan(seconds));
    }

    IEnumerator naHan(float seconds)
    {
        SetBoost(2);
        yield return new WaitForSeconds(seconds);
        SetBoost(1);
    }

    void SetBoost(float boost)
    {
        // Inactive children are included, so weapons not currently shown get the same boost and
        // match it when switched to.
        foreach (BulletEmitter emitter in GetComponentsInChildren<BulletEmitter>(true))
        {
            emitter.boost = boost;
        }
    }

    public void playerBounce()
    {
        animator.SetTrigger("Bounce");
    }
}
