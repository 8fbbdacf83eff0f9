// Tests of the menus, the story and the store, played through the example's scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
    static bool Playing() => BGM_SFX_Controller.GetInstance().GetComponents<AudioSource>()[0].isPlaying;

    [Fact]
    public void StartSceneShowsTitleCoinsAndSwitchesSoundThatOutlastsARestart()
    {
        Play.Start();
        Assert.Equal("朱八八传", Play.Text("Title"));
        Assert.Equal("title_cn", Play.Sprite("TitleImage"));
        Assert.Equal("开始游戏", Play.Text("StartButton/Text"));
        // A fresh start counts one launch, shows 0 coins and has music and sound on with music
        // playing.
        Assert.Equal(1, PlayerData.GetGameLaunchedTimes());
        Assert.Equal("0", Play.Text("CoinNum"));
        Assert.Equal(("music_on", "sound_on"), (Play.Sprite("MusicButton"), Play.Sprite("SoundButton")));
        Assert.True(Playing());

        Play.Click("MusicButton");
        Play.Click("SoundButton");
        Assert.Equal(("music_off", "sound_off"), (Play.Sprite("MusicButton"), Play.Sprite("SoundButton")));
        Assert.False(Playing());
        Play.Click("MoreGamesButton");
        Assert.Equal("没有网络，请稍后再试。", Play.Text("NoNetPanel/Notice"));
        Play.Click("DismissButton");
        Assert.False(Play.Shown("NoNetPanel"));
        Play.Click("StartButton");
        Assert.Equal("LevelScene", Play.Scene);
        Play.Click("BackButton");
        Assert.Equal("StartScene", Play.Scene);
        // Returning to StartScene from the level map must not count another launch. Only the
        // restart below raises the count to 2.
        Assert.Equal(1, PlayerData.GetGameLaunchedTimes());

        PlayerData.SetCoinNum(30);
        Play.Start(keepPrefs: true);
        Assert.Equal(2, PlayerData.GetGameLaunchedTimes());
        Assert.Equal("30", Play.Text("CoinNum"));
        // Coins and both sound switches must come back from the kept prefs after the restart.
        Assert.Equal(("music_off", "sound_off"), (Play.Sprite("MusicButton"), Play.Sprite("SoundButton")));
        Assert.False(Playing());
        Play.Click("MusicButton");
        Assert.True(Playing());
        Play.NoErrors();
    }

    [Fact]
    public void LevelMapShowsWonAndNextLevelsDragsWithinLimitsAndOpensTheStories()
    {
        Play.Start();
        PlayerData.SetLevelWon(0);
        Play.Click("StartButton");
        Assert.Equal(Color.white, Play.Color("Level1"));
        // Once level 0 is won, Level1 is white, and Level2 is red with the red button sprite and
        // has the pointer on it.
        Assert.Equal((Color.red, "red_button"), (Play.Color("Level2"), Play.Sprite("Level2")));
        Assert.Equal(Play.Find("Level2").transform.position, Play.Find("Pointer").transform.position);

        Transform map = Play.Find("Map").transform;
        Vector3 center = map.localPosition;
        // Game.Run parses the line and calls Game.Drag, which presses at the screen centre and
        // releases 100 right and 50 up. The map must move by exactly those pixels.
        Game.Run("drag 100 50");
        Assert.Equal(center + new Vector3(100, 50, 0), map.localPosition);
        // Each line lacks a number or has a bad one, so Game.Run only prints the usage line and
        // the map stays put.
        foreach (string wrong in new[] { "drag 100", "drag a b", "wait", "wait x", "click" }) Game.Run(wrong);
        Assert.Equal(center + new Vector3(100, 50, 0), map.localPosition);
        // A 1000-pixel drag must leave the map where it is, so its limits hold it at the current
        // offset.
        Game.Drag(1000, 0);
        Assert.Equal(center + new Vector3(100, 50, 0), map.localPosition);
        Play.Click("CenterButton");
        Assert.Equal(center, map.localPosition);

        BGM_SFX_Controller.GetInstance().stopBGM();
        Play.Click("BackButton");
        Assert.Equal("StartScene", Play.Scene);
        // Music stopped by hand must play again on the way back to StartScene.
        Assert.True(Playing());
        Play.Click("StartButton");
        Play.Click("TestAfter2");
        Play.Click("TouchButton");
        // TestAfter2 opens level 2's after-story straight from the map, and one touch shows its
        // first line.
        Assert.Equal("元兵退了，朱八八和刘二二继续上路。", Play.Text("DialogText"));
        Play.Click("SkipButton");
        Play.Click("Level2");
        Assert.Equal("ScriptScene", Play.Scene);
        // Clicking the red Level2 opens its story in ScriptScene on the temple background.
        Assert.Equal("bg_temple", Play.Sprite("BG"));
        Play.NoErrors();
    }

    [Fact]
    public void PreStoryRunsEveryCommandThroughTheChoiceToCharacterSelect()
    {
        Play.Start();
        Play.Click("StartButton");
        Play.Click("Level1");
        Assert.Equal("bg_village", Play.Sprite("BG"));
        Assert.Contains("♪ voice_pre00", Play.Out.ToString());
        // The line starts almost empty, fewer than five characters, and the first touch must show
        // it whole.
        Assert.True(Play.Text("DialogText").Length < 5);
        Play.Click("TouchButton");
        Assert.Equal("元朝末年，淮河两岸连年大旱，又闹起了瘟疫。", Play.Text("DialogText"));
        Play.Click("TouchButton");
        // The second touch brings in a character image as BG's first child, and the next line
        // appears within 3 s.
        Assert.Equal("chara_baba", Play.Find("BG").transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Wait(3);
        Assert.Equal("朱八八：爹娘都走了，家里一粒米也没有了。", Play.Text("DialogText"));
        Play.Click("TouchButton");
        Assert.Contains("♪ drum", Play.Out.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("StoryPre00Read"));
        // The drum touch marks the pre-story as read in PlayerPrefs and hides the dialog panel
        // until the next touch.
        Assert.False(Play.Shown("DialogPanel"));
        Play.Click("TouchButton");
        Assert.True(Play.Shown("DialogPanel"));
        Assert.Equal(0, Play.Find("BG").transform.childCount);
        Play.Wait(2);
        Play.Click("TouchButton");
        Assert.False(Play.Shown("TouchButton"));
        // After the 2 s wait a touch hides TouchButton and shows three labelled options.
        Assert.Equal(new[] { "去皇觉寺出家", "去投奔红巾军", "留在村里放牛" }, new[] { 1, 2, 3 }.Select(i => Play.Text("Option" + i + "/Text")));
        Play.Click("Option2");
        Assert.False(Play.Shown("Option1"));
        Play.Wait(3);
        // Choosing Option2 hides the options and shows that branch's lines, which end in
        // CharacterSelectScene.
        Assert.Equal("朱八八：听说红巾军在濠州起事，我也去！", Play.Text("DialogText"));
        Play.Click("TouchButton");
        Play.Wait(3);
        Assert.Equal("前面的路不好走，先挑个同伴吧。", Play.Text("DialogText"));
        Play.Click("TouchButton");
        Assert.Equal("CharacterSelectScene", Play.Scene);

        // A made-up script with two options, both going to PreEnd, is put in the cache under a new
        // name. It checks that the choice panel shows only as many options as the script gives.
        CommandCache.commandListCache["TwoOptions"] = CommandParser.ParseScript("<S><ShowText Text='选'/><Choice><O Title='甲' EXEFile='PreEnd'/><O Title='乙' EXEFile='PreEnd'/></Choice></S>");
        CommandSceneController.GoToCMDScene("TwoOptions", "QA_00");
        Play.Wait(1);
        Play.Click("TouchButton");
        Assert.Equal(("甲", "乙", false), (Play.Text("Option1/Text"), Play.Text("Option2/Text"), Play.Shown("Option3")));
        Play.Click("Option2");
        Play.Wait(3);
        Assert.Equal("前面的路不好走，先挑个同伴吧。", Play.Text("DialogText"));
        LoadingSceneController.Forward(LoadingForward.StoryToLevelSelect);
        Play.Wait(0.1f);
        Assert.Equal("LevelScene", Play.Scene);
        LoadingSceneController.Forward(LoadingForward.StoryToCharSelect);
        Play.Wait(0.1f);
        // Both forwards must reach their scene within 0.1 s.
        Assert.Equal("CharacterSelectScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void SkipEndsTheStoryAndTheVoiceButtonSwitches()
    {
        Play.Start();
        Play.Click("StartButton");
        Play.Click("Level1");
        Play.Click("DialogueSoundButton");
        Assert.Equal("dialogue_sound_off", Play.Sprite("DialogueSoundButton"));
        Assert.False(PlayerData.getDialogueSoundOn());
        Play.Click("SkipButton");
        // The voice switch is saved in PlayerData, and Skip ends the pre-story straight in
        // CharacterSelectScene.
        Assert.Equal("CharacterSelectScene", Play.Scene);
    }

    [Fact]
    public void QuizAsksEveryQuestionMarksAnswersAndGoesOnWithOrWithoutAnAd()
    {
        Play.Start();
        Play.Click("StartButton");
        Play.Click("Level1");
        var story = Play.Get<CommandSceneController>("CommandSceneController");
        var asked = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            Play.Click("QuizButton");
            asked.Add(Play.Text("QAPanel/Question"));
        }
        // Thirty quiz openings see exactly three different questions, and the continue button
        // stays hidden until an answer is chosen.
        Assert.Equal(3, asked.Count);
        Assert.Contains(Play.Text("AnswerA/Text"), new[] { "朱元璋", "少林寺", "宋" });
        Assert.False(Play.Shown("ContinueButton"));
        // The right answer is read from the controller, and the wrong one is whichever of A and B
        // it isn't.
        string right = story.p_currentAnswer, wrong = right == "A" ? "B" : "A";
        Play.Click("Answer" + wrong);
        // A wrong answer turns red and the right one green.
        Assert.Equal((Color.green, Color.red), (Play.Color("Answer" + right), Play.Color("Answer" + wrong)));
        Play.Click("ContinueButton");
        Assert.Equal("CharacterSelectScene", Play.Scene);

        Play.Start();
        Advertisement.SetReadyForTest(true);
        Play.Click("StartButton");
        Play.Click("Level1");
        Play.Click("QuizButton");
        story = Play.Get<CommandSceneController>("CommandSceneController");
        Play.Click("Answer" + story.p_currentAnswer);
        Assert.Equal(Color.green, Play.Color("Answer" + story.p_currentAnswer));
        // With an ad ready, the second run answers right, then also clicks the wrong answer before
        // continuing. The ad-ready message must be printed, and the story still goes on to
        // CharacterSelectScene.
        Play.Click("Answer" + (story.p_currentAnswer == "A" ? "B" : "A"));
        Play.Click("ContinueButton");
        Assert.Contains("广告准备好了", Play.Out.ToString());
        Assert.Equal("CharacterSelectScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void CharacterSelectBuysSelectsSkillsAndGoesOn()
    {
        Play.Start();
        PlayerData.SetCoinNum(150);
        Play.Click("StartButton");
        Play.Click("Level1");
        Play.Click("SkipButton");
        Assert.True(Play.Shown("GoButton"));
        Play.Click("Char1");
        Assert.Equal(("100", "card_liuerer"), (Play.Text("Price"), Play.Sprite("Table")));
        Assert.StartsWith("角色：刘二二", Play.Text("AvatarText"));
        // Char1 isn't owned yet, so its card shows a price of 100 and the go button is hidden.
        Assert.False(Play.Shown("GoButton"));
        Play.Click("Price");
        // Buying with 150 coins leaves 50, unlocks the character and shows the go button again.
        Assert.Equal("50", Play.Text("CoinNum"));
        Assert.True(PlayerData.GetPlayerUnlock(1));
        Assert.Contains("♪ cheer", Play.Out.ToString());
        Assert.True(Play.Shown("GoButton"));
        Play.Click("Char2");
        Play.Click("Price");
        // With 50 coins left the Char2 purchase must fail and show AlertPanel.
        Assert.True(Play.Shown("AlertPanel"));
        Play.Click("AlertPanel/DismissButton");
        Assert.False(Play.Shown("AlertPanel"));

        Play.Click("Char1/SelectButton");
        Assert.Equal("取消", Play.Text("Char1/SelectButton/SelectButtonText"));
        Assert.True(PlayerData.GetSkillUnlock(0));
        Assert.Contains("♪ cash", Play.Out.ToString());
        Play.Click("Char1/SelectButton");
        Assert.Equal("选择", Play.Text("Char1/SelectButton/SelectButtonText"));
        // Char1's select button toggles skill 0 and its own label between two states.
        Assert.False(PlayerData.GetSkillUnlock(0));

        Play.Click("TestAdd1000");
        // TestAdd1000 adds to the 50 left, giving 1050. TestUnlockAll and TestClear then unlock
        // and clear characters.
        Assert.Equal("1050", Play.Text("CoinNum"));
        Play.Click("TestUnlockAll");
        Assert.True(PlayerData.GetPlayerUnlock(2));
        Play.Click("TestClear");
        Assert.False(PlayerData.GetPlayerUnlock(1));
        Play.Click("ShopButton");
        Assert.Equal("StoreScene", Play.Scene);
        Play.Click("BackButton");
        Play.Wait(0.1f);
        // The first Back leaves the store. The wait lets the scene change before the second Back
        // goes from character select to LevelScene.
        Play.Click("BackButton");
        Assert.Equal("LevelScene", Play.Scene);
        Play.Click("Level1");
        Play.Click("SkipButton");
        Play.Click("GoButton");
        Assert.Equal("LoadingScene", Play.Scene);
        Play.Wait(0.1f);
        // GoButton passes through LoadingScene and reaches GameScene within 0.1 s.
        Assert.Equal("GameScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void StoreGivesCoinsOnlyForAFinishedAd()
    {
        Play.Start();
        PlayerData.SetCoinNum(20);
        Play.Click("StartButton");
        Play.Click("Level1");
        Play.Click("SkipButton");
        Play.Click("ShopButton");
        Assert.Equal("20", Play.Text("CoinNum"));
        Play.Click("AdButton");
        // With no ad ready, the ad button shows no reward.
        Assert.False(Play.Shown("RewardPanel"));
        Advertisement.SetReadyForTest(true);
        Play.Click("AdButton");
        Play.Click("RewardPanel/OKButton");
        // A finished ad adds 100 coins to the 20, and the saved count must match the label.
        Assert.Equal("120", Play.Text("CoinNum"));
        Assert.Equal(120, PlayerData.GetCoinNum());
        Assert.False(Play.Shown("RewardPanel"));
        Play.NoErrors();
    }
}
