// Tests of the game scene, played through the example's scenes.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Spawned objects are looked up by their clone names, because Object.Instantiate appends
    /// "(Clone)" to the original's name.
    /// </summary>
    const string DaHuang = "Enemy_01_DaHuang(Clone)", StoneWall = "Enemy_14_StoneWall(Clone)";
    static float HP => Play.Get<Slider>("HPSlider").value;
    static BulletEmitter Stone => Play.Get<BulletEmitter>("Player(Clone)/Stone");

    [Fact]
    public void FormationsComeOneAtATimeAndLeaveAtTheBottom()
    {
        Play.ToGame(0);
        // Level 0 opens with one formation of three DaHuang. Later asserts require that no
        // HongJinJun appear until that formation has left.
        Assert.Equal(3, Play.Count(DaHuang));
        Assert.Equal(0, Play.Count("Enemy_06_HongJinJun(Clone)"));
        Assert.Equal("level_bg_00", Play.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
        GameObject outer = Play.Find(DaHuang);
        float y = outer.transform.position.y;
        Play.Wait(1);
        // A drop of more than 0.9 in one second means the formation falls at about a unit a second
        // or faster.
        Assert.True(outer.transform.position.y < y - 0.9f);
        Play.Wait(9);
        Assert.Equal((0, 0), (Play.Count(DaHuang), Play.Count("Enemy_06_HongJinJun(Clone)")));
        // Object's bool conversion is false only for destroyed objects, so this checks the
        // formation was destroyed, not merely left in the scene.
        Assert.False(outer);
        Play.Wait(1.5f);
        Assert.Equal(2, Play.Count("Enemy_06_HongJinJun(Clone)"));
        Play.NoErrors();
    }

    [Fact]
    public void ShotsHurtAndKillEnemiesWhoseDropsHealPayAndSpeedUp()
    {
        Play.ToGame(0);
        // Damaging the player first leaves room for the HP drop's heal to show in the slider
        // later.
        Play.Find("Player(Clone)").GetComponent<Character>().TakeDamage(50);
        Play.Wait(2);
        Transform bar = Play.Find(DaHuang + "/HPBar/Bar").transform;
        Assert.True(bar.localScale.x < 1);
        Play.Wait(1.2f);
        Assert.Contains("♪ explode", Play.Out.ToString());
        // By 3.2 s one DaHuang has died and left exactly one coin and one HP drop.
        Assert.Equal((2, 1, 1), (Play.Count(DaHuang), Play.Count("Coin(Clone)"), Play.Count("HPDrop(Clone)")));
        Play.Wait(8);
        Assert.Equal("5", Play.Text("CoinNum"));
        Assert.Equal(0.7f, HP, 2);
        Assert.Equal(0.5f, Stone.interval);
        Play.Wait(17);
        // The stone's firing interval is still 0.5 after 11.2 s and is down to 0.4 by 28.2 s.
        Assert.Equal(0.4f, Stone.interval, 3);
        Play.NoErrors();
    }

    [Fact]
    public void TheStoneWallOutlastsTheStoneReachesThePlayerAndTheGameIsLost()
    {
        // With seven saved coins, losing must leave the saved count at 7.
        Play.ToGame(1, coins: 7);
        Assert.Equal(1f, HP);
        Play.Wait(14.2f);
        Assert.True(Play.Shown("Player(Clone)") && Play.Shown(StoneWall));
        // Within the next 0.2 s the stone wall reaches the player. The player is hidden, HP is at
        // or below zero, and two explosions are shown; both are gone 0.6 s later.
        Play.Wait(0.2f);
        Assert.False(Play.Shown("Player(Clone)"));
        Assert.True(HP <= 0);
        Assert.Equal(2, Play.Count("Explosion(Clone)"));
        Play.Wait(0.6f);
        Assert.Equal(0, Play.Count("Explosion(Clone)"));
        Play.Wait(1.8f);
        Assert.Equal("GameScene", Play.Scene);
        Play.Wait(0.6f);
        // Game over is delayed: the scene is still GameScene 2.4 s after the loss and is
        // GameOverScene 0.6 s after that.
        Assert.Equal("GameOverScene", Play.Scene);
        Assert.Equal(7, PlayerData.GetCoinNum());
        Play.Click("ReplayButton");
        Assert.Equal("CharacterSelectScene", Play.Scene);
        SceneManager.LoadScene("GameOverScene");
        // This waits 0.02 s, one EngineLoop.FrameTime, before MenuButton is looked up in the
        // reloaded scene.
        Play.Wait(0.02f);
        Play.Click("MenuButton");
        Assert.Equal("LevelScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void ClearingTheLevelWinsItKeepsCoinsAndOpensTheAfterStory()
    {
        Play.ToGame(0);
        Play.Wait(35);
        Assert.Equal("GameWinScene", Play.Scene);
        Assert.True(PlayerData.GetLevelWon(0));
        Assert.True(PlayerData.GetCoinNum() >= 5);
        Play.Click("ContinueButton");
        Assert.Equal("ScriptScene", Play.Scene);
        Play.Click("TouchButton");
        Assert.Equal("打跑了大黄，朱八八走出了村子。", Play.Text("DialogText"));
        Play.Click("SkipButton");
        Assert.Equal("LevelScene", Play.Scene);
        Assert.Equal(Color.red, Play.Color("Level2"));
        Play.NoErrors();
    }

    [Fact]
    public void WeaponButtonsChangeTheWeaponAndTheBowBreaksTheStoneWallInTime()
    {
        Play.ToGame(1);
        Assert.False(Play.Shown("Weapon3"));
        Assert.Equal(Color.red, Play.Color("Weapon0"));
        Play.Click("Weapon2");
        Assert.Equal((Color.white, Color.white, Color.red), (Play.Color("Weapon0"), Play.Color("Weapon1"), Play.Color("Weapon2")));
        Assert.True(Play.Shown("Player(Clone)/Bow"));
        Assert.False(Play.Shown("Player(Clone)/Stone"));
        Assert.Contains("♪ weapon_change", Play.Out.ToString());
        Play.Wait(13);
        // With the bow, the wall is gone by 13 s and the player lives. With the stone, the loss
        // test sees the wall reach the player at about 14.4 s.
        Assert.Equal((false, true), (Play.Shown(StoneWall), Play.Shown("Player(Clone)")));
        Play.Wait(30);
        Assert.Equal("GameWinScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void LiuErErSkillCostsCoinsDoublesFireAndCoolsDown()
    {
        const string button = "SkillNode/LiuErErSkill(Clone)/LiuErErButton";
        Play.ToGame(0, coins: 20, skill: true);
        // In level 0 the skill button stays hidden even with the skill and 20 coins.
        Assert.False(Play.Shown(button));

        Play.ToGame(1, coins: 15, skill: true);
        var game = Play.Get<GameSceneController>("GameSceneController");
        int coins = game.gameCoinNum;
        Play.Click(button);
        // One use costs 10 coins and doubles the stone's boost for 5 s.
        Assert.Equal(coins - 10, game.gameCoinNum);
        Assert.Contains("♪ skill_nahan", Play.Out.ToString());
        Assert.Equal(2, Stone.boost);
        // Transform.Find and GetChild below ignore activity, so the button can be found enabled
        // while Game.Click refuses it. The cooldown must therefore leave the button inactive in
        // the hierarchy or absent from that path.
        Assert.False(Game.Click(button));
        Assert.True(Play.Find("SkillNode").transform.GetChild(1).Find("LiuErErButton").GetComponent<Button>().enabled);
        Play.Wait(5);
        Assert.Equal(1, Stone.boost);
        // The cooldown fill is near half at 5 s and empty by 10.1 s.
        Assert.InRange(Play.Get<Image>("SkillNode/LiuErErSkill(Clone)/Fill").fillAmount, 0.4f, 0.6f);
        Play.Wait(5.1f);
        Assert.True(Play.Get<Image>("SkillNode/LiuErErSkill(Clone)/Fill").fillAmount <= 0);
        Assert.Equal((false, true), (Play.Shown(StoneWall), Play.Shown("Player(Clone)")));
        game.gameCoinNum = 5;
        Play.Click(button);
        // With 5 coins, below the 10 a use costs, a click changes neither coins nor boost.
        Assert.Equal((5, 1f), (game.gameCoinNum, Stone.boost));
        Play.NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartAndQuitWork()
    {
        Play.ToGame(0);
        Play.Wait(3.2f);
        // An enemy and a coin, both moving, are recorded before the pause. A second of paused
        // waiting must move neither.
        GameObject enemy = Play.Find(DaHuang), coin = Play.Find("Coin(Clone)");
        float y = enemy.transform.position.y;
        Vector3 coinAt = coin.transform.position;
        Play.Click("PauseButton");
        Assert.True(Play.Shown("PausePanel"));
        // Game.Click gives false only for a missing, inactive or disabled button, so while paused
        // the pause button must be one of these.
        Assert.False(Game.Click("PauseButton"));
        Play.Wait(1);
        Assert.Equal((y, coinAt), (enemy.transform.position.y, coin.transform.position));
        Play.Click("ResumeButton");
        Play.Wait(0.5f);
        Assert.True(enemy.transform.position.y < y);
        Assert.False(Play.Shown("PausePanel"));
        Play.Click("PauseButton");
        Play.Click("RestartButton");
        Play.Wait(0.1f);
        // Restart and quit must leave Time.timeScale at 1. EngineLoop.Frame scales each deltaTime
        // by it, so any other value would carry a changed game speed into the next scene.
        Assert.Equal((1f, 3), (Time.timeScale, Play.Count(DaHuang)));
        Assert.False(enemy);
        Play.Click("PauseButton");
        Play.Click("QuitButton");
        Assert.Equal("LevelScene", Play.Scene);
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }
}
