/*
 * Scrolls the level background by GameSceneConfig.theBgVerticalSpeed once per frame, not per
 * second, and only while unpaused. It jumps back by wrapHeight after falling that far below its
 * start. The game can stop it or swap its sprite.
 */
using UnityEngine;

// 关卡的滚动背景
public class BGparallaxMove : MonoBehaviour
{
    public float wrapHeight = 10f; //背景图的高度，滚完就回到开头
    private bool isMoving = true;
    private float startY;

    void Start()
    {
        startY = transform.position.y;
    }

    void Update()
    {
        if (isMoving && Time.deltaTime > 0)
        {
            Vector3 position = transform.position;
            float y = position.y + GameSceneConfig.theBgVerticalSpeed;
            // For example, with startY 0 and wrapHeight 10, y becomes 0 again when it reaches -10.
            // An upward drift never wraps.
            if (startY - y >= wrapHeight)
            {
                y += wrapHeight;
            }
            transform.position = new Vector3(position.x, y, position.z);
        }
    }

    public void SetLevelBGSprite(Sprite sprite)
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
    }

    public void setBgMove(bool move)
    {
        isMoving = move;
    }
}
