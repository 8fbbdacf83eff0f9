/*
 * With a network, opens the store URL for the current platform, marks the new-game alert as read
 * and calls UpdateUI. Without a network it shows noNetUI, which stays up until DismissNoNetUI
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour {
    //游戏地址
    public string IOS_URL;
    public string Android_URL;

    public GameObject noNetUI;
    public  GameObject moreGameButton;

    // Use this for initialization
    void Start () {
        UpdateUI();
    }
    public void DoPressedMore() {
        //试试访问URL。可以的话，就访问URL
        if (Application.internetReachability != NetworkReachability.NotReachable) {

            // Only iPhone and Android open a URL; on other platforms that have a network, the read
            // flag is still set.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                Application.OpenURL(IOS_URL);
            } else if (Application.platform == RuntimePlatform.Android) {
                Application.OpenURL(Android_URL);
            }
            //更新从此按下过MORE Games按钮
            PlayerData.SetNewGameAlertEverRead(true);
            //隐藏MoreGames的通知
            UpdateUI();
        } else {
            //如果无网络
            noNetUI.gameObject.SetActive(true);
        }

    }
    public void UpdateUI() { //是否显示提示的框

        //读取上次显示MoreGame的通知状态
       PlayerData.GetNewGameAlertEverRead();

    }

    public void DismissNoNetUI() {
        noNetUI.gameObject.SetActive(false);
    }


}
