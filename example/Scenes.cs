// The example's scenes: for each scene name the scripts load, the objects whose fields the scripts use,
// with their inspector values, and each button wired to the public method that the scripts offer for it.
// This is the part of Unity's scene files; no game logic lives here.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name the scripts load to a builder that creates that scene's objects.
    /// Calling Register again overwrites the same entries.
    /// </summary>
    public static void Register()
    {
        EngineLoop.scenes["StartScene"] = StartScene;
        EngineLoop.scenes["LevelScene"] = LevelScene;
        EngineLoop.scenes["ScriptScene"] = ScriptScene;
        EngineLoop.scenes["CharacterSelectScene"] = CharacterSelectScene;
        // The loading scene is a single object holding LoadingSceneController and a Text with the
        // loading message.
        EngineLoop.scenes["LoadingScene"] = () => Add<LoadingSceneController>(Go("LoadingSceneController")).gameObject.AddComponent<Text>().text = "加载中……";
        EngineLoop.scenes["StoreScene"] = StoreScene;
        EngineLoop.scenes["GameScene"] = GameScene;
        EngineLoop.scenes["GameWinScene"] = () =>
        {
            var win = Add<GameWinSceneController>(Go("GameWinSceneController"));
            Label("Title", win.gameObject, "胜利！");
            Btn("ContinueButton", win.gameObject, win.WinContinue, "继续");
        };
        EngineLoop.scenes["GameOverScene"] = () =>
        {
            var over = Add<GameOverSceneController>(Go("GameOverSceneController"));
            Label("Title", over.gameObject, "失败了……");
            Btn("ReplayButton", over.gameObject, over.Replay, "再来一次");
            Btn("MenuButton", over.gameObject, over.Menu, "返回地图");
        };
    }

    // helpers: a scene's objects
    static GameObject Go(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        return go;
    }
    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
    /// <summary>
    /// Every label is a new child object with its own Text; the text defaults to empty.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(Go(name, parent));
        label.text = text;
        return label;
    }
    /// <summary>
    /// A null sprite name gives a null sprite, because Sprite returns null without loading
    /// anything.
    /// </summary>
    static Image Img(string name, GameObject parent, string sprite = null)
    {
        Image image = Add<Image>(Go(name, parent));
        image.sprite = Sprite(sprite);
        return image;
    }
    /// <summary>
    /// A button is an Image object with a Button on the same object. The optional label becomes a
    /// child named Text, which StartScene later looks up by that name. A null onClick adds no
    /// listener.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick, string label = null, string sprite = null)
    {
        Button button = Add<Button>(Img(name, parent, sprite).gameObject);
        if (onClick != null) button.onClick.AddListener(onClick);
        if (label != null) Label("Text", button.gameObject, label);
        return button;
    }
    /// <summary>
    /// Loads sprites from Resources/Image and clips from Resources/Sound by bare name.
    /// Resources.Load returns null for a missing asset instead of throwing.
    /// </summary>
    static Sprite Sprite(string name) => name == null ? null : Resources.Load<Sprite>("Image/" + name);
    static AudioClip Sound(string name) => Resources.Load<AudioClip>("Sound/" + name);
    /// <summary>
    /// Adds count AudioSources to one object. The sound players take the first source as music and
    /// the second as effects, so they need count to be at least 2.
    /// </summary>
    static AudioSource[] Sources(GameObject go, int count) => Enumerable.Range(0, count).Select(i => Add<AudioSource>(go)).ToArray();

    static void StartScene()
    {
        Add<LocalizationManager>(Go("LocalizationManager"));
        // Each StartScene build makes a new BGM_SFX_Controller. Its Awake keeps only the first one
        // and destroys any later copy.
        var music = Go("BGM_SFX_Controller");
        Sources(music, 2);
        var bgm = Add<BGM_SFX_Controller>(music);
        bgm.bgmClip = Sound("bgm_menu");
        bgm.cheerClip = Sound("cheer");
        bgm.cashClip = Sound("cash");
        Add<LaunchCounter>(Go("LaunchCounter"));

        var canvas = Go("Canvas");
        Add<LocalizedText>(Label("Title", canvas).gameObject).key = "title";
        Add<LocalizedImage>(Img("TitleImage", canvas).gameObject).imageKey = "title_image";
        Add<CoinNumTextBehaviour>(canvas).cointNumText = Label("CoinNum", canvas);
        var setting = Add<GameSetting>(canvas);
        // The music and sound buttons' own Image components go to GameSetting, along with the on
        // and off sprites assigned below.
        setting.musicImage = Btn("MusicButton", canvas, setting.BGMButtonPressed).GetComponent<Image>();
        setting.soundImage = Btn("SoundButton", canvas, setting.SFXButtonPressed).GetComponent<Image>();
        setting.musicOnTex = Sprite("music_on");
        setting.musicOffTex = Sprite("music_off");
        setting.soundOnTex = Sprite("sound_on");
        setting.soundOffTex = Sprite("sound_off");
        var more = Add<MoreGames>(canvas);
        more.moreGameButton = Btn("MoreGamesButton", canvas, more.DoPressedMore, "更多游戏").gameObject;
        more.noNetUI = Go("NoNetPanel", canvas);
        Label("Notice", more.noNetUI, "没有网络，请稍后再试。");
        Btn("DismissButton", more.noNetUI, more.DismissNoNetUI, "知道了");
        more.noNetUI.SetActive(false);
        // The empty label still creates the Text child. The next line finds that child by the name
        // Btn gives it and attaches the localized key to it.
        var start = Btn("StartButton", canvas, LoadingSceneController.StoryToLevelSelect, "");
        Add<LocalizedText>(start.transform.Find("Text").gameObject).key = "start";
    }

    static void LevelScene()
    {
        var level = Add<LevelSceneController>(Go("LevelSceneController"));
        var canvas = Go("Canvas");
        level.p_map = Img("Map", canvas).gameObject;
        // Two level buttons. Button i calls PlayLevel(i) and sits at (-200 + 250i, -300 + 200i),
        // so Level1 is at (-200, -300) and Level2 at (50, -100).
        level.levelButtons = Enumerable.Range(0, 2).Select(i =>
        {
            Button button = Btn("Level" + (i + 1), level.p_map, () => level.PlayLevel(i), "第" + (i + 1) + "关");
            button.transform.localPosition = new Vector3(-200 + 250 * i, -300 + 200 * i, 0);
            return button;
        }).ToArray();
        level.pointerObj = Img("Pointer", level.p_map).gameObject;
        level.redButtonNormalSprite = Sprite("red_button");
        level.redButtonPressedSprite = Sprite("red_button_pressed");
        Btn("TestAfter1", canvas, () => level.TestPlayAfterLevel(0), "测试：第1关之后");
        Btn("TestAfter2", canvas, () => level.TestPlayAfterLevel(1), "测试：第2关之后");
        Btn("CenterButton", canvas, level.centerButtonClicked, "回到中心");
        Btn("BackButton", canvas, level.BackToStart, "返回");
    }

    static void ScriptScene()
    {
        Add<CommandIniter>(Go("CommandIniter")).commandFileNames = new[]
        {
            "Pre00", "Pre00_A", "Pre00_B", "Pre00_C", "PreEnd", "After00", "QA_00", "Pre01", "After01", "QA_01"
        };
        var canvas = Go("Canvas");
        var story = Go("CommandSceneController");
        Sources(story, 2);
        var cmd = Add<CommandSceneController>(story);
        cmd.touchSound = Sound("touch");
        cmd.bgImage = Img("BG", canvas);
        cmd.mainTouchButton = Btn("TouchButton", canvas, cmd.ButtonTouched).gameObject;
        cmd.dialogPanel = Go("DialogPanel", canvas);
        var dialog = cmd.dialogController = Add<DialogPanelController>(cmd.dialogPanel);
        dialog.dialogText = Label("DialogText", cmd.dialogPanel);
        // Three option buttons. Button i calls OptionPressed(i) with an index from 0 to 2; its
        // empty label still creates a Text child.
        cmd.optionButtons = Enumerable.Range(0, 3).Select(i => Btn("Option" + (i + 1), canvas, () => cmd.OptionPressed(i), "").gameObject).ToArray();
        cmd.p_soundButton = Btn("DialogueSoundButton", canvas, cmd.dialogueSoundPressed).gameObject;
        cmd.dialogueSoundOnTex = Sprite("dialogue_sound_on");
        cmd.dialogueSoundOffTex = Sprite("dialogue_sound_off");
        Btn("SkipButton", canvas, cmd.skipDialog, "跳过");
        Btn("QuizButton", canvas, cmd.showQAPanel, "答题");

        dialog.qaPanel = Go("QAPanel", canvas);
        dialog.questionText = Label("Question", dialog.qaPanel);
        // One answer button per letter, A to D in that order, each passing its letter as a string
        // to selectAnswer. DialogPanelController maps letters back to buttons with "ABCD".IndexOf,
        // so this order must match.
        dialog.answerButtons = "ABCD".Select(c => Btn("Answer" + c, dialog.qaPanel, () => cmd.selectAnswer(c.ToString()), "")).ToArray();
        dialog.answerContinueButton = Btn("ContinueButton", dialog.qaPanel, cmd.answerButtonClicked, "继续").gameObject;
        // The question panel starts hidden until showQAPanelWithQuestion turns it on.
        dialog.qaPanel.SetActive(false);

        var ad = Add<UnityAdsButton>(Go("UnityAds"));
        // A finished ad triggers the same skipDialog as the skip button.
        ad.onAdFinished.AddListener(cmd.skipDialog);
        cmd.p_unityAD = ad.gameObject;
    }

    static void CharacterSelectScene()
    {
        var select = Add<CharacterSelectSceneController>(Go("CharacterSelectSceneController"));
        var canvas = Go("Canvas");
        string[] names = { "朱八八", "刘二二", "赵老二", "？？？" };
        // Four character cards. Card 0 gets no select button, and every other card gets one that
        // calls rolesSelectedButtonClicked(i). PlayerData also treats index 0 as always unlocked,
        // and its price below is 0.
        select.buttons = Enumerable.Range(0, 4).Select(i =>
        {
            var card = Btn("Char" + i, canvas, () => select.ButtonClicked(i), names[i]).gameObject;
            Add<Animator>(Go("Animator", card));
            Img("BG", card);
            if (i > 0)
            {
                var choose = Btn("SelectButton", card, () => select.rolesSelectedButtonClicked(i)).gameObject;
                Img("SelectButtonBG", choose);
                Label("SelectButtonText", choose);
            }
            return card;
        }).ToArray();
        // The same four sprites serve as both avatars and table images in card order; unlockPrices
        // follows that same order.
        string[] cards = { "card_baba", "card_liuerer", "card_zhaolaoer", "card_locked" };
        select.avatarSprites = cards.Select(Sprite).ToArray();
        select.tableSprites = cards.Select(Sprite).ToArray();
        select.unlockPrices = new[] { 0, 100, 200, 300 };
        select.avatarImage = Img("Avatar", canvas);
        select.p_avatarText = Label("AvatarText", canvas);
        select.tableImage = Img("Table", canvas);
        select.coinNumText = Label("CoinNum", canvas);
        select.priceText = Label("Price", canvas);
        // Tapping the price text calls BuyCar too, just as the unlock button does.
        Add<Button>(select.priceText.gameObject).onClick.AddListener(select.BuyCar);
        select.UnlockThisButton = Btn("UnlockButton", canvas, select.BuyCar, "解锁");
        select.UnlockAllButton = Btn("UnlockAllButton", canvas, select.UnlockAllCars, "全部解锁");
        select.restoreButton = Btn("RestoreButton", canvas, null, "恢复购买");
        select.goButton = Btn("GoButton", canvas, select.Go, "出发");
        select.alertPanel = Go("AlertPanel", canvas);
        Label("Notice", select.alertPanel, "金币不够了！");
        Btn("DismissButton", select.alertPanel, select.DismissAlert, "知道了");
        Btn("BackButton", canvas, select.Back, "返回");
        Btn("ShopButton", canvas, select.GoToShopScene, "商店");
        Btn("TestClear", canvas, select.TestButtonClearState, "测试：清除");
        Btn("TestAdd1000", canvas, select.TestButtonAdd1000, "测试：+1000");
        Btn("TestUnlockAll", canvas, select.TestButtonUnlockAll, "测试：全部解锁");
    }

    static void StoreScene()
    {
        var canvas = Go("Canvas");
        var coins = Add<CoinNumTextBehaviour>(canvas);
        coins.cointNumText = Label("CoinNum", canvas);
        var got = Add<GotCoinController>(Go("GotCoinController"));
        got.coinText = coins.cointNumText.gameObject;
        got.gotPanel = Go("RewardPanel", canvas);
        got.titleText = Label("Title", got.gotPanel, "看完广告，获得 100 金币！");
        Btn("OKButton", got.gotPanel, got.TouchOKButton, "好的");
        // Btn gets no listener here. ShowAd is added once the UnityAdsButton exists on the same
        // object, and a finished ad then calls GotInterstitialReward.
        Button adButton = Btn("AdButton", canvas, null, "看广告领金币");
        var ad = Add<UnityAdsButton>(adButton.gameObject);
        adButton.onClick.AddListener(ad.ShowAd);
        ad.onAdFinished.AddListener(got.GotInterstitialReward);
        Btn("BackButton", canvas, LoadingSceneController.StoryToCharSelect, "返回");
    }
}
