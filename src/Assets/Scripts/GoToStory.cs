using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToStory : MonoBehaviour {
	public static void GoToPreLevelStory(int levelIndex){
		//游戏关卡记录
		GameSceneController.levelIndexSelected = levelIndex;
		//关卡对话DTXT例如Pre01
		string dtxtName = "Pre" + levelIndex.ToString ("D2");
		//问题与答案的HTXt例如QA_00
		string htxtName = "QA_00";
		Debug.Log ("选择的关卡是：" + dtxtName + "问答是："+htxtName);
		CommandSceneController.GoToCMDScene (dtxtName, htxtName);

	}
	public static void GoToAfterLevelStory(int levelIndex){
		//关卡对话DTXT例如After01
		string dtxtName = "After" + levelIndex.ToString ("D2");

		//问题与答案的HTXt例如QA_00
		string htxtName = "QA_" + levelIndex.ToString("D2");

        Debug.Log ("filename:" + dtxtName);

		CommandSceneController.GoToCMDScene (dtxtName, htxtName);
	}
}
