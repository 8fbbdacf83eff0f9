using UnityEngine;
using UnityEngine.UI;

public class LaunchCounter : MonoBehaviour {

	/// <summary>
	/// Static, so the count rises once per app run even when this scene loads again.
	/// </summary>
	static bool isStarted = false;


	// Use this for initialization
	void Start () {
		if (!isStarted) {
			LaunchTimeIncrease ();
			isStarted = true;
		}
	}

	//记录启动时间
	void LaunchTimeIncrease(){		

		int launchTime = PlayerData.GetGameLaunchedTimes();
		launchTime++;
        Debug.Log("GameLaunchedTime:" + launchTime);

        PlayerData.SetGameLaunchedTimes(launchTime);
	}


	// Update is called once per frame
	void Update () {
		
	}
}
