/*
 * Shows a fraction as a bar by setting the bar transform's x scale to it, keeping y and z.
 */
using UnityEngine;

// 敌人的血条
public class SpriteSlider : MonoBehaviour
{
    public Transform bar;

    public void SetPercent(float percent)
    {
        Vector3 scale = bar.localScale;
        bar.localScale = new Vector3(percent, scale.y, scale.z);
    }
}
