/*
 * Stores the BGM, SFX and dialogue-sound switches in PlayerData, mirrors them in static fields and
 * shows on/off icons. On the first run, Start stores all three as on, starts the BGM and clears
 * the first-game flag, then reads the values back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameSetting : MonoBehaviour
{
	public static bool isBGMOnVar;
    public static bool isSFXOnVar;
    public static bool isDialogueSoundOnVar;

	public Image musicImage;
	public Image soundImage;

	public Sprite musicOnTex;
	public Sprite musicOffTex;

	public Sprite soundOnTex;
	public Sprite soundOffTex;

    // Use this for initialization
    void Start()
    {
        //就是第一次玩这游戏
        if (PlayerData.GetIsFirstGame())
        {
            //设置
            PlayerData.SetBGMOn(true);
            PlayerData.SetSFXOn(true);
            PlayerData.setDialogueSound(true);
            //播放BGM
            BGM_SFX_Controller.GetInstance().playBGM();
            //保存一下参数
            PlayerData.SetIsFirstGame();
        }

        isBGMOnVar = IsBMGOn();
        isSFXOnVar = IsSFXOn();
        isDialogueSoundOnVar = isDialogueSoundOn();

        setBGMButtonSprite();
        setSFXButtonSprite(); 
    }

	public static bool IsBMGOn()
	{
		return PlayerData.GetBGMOn();
	}

	public static bool IsSFXOn()
    {
        return PlayerData.GetSFXOn();
    }

    public static bool isDialogueSoundOn() {

        return PlayerData.getDialogueSoundOn();

    }

    

	/// <summary>
	/// SetBGM and SetSFX update both PlayerData and the static mirror; SetDialogueSound writes only
	/// PlayerData.
	/// </summary>
	public void SetBGM(bool enable)
	{
		PlayerData.SetBGMOn(enable);
		isBGMOnVar = enable;

	}

    public void SetSFX(bool enable)
    {
        PlayerData.SetSFXOn(enable);
        isSFXOnVar = enable;
    }

    public void SetDialogueSound(bool enable)
    {
        PlayerData.setDialogueSound(enable);
    }


    public void setBGMButtonSprite() {
        bool enable = IsBMGOn();
        Sprite currentSprite = enable ? musicOnTex : musicOffTex;

        musicImage.sprite = currentSprite;
    }


	public void setSFXButtonSprite() { 
		bool enable = IsSFXOn();
        Sprite currentSprite = enable ? soundOnTex : soundOffTex;

        soundImage.sprite = currentSprite;
	}

	#region UI Control
	public void BGMButtonPressed()
	{
		// The old value decides whether the BGM stops or plays. The stored flag is then inverted,
		// and the icon chosen from the old value shows the new state.
		bool enabled = IsBMGOn();
		if (enabled)
		{
			//声音关
			BGM_SFX_Controller.GetInstance().stopBGM();
		}
		else
            {
			//声音打开
			BGM_SFX_Controller.GetInstance().playBGM();
		}
		SetBGM(!enabled);
		//图标更换
		Sprite currentSprite = enabled ? musicOffTex : musicOnTex;
        musicImage.sprite = currentSprite;
	}

    public void dialagueSoundButtonPressed() { 

    }


	/// <summary>
	/// Toggling SFX only flips the stored flag and the icon; no playback call is made here.
	/// </summary>
	public void SFXButtonPressed()
	{
            bool enabled = IsSFXOn();
            SetSFX(!enabled);
            //图标更换
            Sprite currentSprite = enabled ? soundOffTex : soundOnTex;
            soundImage.sprite = currentSprite;
	}
	#endregion
}
