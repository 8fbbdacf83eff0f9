/*
 * Cycles through fireUnits in order. Each emitter stays active for its own interval, then is
 * cleared and deactivated as the next unit takes over.
 */
using UnityEngine;

public class IntervalFire : MonoBehaviour
{
    [System.Serializable]
    public class FireUnit
    {
        public float interval;
        public GameObject emitter;
    }

    public FireUnit[] fireUnits;

    private float timeAccumulate = 0;
    private int emitterIndex = 0;


    void Start()
    {
        // 默认状态下全部弹头都关闭
        DisableAllEmitter();
    }

    private void DisableAllEmitter()
    {
        foreach (var fireUnit in fireUnits)
        {
            if (fireUnit.emitter)
            {
                fireUnit.emitter.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 计时--
        timeAccumulate += Time.deltaTime;

        // 获取目前状态
        FireUnit unit = fireUnits[emitterIndex];
        float aInterval = unit.interval;

        // 激活弹头
        if (unit.emitter)
        {
            unit.emitter.SetActive(true);
        }
        // Subtracting the interval keeps any overshoot; with interval 2 and 2.05 accumulated, 0.05
        // carries into the next unit. The variable unit still refers to the unit that just
        // finished, and the next unit is activated on the following frame.
        if (timeAccumulate >= aInterval)
        {
            timeAccumulate -= aInterval;
            // 循环数组
            emitterIndex++;
            emitterIndex %= fireUnits.Length;


            if (unit.emitter)
            {
       
                // Every non-null emitter needs a BulletEmitter component, because Clear is called
                // on it without a check.
                unit.emitter.GetComponent<BulletEmitter>().Clear();
                unit.emitter.SetActive(false);
 
            }
        }
    }
}
