/*
 * Spawns one formation. Each entry with a prefab is instantiated at its spawn point object's
 * position and given an ID. The formation's own GameObject is then destroyed, so all of its work
 * happens once, in Start.
 */
using UnityEngine;

public class Formation : MonoBehaviour
{
    public PositionEnemy[] datas;
    [System.Serializable]
    public class PositionEnemy
    {
        public GameObject enemyPrefab;
        public GameObject spawnPointRef;
        public int enemyID;
        public int objectType;
    }

    // Use this for initialization
    void Start()
    {
        // Resetting the counter here makes IDs restart at 1 for every formation, so they are
        // unique only among objects spawned by the same formation.
        GlobalFunction.initID();
        foreach (var posEnemy in datas)
        {
            var typePrefab = posEnemy.enemyPrefab;
            var point = posEnemy.spawnPointRef;

            // 添加敌机。
            if (typePrefab)
            {
                GameObject obj = Instantiate<GameObject>(typePrefab);
                obj.transform.position = point.transform.position;

                // 确保ID唯一
                int id = GlobalFunction.getUniqueID();
                // objectType 0 sends the ID to EnemyBehaviour and 1 sends it to ToolBehaviour; any
                // other value uses up an ID but assigns none.
                if (posEnemy.objectType == 0)
                {
                    obj.transform.GetComponent<EnemyBehaviour>().setEnemyID(id);
                }
                else if(posEnemy.objectType == 1)
                {
                    obj.transform.GetComponent<ToolBehaviour>().setEnemyID(id);                    
                }
  
                // 赋予敌机ID
            }
        }
        // 销毁自己
        Object.Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
