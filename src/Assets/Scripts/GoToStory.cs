/*
 * Builds story file names from a level index and opens the command scene. Before a level it uses
 * "Pre" plus a two-digit number with a fixed QA_00; after a level it uses "After" and "QA_" with
 * the number. Level 3 gives Pre03/QA_00 and After03/QA_03.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToStory : MonoBehaviour {
	public static void GoToPreLevelStory(int levelIndex){
		//游戏关卡记录
		GameSceneController.levelIndexSelected = levelIndex;
		//关卡对话的XML例如Pre01
		string cmdFileName = "Pre" + levelIndex.ToString ("D2");
		//问题与答案的XML例如QA_00
		string qaFileName = "QA_00";
		Debug.Log ("选择的关卡是：" + cmdFileName + "问答是："+qaFileName);
		CommandSceneController.GoToCMDScene (cmdFileName, qaFileName);

	}
	public static void GoToAfterLevelStory(int levelIndex){
		//关卡对话的XML例如After01
		string cmdFileName = "After" + levelIndex.ToString ("D2");

		//问题与答案的XML例如QA_00
		string qaFileName = "QA_" + levelIndex.ToString("D2");

        Debug.Log ("filename:" + cmdFileName);

		CommandSceneController.GoToCMDScene (cmdFileName, qaFileName);
	}
}
