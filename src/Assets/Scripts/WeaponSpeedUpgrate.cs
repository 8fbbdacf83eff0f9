/*
 * Tunes every BulletEmitter under this object, inactive ones included: ExpIncreased shortens each
 * firing interval, and setWeaponID sets each horizontal bullet speed from the ID.
 */
using UnityEngine;

// 玩家：拾取武器掉落，攻速提升；敌人：根据ID设置弹道
public class WeaponSpeedUpgrate : MonoBehaviour
{
    public int exp;
    public float intervalStep = 0.1f; //每点经验缩短的发射间隔
    public float minInterval = 0.1f;
    public int weaponID;
    public float spreadSpeed = 1f; //弹道的横向速度

    public void ExpIncreased(int num)
    {
        exp += num;
        foreach (BulletEmitter emitter in GetComponentsInChildren<BulletEmitter>(true))
        {
            // Interval 0.5, step 0.1, num 3 gives 0.2; two more points give max(0.1, 0.0) = 0.1.
            emitter.interval = Mathf.Max(minInterval, emitter.interval - intervalStep * num);
        }
    }

    // 用来设置弹道轨迹：同一队形的敌人呈扇形射击
    public void setWeaponID(int aID)
    {
        weaponID = aID;
        foreach (BulletEmitter emitter in GetComponentsInChildren<BulletEmitter>(true))
        {
            // aID % 3 - 1 gives -1, 0, 1 for IDs 0, 1, 2, so neighbours fire left, straight,
            // right; a negative ID gives -2 or -3.
            emitter.velocity = new Vector2((aID % 3 - 1) * spreadSpeed, emitter.velocity.y);
        }
    }
}
