/*
 * Keeps an enemy ID, given through setEnemyID, on a non-enemy object.
 */
using UnityEngine;

// 队形中不是敌人的物体
public class ToolBehaviour : MonoBehaviour
{
    public int m_enemyID;

    public void setEnemyID(int aID)
    {
        m_enemyID = aID;
    }
}
