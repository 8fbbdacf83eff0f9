/*
 * Spawns the formation prefabs in order at spawnPoint. The first appears at once and each next one
 * after spawnInterval seconds; once all are out, GameSceneController.isSpawnEnd is set on every
 * frame.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    // Drop enemy formations from top at interval
    public float spawnInterval = 1; //Drop from top interval
    public GameObject spawnPoint;
    public GameObject[] formationPrefabs;
    float timeAccumulated;
    int orderIndex;

    /// <summary>
    /// orderIndex is kept when the array is replaced, so spawning continues from the same position
    /// in the new list.
    /// </summary>
    public void SetFormationPrefabs(GameObject[] formationPrefabs){
        this.formationPrefabs = formationPrefabs;
    }

    void Start()
    {
        // Seeded from the inspector value before the level override below. Example: an inspector
        // value of 1 and level 0 give an interval of 6. The first frame spawns and leaves about 1
        // - 6 = -5, so the second formation comes about 11 seconds later and later ones every 6.
        timeAccumulated = spawnInterval;
      int p_leveIndex = GameSceneController.levelIndexSelected;//分别：0,1,2
      // Levels 3 and 4 use 10 and 11 seconds. Indices outside 0 to 4 keep the inspector value.
      if(0==p_leveIndex){/* 第一关 权谋*/
          spawnInterval = 6f;
      }
      else if(1==p_leveIndex) /* 第二关 武力 */
      {
          spawnInterval = 6f;
      }
      else if(2== p_leveIndex){ /* 第三关 政治 */
          spawnInterval = 6f;
      }
      else if(3==p_leveIndex){/* 第四关 异端 */
          spawnInterval = 10f;
      }else if(4==p_leveIndex){ /* 第五关 系统 */
          spawnInterval = 11f;
      }

    }

    // Update is called once per frame
    void Update()
    {
        if (orderIndex <= formationPrefabs.Length-1) {
            timeAccumulated += Time.deltaTime;

            // The first formation ignores the timer, but the subtraction still carries over into
            // the next wait.
            if (orderIndex == 0) {
                timeAccumulated -= spawnInterval;
                    GameObject formation = Instantiate(formationPrefabs[orderIndex]);
                    formation.transform.position = spawnPoint.transform.position;

                    orderIndex += 1;
            }else {
                if (timeAccumulated >= spawnInterval) {
                    timeAccumulated -= spawnInterval;
                    GameObject formation = Instantiate(formationPrefabs[orderIndex]);
                    formation.transform.position = spawnPoint.transform.position;

                    orderIndex += 1;
                }
            }

        } else {

            // All enemy are droped
            GameSceneController.isSpawnEnd = true;
        }
    }
}
