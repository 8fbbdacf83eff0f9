/*
 * Runs one play session as a scene singleton. Awake builds the skill buttons. Start loads the
 * saved coin total, instantiates the selected level prefab, passes its formation prefabs to the
 * spawner and its background sprite to the scroller, sets up the weapon buttons and spawns the
 * player. Each frame, Update checks whether the level is won, refreshes the HP slider and coin
 * text, and checks for player death. Win and loss each fire once, through a 3 second Invoke.
 * Pausing works through Time.timeScale, which every path that leaves the scene sets back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSceneController : MonoBehaviour
{
    public static GameSceneController p_gameSceneInstance;
    public static int levelIndexSelected;//默认关卡是0
    public int gameCoinNum;//游戏总共刷的钱数 && 用于技能释放
    public Text coinNumText;
    public static bool isSpawnEnd;
    public static int enemyNum;//Formation-.cs && EnemyBeHaviour.cs
    public Slider playerHPSlider;
    public float playerSpeed = 1;
    GameObject thePlayer;
    public DropController dropController;
    public Animator coinAnimator;
    public EnemySpawner spawner;
    public GameObject[] levelDataList;
    public GameObject playerExplo;
    public GameObject[] playerPrefabs;

    //控制
    public GameObject[] p_weaponButtons;
    public GameObject[] p_skillPrefabs;//技能初始化
    public GameObject[] p_skillButtons;//技能初始化
    public GameObject pausePanel;
    public GameObject p_magicBallButton;
    public Button pauseButton;

    //玩法
    public Button p_liuErErButton;
    public GameObject p_liuErEr;
    public GameObject p_skillNode;

    bool excOnceGameWin;
    bool excOnceGameLose;
    public BGparallaxMove bgScroller;

    public Image p_liuErErFill;

    public AudioClip[] p_gameSceneAudios;

    /// <summary>
    /// The first instance builds the skill buttons and registers itself; any later instance
    /// destroys its own GameObject, so initGameSceneController runs once.
    /// </summary>
    void Awake()
    {
        if (p_gameSceneInstance == null)
        {
            initGameSceneController();
            p_gameSceneInstance = this;
        }
        else if (p_gameSceneInstance != this)
        {
            Destroy(gameObject);
        }
    }

    private void initGameSceneController()
    {
        //添加技能
        int initX = 0;
        // Each unlocked skill takes the next slot at x = -initX*900 - 10, so slots land at -10,
        // -910 and -1810; locked skills take no slot, and level 0 gets no skill buttons at all.
        for (int i = 0; i < 3; i++)
        {

            if (PlayerData.GetSkillUnlock(i) && GameSceneController.levelIndexSelected > 0)
            {
                // The array entry is replaced by the spawned instance, so the original prefab
                // reference is lost after Awake.
                p_skillPrefabs[i] = Instantiate<GameObject>(p_skillPrefabs[i]);
                p_skillPrefabs[i].transform.SetParent(p_skillNode.transform);
                p_skillPrefabs[i].transform.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
                p_skillPrefabs[i].transform.localPosition = new Vector3((-1) * initX * 900 - 10, 0, 0);
                p_liuErErFill = p_skillPrefabs[i].transform.Find("Fill").GetComponent<Image>();
                p_liuErErButton = p_skillPrefabs[i].transform.Find("LiuErErButton").GetComponent<Button>();
                p_liuErErButton.enabled = true;
                Button p_button = p_liuErErButton;
                Image p_fill = p_liuErErFill;
                // The p_liuErEr fields are overwritten on every loop pass. The lambda captures
                // this slot's button and fill in locals and restores them before
                // skillButtonClicked, so skillLiuErEr and the cooldown act on the slot that was
                // clicked.
                p_liuErErButton.onClick.AddListener(() => { p_liuErErButton = p_button; p_liuErErFill = p_fill; skillButtonClicked(); });
                initX++;
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        isSpawnEnd = false;
        enemyNum = 0;
        // Coins start from the saved total, and StoreData writes the running total back, so coins
        // earned are kept on win, loss, restart and quit.
        gameCoinNum = PlayerData.GetCoinNum();
        //add level
        GameObject levelPrefab = Instantiate<GameObject>(levelDataList[levelIndexSelected]);

        var levelData = levelPrefab.GetComponent<LevelData>();

        spawner.SetFormationPrefabs(levelData.formationPrefabs);//formationPrefabs
        bgScroller.SetLevelBGSprite(levelData.bgSprite);
        /// 暂停panel初始化为隐藏
        pausePanel.gameObject.SetActive(false);

        ///初始化武器选择
        p_weaponButtons[0].GetComponent<Image>().color = Color.red;
        // The fourth weapon button is shown only for level indices above 3.
        if (levelIndexSelected <= 3)
        {
            p_weaponButtons[3].SetActive(false);
        }
        else
        {
            p_weaponButtons[3].SetActive(true);
        }
        /// add 玩家
        AddPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        // A win needs the spawner to have finished and enemyNum to reach zero. The flag stops
        // GameWin from being scheduled again on every later frame. Invoke runs on scaled time, so
        // a pause delays it.
        if (isSpawnEnd && enemyNum == 0 && !excOnceGameWin)
        {
            Invoke("GameWin", 3);
            excOnceGameWin = true;
        }
        UpdateHPPercent();
        UpdateGameCoinNum();
        PlayerDeadDetect();

    }

    //检测玩家是否已经死亡并且没有执行游戏失败的动画和代码 
    public void PlayerDeadDetect()
    {
        // On death, the explosion is placed at the player's last position before the player is
        // deactivated. The flag keeps GameLose from being scheduled more than once.
        if (thePlayer.GetComponent<Character>().IsDead() && !excOnceGameLose)
        {
            Invoke("GameLose", 3);
            AddPlayerExplo();
            // The player stays referenced while inactive; UpdateHPPercent and later GetComponent
            // calls still find its components.
            thePlayer.SetActive(false);
            excOnceGameLose = true;
        }
    }


    public void AddPlayer()
    {
        // The saved index must be valid for playerPrefabs.
        int index = PlayerData.GetLastSelectedPlayerIndex();
        GameObject prefab = playerPrefabs[index];
        thePlayer = Object.Instantiate<GameObject>(prefab);
        dropController.player = thePlayer;//拾取武器很关键的一步
        dropController.playerWeaponUp = thePlayer.GetComponent<PlayerBehaviour>().weaponUpgrate;


    }

    public void AddCoinNum(int deltaNum)
    {
        gameCoinNum += deltaNum;
    }



    public void updateSkillFill()
    {
    }
    public void UpdateGameCoinNum()
    {
        coinNumText.text = gameCoinNum.ToString();
    }

    public void UpdateHPPercent()
    {
        float hpPercent = thePlayer.GetComponent<Character>().GetHpPercent();
        playerHPSlider.value = hpPercent;
    }

    // 存储数据
    private void StoreData()
    {
        PlayerData.SetCoinNum(gameCoinNum);
    }
    private void GameWin()
    {

        // SetLevelWon and StoreData run whichever scene follows. activeSelf is false once
        // PlayerDeadDetect has hidden a dead player, and in that case the win leads to
        // GameOverScene.
        PlayerData.SetLevelWon(levelIndexSelected);
        StoreData();
        if (thePlayer.activeSelf)
        {
            SceneManager.LoadScene("GameWinScene");
        }
        else
        {
            SceneManager.LoadScene("GameOverScene");
        }

    }
    private void GameLose()
    {
        StoreData();
        SceneManager.LoadScene("GameOverScene");
    }
    void AddPlayerExplo()
    {
        GameObject explo = Instantiate<GameObject>(playerExplo);
        explo.transform.position = thePlayer.transform.position;
    }

    //点击弹出唯一的暂停界面
    public void PopUpPausePanel()
    {
        // Disabling the pause button prevents a second open. A timeScale of 0 stops scaled time,
        // which freezes Invoke timers and the skill cooldown.
        pauseButton.enabled = false;
        pausePanel.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void setBloodWeaponBallAvailable()
    {
    }

    public void weaponChange(int aWeaponType)
    {
        // All four buttons are reset to white and then only the chosen one is set to red; a value
        // outside 0 to 3 leaves none of them red.
        BGM_SFXPlayer.playerInstance.PlaySound(p_gameSceneAudios[0]);
        thePlayer.GetComponent<PlayerBehaviour>().weaponChange(aWeaponType);
        p_weaponButtons[0].GetComponent<Image>().color = Color.white;
        p_weaponButtons[1].GetComponent<Image>().color = Color.white;
        p_weaponButtons[2].GetComponent<Image>().color = Color.white;
        p_weaponButtons[3].GetComponent<Image>().color = Color.white;

        switch (aWeaponType)
        {
            case 0:
                p_weaponButtons[0].GetComponent<Image>().color = Color.red;
                break;
            case 1:
                p_weaponButtons[1].GetComponent<Image>().color = Color.red;
                break;
            case 2:
                p_weaponButtons[2].GetComponent<Image>().color = Color.red;
                break;
            case 3:
                p_weaponButtons[3].GetComponent<Image>().color = Color.red;
                break;
            default:
                break;
        }
    }
    #region 玩法
    //刘二二冷却匹配逻辑
    IEnumerator liuErErCoolingBGFillAmountReduce(float aCoolTime)
    {
        // The fill goes from 1 toward 0, losing deltaTime/aCoolTime each frame; with aCoolTime 10
        // at 60 fps each frame removes about 0.00167, about 600 frames in all. The fields are
        // copied into locals so that a later click on another slot cannot redirect this cooldown.
        float fillAmount = 0;
        float currentFillAmount = 1;
        Image p_fill = p_liuErErFill;
        Button p_button = p_liuErErButton;
        while (currentFillAmount > fillAmount)
        {
            currentFillAmount -= Time.deltaTime / aCoolTime;
            p_fill.fillAmount = currentFillAmount;
            yield return 0;
        }
        // The button is re-enabled only after the fill has dropped to 0 or below.
        p_button.enabled = true;
    }

    //刘二二技能
    public void skillLiuErEr()
    {
        // The button is disabled before the cooldown starts, so it cannot be clicked again while
        // the fill runs.
        p_liuErErButton.enabled = false;
        StartCoroutine(liuErErCoolingBGFillAmountReduce(10));
        thePlayer.GetComponent<PlayerBehaviour>().skillNaHan(5);
    }

    //技能控制
    public void skillButtonClicked()
    {
        int index = 0;
        Debug.Log("刘二二技能释放：");
        if (index == 0)
        {
            // The skill costs 10 coins; with fewer coins a click only logs. Both volumes are
            // dropped to 0.1 before the skill sound plays.
            if (gameCoinNum >= 10)
            {

                gameCoinNum -= 10;
                Debug.Log("刘二二技能释放：");
                BGM_SFXPlayer.playerInstance.setBgmVolume(0.1f);
                BGM_SFXPlayer.playerInstance.setSFXVolume(0.1f);
                BGM_SFXPlayer.playerInstance.playSlillSound(p_gameSceneAudios[1]);
                skillLiuErEr();

            }
        }
    }

    public void playerBounce()
    {
        thePlayer.GetComponent<PlayerBehaviour>().playerBounce();
    }

    public void stopBgMove()
    {
        bgScroller.setBgMove(false);
    }

    public void goBgMove()
    {
        bgScroller.setBgMove(true);
    }
    #endregion

    #region pausePanel
    public void ResumeGame()
    {
        pauseButton.enabled = true;
        pausePanel.gameObject.SetActive(false);
        Time.timeScale = 1;//恢复游戏的步骤1

    }

    public void RestartGame()
    {
        // Coins are saved before the reload because Start reads the total back from PlayerData.
        StoreData();
        // Time.timeScale is static and survives scene loads, so leaving the pause panel by any
        // path must reset it to 1.
        Time.timeScale = 1;//恢复游戏的步骤2
        SceneManager.LoadScene("GameScene");
    }

    public void QuitGame()
    {
        StoreData();
        Time.timeScale = 1;//恢复游戏的步骤
        SceneManager.LoadScene("LevelScene");//处理bug,玩家死后玩家角色依然会冲向BOSS
    }
    #endregion
}
