/*
 * Two button handlers on the game-over screen, each loading a scene by name: Replay loads
 * CharacterSelectScene and Menu loads LevelScene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameOverSceneController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void Replay()
    {

        SceneManager.LoadScene("CharacterSelectScene");
    }

    public void Menu()
    {
        SceneManager.LoadScene("LevelScene");
    }
}
