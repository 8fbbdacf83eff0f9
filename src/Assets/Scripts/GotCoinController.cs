/*
 * Hides the reward panel at Start and shows it when GotInterstitialReward is called. Pressing OK
 * adds interstitialRewardNum (100) to the saved coin total, shows the new total, hides the panel
 * and plays the cash sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GotCoinController : MonoBehaviour {
	public GameObject gotPanel;
	public GameObject coinText;
	public Text titleText;
	// Use this for initialization
	void Start () {
		gotPanel.gameObject.SetActive (false);
	}
	 
	// Update is called once per frame
	void Update () {
		
	}

	public void GotInterstitialReward(){		
		gotPanel.gameObject.SetActive (true);
	}

		public void TouchOKButton(){
		int oldCoinNum = PlayerData.GetCoinNum ();
		// Every press adds the reward again; the only thing that limits it is the panel being
		// hidden.
		PlayerData.SetCoinNum (GlobalData.interstitialRewardNum+oldCoinNum);
		coinText.GetComponent<Text> ().text = PlayerData.GetCoinNum ().ToString();
		gotPanel.gameObject.SetActive (false);
        BGM_SFX_Controller.GetInstance().PlayCashSound();
	}


}
