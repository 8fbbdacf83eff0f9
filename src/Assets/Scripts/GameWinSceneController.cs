using UnityEngine;
using UnityEngine.SceneManagement;

public class GameWinSceneController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Relies on the static level index still holding the level just won.
    /// </summary>
    public void WinContinue()
    {
        GoToStory.GoToAfterLevelStory (GameSceneController.levelIndexSelected);
    }
}
