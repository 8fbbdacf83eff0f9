/*
 * Drives the character select screen. Start reloads unlock flags and coins from PlayerData,
 * restores the last selected index and calls UpdateUI, which redraws every button, the avatar
 * text, the price and the go button from that state. Clicking a character button only changes
 * selectedIndex and redraws. Buying, unlocking and skill toggles write to PlayerData first and
 * then redraw, so the local fields act as a cache of PlayerData. Buttons 1 to 3 also toggle skills
 * 0 to 2, and Go saves the selection before handing over to the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterSelectSceneController : MonoBehaviour
{
    /// <summary>
    /// Cached unlock flags, indexed like buttons. UpdateUnlockData fills slots 0 to 2, and slot 0
    /// is always true.
    /// </summary>
    private bool[] unlockStatus = new bool[4];

    public GameObject[] buttons;
    public GameObject[] p_skillButtons;
    public GameObject[] p_weaponButtons;
    public Sprite[] avatarSprites;
    public Sprite[] tableSprites;
    public Text[] p_avatarContent;
    /// <summary>
    /// Coin price per character, indexed by selectedIndex, so it needs an entry for every index the
    /// buttons can select.
    /// </summary>
    public int[] unlockPrices;
    public int[] p_unlockSkills;
    public Image avatarImage;
    public Text p_avatarText;
    public Image tableImage;
    public Button UnlockThisButton;
    public Button UnlockAllButton;
    public Button restoreButton;
    public Button goButton;
    public Text priceText;
    public Text coinNumText;
    public GameObject alertPanel;
    /// <summary>
    /// Shared index into buttons, avatarSprites, tableSprites, unlockPrices and unlockStatus.
    /// </summary>
    private  int selectedIndex;
    private int coinNum;

    void Awake()
    {
        initCharacterSelectSceneController();
    }
    // 这个函数在游戏开始时被一次性调用
    void initCharacterSelectSceneController ()
    {
    }
    void Start()
    {
        alertPanel.gameObject.SetActive(false);

        // Must run before UpdateUI reads unlockStatus and coinNum.
        UpdateUnlockData();
        selectedIndex = PlayerData.GetLastSelectedPlayerIndex();

        Debug.Log("当前关卡：" + selectedIndex);
        // When the saved selection is index 1, its skill toggle is reset to the unselected look
        // and skill 0 is cleared in PlayerData before the first redraw.
        if (1 == selectedIndex) /* 刘二二 */
        {
            buttons[1].transform.Find("SelectButton").Find("SelectButtonBG").gameObject.SetActive(false);
            buttons[1].transform.Find("SelectButton").Find("SelectButtonText").GetComponent<Text>().text = "选择";
            PlayerData.SetSkillLocked((1-1));
        }
        UpdateUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToShopScene()
    {
        SceneManager.LoadScene("StoreScene");
    }

    private void UpdateCoinNumText()
    {
        coinNumText.text = coinNum.ToString();
    }

    private void UpdateUnlockData()
    {
        // Index 0 is forced unlocked whatever PlayerData holds, so even TestButtonClearState
        // leaves it playable.
        unlockStatus[0] = true;
        unlockStatus[1] = PlayerData.GetPlayerUnlock(1);
        unlockStatus[2] = PlayerData.GetPlayerUnlock(2);
        coinNum = PlayerData.GetCoinNum();
        Debug.Log(coinNum);
    }

    // Check to see if all the characters are unlocked
    private bool AreAllUnlocked()
    {
        // Starts true and can only turn false, so any single locked slot makes the result false.
        bool flag = true;

        foreach (bool each in unlockStatus)
        {
            if (!each)
            {
                flag = false;
            }
        }

        return flag;
    }

    // When user want to unlock all characters
    public void UnlockAllCars()
    {
        // Writes both unlocks and the paid flag before UpdateUnlockData reloads them, so the
        // redraw sees the new state.
        PlayerData.SetPlayerUnlock(1);
        PlayerData.SetPlayerUnlock(2);
        PlayerData.SetEverPaidMoney();
        UpdateUnlockData();
        UpdateUI();
        BGM_SFX_Controller.GetInstance().PlayCheerSound();

    }

    // When the player click unlock button
    public void BuyCar()
    {
        // Example: with coinNum 500 and a price of 300, the purchase goes through and 200 is
        // saved. With coinNum 200, only the alert panel opens and nothing is written.
        int price = unlockPrices[selectedIndex];

        if (coinNum >= price)
        {
            coinNum -= price;
            // The reduced balance is saved before the unlock flag is set.
            PlayerData.SetCoinNum(coinNum);
            PlayerData.SetPlayerUnlock(selectedIndex);

            // Reuses the click handler to redraw with the same index, which now shows the go
            // button instead of the price.
            ButtonClicked(selectedIndex);
            BGM_SFX_Controller.GetInstance().PlayCheerSound();

        }
        else
        {
            PopUpAlert();
        }
    }

    // The following three functions are for the alert panel
    public void PopUpAlert()
    {
        alertPanel.gameObject.SetActive(true);
    }

    public void DismissAlert()
    {
        alertPanel.gameObject.SetActive(false);
    }

    public void ButtonClicked(int index)
    {
        Debug.Log("ButtonClicked"+ index);
        selectedIndex = index;
        UpdateUI();
        avatarImage.sprite = null;
    }
    /// <summary>
    /// Toggles the skill tied to a character button. Button aRoleIndex maps to skill aRoleIndex -
    /// 1, so button 2 toggles skill 1.
    /// </summary>
    public void rolesSelectedButtonClicked(int aRoleIndex)
    {
        BGM_SFX_Controller.GetInstance().PlayCashSound();

        int p_skillIndex = aRoleIndex - 1;

        // The skill-unlock flag in PlayerData serves as the on/off state. If it is on, it is
        // turned off and the button gets the select label with a fully transparent background.
        // Otherwise it is turned on and the button gets the cancel label with the background at
        // alpha 160.
        if (PlayerData.GetSkillUnlock(p_skillIndex))//选择当前技能
        {
            buttons[aRoleIndex].transform.Find("SelectButton").Find("SelectButtonBG").gameObject.SetActive(false);
            buttons[aRoleIndex].transform.Find("SelectButton").Find("SelectButtonText").GetComponent<Text>().text = "选择";
            buttons[aRoleIndex].transform.Find("BG").GetComponent<Image>().color = new Color(160/255f,230/255f,10/255f,0/255f);
            PlayerData.SetSkillLocked(p_skillIndex);
        }
        else
        {
            buttons[aRoleIndex].transform.Find("SelectButton").Find("SelectButtonBG").gameObject.SetActive(true);
            buttons[aRoleIndex].transform.Find("SelectButton").Find("SelectButtonText").GetComponent<Text>().text = "取消";
            buttons[aRoleIndex].transform.Find("BG").GetComponent<Image>().color = new Color(160/255f,230/255f,10/255f,160/255f);
            PlayerData.SetSkillUnlock(p_skillIndex);
        }
        
    }
    // Go to the game scene
    public void Go()
    {
        // Saved before the scene change so Start restores this choice next time.
        PlayerData.SetLastSelectedPlayerIndex(selectedIndex);
        LoadingSceneController.Forward(LoadingForward.SelectToGame);
    }

    public void Back()
    {
        SceneManager.LoadScene("LevelScene");
    }

    // Update the unlock buttons
    private void UpdateUI()
    {
        // Shows the in-memory coinNum. UpdateUnlockData then reloads coinNum from PlayerData for
        // later use.
        UpdateCoinNumText();
        UpdateUnlockData();
        // Every button needs children named Animator and BG. The selected one is scaled to 1.1 in
        // x and y with z kept, and all others are reset to scale one.
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = buttons[i];
            Animator animator = button.transform.Find("Animator").GetComponent<Animator>();
            Image bgImage = button.transform.Find("BG").GetComponent<Image>();

            if (selectedIndex == i)
            {
                Vector3 p_oldScale = button.transform.localScale;
                button.transform.localScale = new Vector3(1.1f, 1.1f, p_oldScale.z);
                animator.SetBool("Selected", true);
            }
            else
            {
                button.transform.localScale = Vector3.one;
                animator.SetBool("Selected", false);
            }
        }
        // Buttons 1 to 3 mirror skills 0 to 2, so buttons must hold at least four entries. An
        // unlocked skill shows the cancel label and tinted background, a locked one the select
        // label and transparent background.
        for (int i = 0; i < 3; i++)
        {
            int p_buttonIndex = i+1;
            if (PlayerData.GetSkillUnlock(i))
            {
                buttons[p_buttonIndex].transform.Find("SelectButton").Find("SelectButtonBG").gameObject.SetActive(true);
                buttons[p_buttonIndex].transform.Find("SelectButton").Find("SelectButtonText").GetComponent<Text>().text = "取消";
                buttons[p_buttonIndex].transform.Find("BG").GetComponent<Image>().color = new Color(160/255f,230/255f,10/255f,160/255f);
            }
            else
            {
            buttons[p_buttonIndex].transform.Find("SelectButton").Find("SelectButtonBG").gameObject.SetActive(false);
            buttons[p_buttonIndex].transform.Find("SelectButton").Find("SelectButtonText").GetComponent<Text>().text = "选择";
            buttons[p_buttonIndex].transform.Find("BG").GetComponent<Image>().color = new Color(160/255f,230/255f,10/255f,0/255f);
            }
        }//for

        Sprite avatarSprite = avatarSprites[selectedIndex];
        Sprite tableSprite = tableSprites[selectedIndex];
        int price = unlockPrices[selectedIndex];
        bool isUnlocked = unlockStatus[selectedIndex];
        Debug.Log("英雄选择为："+selectedIndex);
        // Indices 0 to 4 each set a summary text. Any other index leaves the previous text in
        // place.
        if (0 == selectedIndex) {
            /// 展示八八的技能概要：
            p_avatarText.text = "角色：朱八八\n解锁武器：石头、拳头、弓箭、加血球。";
        }else if (1 == selectedIndex) {
            /// 展示刘二二的技能概要：
            p_avatarText.text = "角色：刘二二\n技能：呐喊\n效果：5秒内使八八攻击力翻倍，攻速翻倍。\n冷却时间：10秒\n消耗能量：10";
        }else if (2 == selectedIndex) {
            /// 赵老二的技能概要：
            p_avatarText.text = "紧张开发中......";
        }else if (3 == selectedIndex) {
            p_avatarText.text = "紧张开发中......";
        }else if (4 == selectedIndex) {
            p_avatarText.text = "紧张开发中，敬请期待......";
        }

        avatarImage.sprite = null;
        tableImage.sprite = tableSprite;
        priceText.text = price.ToString();
        // The price shows only for a locked character and the go button only for an unlocked one,
        // so exactly one of them is visible.
        priceText.gameObject.SetActive(!isUnlocked);
        // These three buttons are hidden on every redraw, whatever the unlock state.
        UnlockThisButton.gameObject.SetActive(false);
        goButton.gameObject.SetActive(isUnlocked);

        bool flag = AreAllUnlocked();

        UnlockAllButton.gameObject.SetActive(false);

        restoreButton.gameObject.SetActive(false);
    }//UpdateUI

    // Test button
    public void TestButtonClearState()
    {
        // Clears the saved unlocks for indices 0 to 2, but UpdateUnlockData still treats index 0
        // as unlocked.
        PlayerData.SetPlayerLocked(0);
        PlayerData.SetPlayerLocked(1);
        PlayerData.SetPlayerLocked(2);

        UpdateUnlockData();
        UpdateUI();
    }

    // Test button
    public void TestButtonAdd1000()
    {
        // Adds 1000 coins, saves the new total and redraws so the coin text updates.
        coinNum += 1000;
        PlayerData.SetCoinNum(coinNum);
        UpdateUI();
    }

    // Test button
    public void TestButtonUnlockAll()
    {
        UnlockAllCars();
        UpdateUI();
    }
}//eof
