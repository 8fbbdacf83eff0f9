/*
 * Per-level data on a level prefab, read in GameSceneController.Start: the background sprite and
 * the formation prefabs.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
    public Sprite bgSprite;
    public GameObject[] formationPrefabs;

}
