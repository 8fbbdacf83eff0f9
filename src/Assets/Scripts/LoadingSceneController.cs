/*
 * Routes scene changes through an intermediate "LoadingScene". A caller passes the destination to
 * Forward, which stores it in a static field and loads the loading scene. When this controller
 * starts in that scene, it reads the field and begins loading the real destination asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public enum LoadingForward {
    StoryToLevelSelect = 0,
    StoryToCharSelect,
    SelectToGame
};

public class LoadingSceneController : MonoBehaviour {

    /// <summary>
    /// Static so the value survives the scene change. If Forward was never called, it holds the
    /// default 0, which is StoryToLevelSelect.
    /// </summary>
    static private LoadingForward forward;

    // Use this for initialization
    void Start () {
        // Start runs once the loading scene is active, so the stored destination is already set.
        GoToScene();
    }
	
	// Update is called once per frame
	void Update () {

	}

    static public void Forward(LoadingForward fwd)
    {
        forward = fwd;
        // The destination must be stored before this load, because GoToScene reads it when the new
        // scene starts.
        SceneManager.LoadScene("LoadingScene");
    }

    static private void GoToScene()
    {
        switch (forward) {
            case LoadingForward.StoryToLevelSelect:
                StoryToLevelSelect();
                break;

            case LoadingForward.StoryToCharSelect:
                StoryToCharSelect();
                break;

            case LoadingForward.SelectToGame:
                SelectToGame();
                break;

            // Any other value leaves the loading scene showing, with nothing further loaded.
            default:
                break;
        }
    }

    static public void StoryToLevelSelect()
    {
        SceneManager.LoadSceneAsync("LevelScene");
    }

    static public void StoryToCharSelect()
    {
        SceneManager.LoadSceneAsync("CharacterSelectScene");
    }
    static public void SelectToGame()
    {
        SceneManager.LoadSceneAsync("GameScene");
    }
}
