// The rules that the game rests on: the story parser, saved data, hit points, bullets, fire rate, typing.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks single game rules on scenes built in code rather than through the menus. Scene sends
/// console output to a throwaway writer, clears the prefs path, registers the given builder as the
/// Test scene and starts it. The tests then read objects that the builder stored in local
/// variables, so they rely on that builder having run before Scene returns. Make creates a named
/// object at a height and adds one component, and that height is what puts bullets on top of their
/// targets.
/// </summary>
public class RuleTests
{
    // 在替身引擎上布置一个只有 build 里物体的场景
    static void Scene(Action build)
    {
        Console.SetOut(new System.IO.StringWriter());
        PlayerPrefs.path = null;
        // Each test registers its builder under the same key, replacing the one left by the test
        // before.
        EngineLoop.scenes["Test"] = build;
        EngineLoop.Start("Test");
    }

    static T Make<T>(string name, float y = 0) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(0, y, 0);
        return go.AddComponent<T>();
    }

    [Fact]
    public void CommandParserReadsEveryCommandKind()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // In de-DE the dot is a group separator, so culture-bound float parsing would read X='1.5'
        // as 15; the test expects 1.5.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        var commands = CommandParser.ParseScript(@"<S>
            <ShowText Text='你好' Sound='v'/><ShowText Text='无声'/>
            <ShowQuestion Question='Q' A='a' B='b' C='c' D='d' Answer='C'/>
            <ChangeBGImage Image='bg'/><ChangeImage Image='bg2'/><PlaySound Sound='s'/><UserTouch/><HideDialog/><ShowDialog/>
            <GoToScene Scene='LevelScene'/><StoreInt Key='k' IntNum='7'/><ChangeChara Name='n' Image='i' X='1.5' Y='-2'/>
            <RemoveChara Name='n'/><EXE File='f'/>
            <Choice><O Title='一' EXEFile='f1'/><O Title='二' EXEFile='f2'/><O Title='三' EXEFile='f3'/></Choice></S>");

        // ChangeImage parses to the same command kind as ChangeBGImage, which is why that kind
        // appears twice in a row.
        Assert.Equal(new[] { CMDType.CMDShowText, CMDType.CMDShowText, CMDType.CMDShowQuestion, CMDType.CMDChangeBGImage, CMDType.CMDChangeBGImage,
            CMDType.CMDPlaySound, CMDType.CMDUserTouch, CMDType.CMDHideDialog, CMDType.CMDShowDialog, CMDType.CMDGoToScene, CMDType.CMDStoreInt,
            CMDType.CMDChangeChara, CMDType.CMDRemoveChara, CMDType.CMDExeCmd, CMDType.CMDChoice }, commands.Select(c => c.commandType));
        Assert.Equal(("你好", "v"), (((CMDShowText)commands[0]).text, ((CMDShowText)commands[0]).soundName));
        Assert.Null(((CMDShowText)commands[1]).soundName);
        var question = (CMDShowQuestion)commands[2];
        Assert.Equal(new[] { "Q", "a", "b", "c", "d", "C" }, new[] { question.question, question.answerA, question.answerB, question.answerC, question.answerD, question.ringtAnswer });
        Assert.Equal("bg2", ((CMDChangeBGImage)commands[4]).imageName);
        Assert.Equal("LevelScene", ((CMDGoToScene)commands[9]).scene);
        Assert.Equal(("k", 7), (((CMDStoreInt)commands[10]).key, ((CMDStoreInt)commands[10]).intNum));
        var chara = (CMDChangeChara)commands[11];
        Assert.Equal(("n", "i", 1.5f, -2f), (chara.name, chara.image, chara.x, chara.y));
        Assert.Equal("f", ((CMDExeCMD)commands[13]).file);
        var choice = (CMDChoice)commands[14];
        Assert.Equal(new[] { "一:f1", "二:f2", "三:f3" }, choice.titleOpts.Select(o => o.title + ":" + o.exeFile));
        System.Globalization.CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void PlayerDataOutlastsARunThroughPlayerPrefs()
    {
        // GetTempFileName creates the file; deleting it leaves a fresh path with no save, so the
        // first reads see the defaults.
        string file = System.IO.Path.GetTempFileName();
        System.IO.File.Delete(file);
        PlayerPrefs.path = file;
        Assert.True(PlayerData.GetIsFirstGame());
        Assert.True(PlayerData.GetPlayerUnlock(0));
        Assert.False(PlayerData.GetPlayerUnlock(1));
        PlayerData.SetIsFirstGame();
        PlayerData.SetCoinNum(42);
        PlayerData.SetPlayerUnlock(2);
        PlayerData.SetSkillUnlock(0);
        // Locking right after unlocking means the later write wins, so skill 0 reads back as
        // locked.
        PlayerData.SetSkillLocked(0);
        PlayerData.SetLevelWon(1);
        PlayerData.SetBGMOn(true);
        PlayerData.SetSFXOn(false);

        // Setting the same path again stands for a new run; the reads below expect each value to
        // come back from the file.
        PlayerPrefs.path = file;
        Assert.False(PlayerData.GetIsFirstGame());
        Assert.Equal(42, PlayerData.GetCoinNum());
        Assert.True(PlayerData.GetPlayerUnlock(2));
        Assert.False(PlayerData.GetSkillUnlock(0));
        Assert.True(PlayerData.GetLevelWon(1));
        Assert.False(PlayerData.GetLevelWon(0));
        Assert.True(PlayerData.GetBGMOn());
        Assert.False(PlayerData.GetSFXOn());
        System.IO.File.Delete(file);
    }

    [Fact]
    public void CharacterHpIsCappedAtMaxAndDeadAtZero()
    {
        Character character = null;
        Scene(() => { character = Make<Character>("C"); character.maxHP = 50; });
        // The ratio stays 1 after adding 30 because health cannot pass maxHP; 20 damage then gives
        // 30 of 50, or 0.6, and 30 more reaches zero.
        character.IncreaseHP(30);
        Assert.Equal(1f, character.GetHpPercent());
        character.TakeDamage(20);
        Assert.Equal(0.6f, character.GetHpPercent());
        Assert.False(character.IsDead());
        character.TakeDamage(30);
        Assert.True(character.IsDead());
    }

    [Fact]
    public void BulletHurtsOnlyTheOtherSide()
    {
        Character player = null, enemy = null;
        Bullet[] bullets = null;
        Scene(() =>
        {
            player = Make<Character>("Player", -3);
            player.gameObject.tag = TheTags.PlayerTag;
            enemy = Make<Character>("Enemy", 3);
            enemy.gameObject.tag = TheTags.EnemyTag;
            // Each tag gets one bullet over the enemy at y 3 and one over the player at y -3, so
            // every character overlaps one friendly and one hostile bullet.
            bullets = new[] { (TheTags.PlayerBulletTag, 3f), (TheTags.PlayerBulletTag, -3f), (TheTags.EnemyBulletTag, -3f), (TheTags.EnemyBulletTag, 3f) }.Select(b =>
            {
                var bullet = Make<Bullet>(b.Item1, b.Item2);
                bullet.gameObject.tag = b.Item1;
                bullet.damage = 10;
                // Unity only reports 2D contacts when one of the pair has a Rigidbody2D, so the
                // bullets carry it and the characters need only colliders.
                bullet.gameObject.AddComponent<Rigidbody2D>();
                bullet.gameObject.AddComponent<BoxCollider2D>();
                return bullet;
            }).ToArray();
            player.gameObject.AddComponent<BoxCollider2D>();
            enemy.gameObject.AddComponent<BoxCollider2D>();
        });
        EngineLoop.Frame();

        Assert.Equal(0.9f, enemy.GetHpPercent());
        Assert.Equal(0.9f, player.GetHpPercent());
        // Casting to bool is Unity's check that an object still exists: the two bullets that hit
        // the other side are gone, and the two over their own side remain.
        Assert.Equal(new[] { false, true, false, true }, bullets.Select(b => (bool)b));
    }

    [Fact]
    public void WeaponExpAndNaHanSpeedUpFireAndNaHanWearsOff()
    {
        PlayerBehaviour player = null;
        BulletEmitter emitter = null;
        Scene(() =>
        {
            var prefabs = new GameObject("Prefabs");
            // The template sits under an inactive parent, so it stays inactive itself while its
            // copies, named B(Clone), are counted.
            prefabs.SetActive(false);
            var bullet = new GameObject("B");
            bullet.transform.SetParent(prefabs.transform);
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<Bullet>();
            player = Make<PlayerBehaviour>("Player");
            player.weaponUpgrate = player.gameObject.AddComponent<WeaponSpeedUpgrate>();
            emitter = Make<BulletEmitter>("Stone");
            emitter.transform.SetParent(player.transform);
            emitter.bulletPrefab = bullet;
            emitter.interval = 0.45f;
            // Zero velocity keeps every copy in place, so counts add up across the runs below.
            emitter.velocity = new Vector2(0, 0);
            player.weapons = new[] { emitter.gameObject };
        });
        // With a 0.45 s interval, one second fits two shots.
        EngineLoop.Run(1);
        Assert.Equal(2, Play.Count("B(Clone)"));

        // Two points of experience take the interval from 0.45 to 0.25, compared to three
        // decimals; ten more only bring it down to minInterval.
        player.weaponUpgrate.ExpIncreased(2);
        Assert.Equal(0.25f, emitter.interval, 3);
        player.weaponUpgrate.ExpIncreased(10);
        Assert.Equal(player.weaponUpgrate.minInterval, emitter.interval);

        // The interval is put back so the NaHan effect is measured from the same base.
        emitter.interval = 0.45f;
        player.skillNaHan(1);
        Assert.Equal(2f, emitter.boost);
        // With boost 2 the next second adds four copies instead of two, taking the count from 2 to
        // 6, and the newest copy carries damage 20.
        EngineLoop.Run(1);
        Assert.Equal(6, Play.Count("B(Clone)"));
        var bullets = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == "B(Clone)").ToList();
        Assert.Equal(20f, bullets.Last().GetComponent<Bullet>().damage);
        // One second after skillNaHan(1) the effect is gone: the following second adds only two,
        // taking the count from 6 to 8, and boost is back to 1.
        EngineLoop.Run(1);
        Assert.Equal(8, Play.Count("B(Clone)"));
        Assert.Equal(1f, emitter.boost);
    }

    [Fact]
    public void EnemyWeaponIdFansTheShots()
    {
        WeaponSpeedUpgrate[] guns = null;
        Scene(() => guns = Enumerable.Range(0, 3).Select(i =>
        {
            var gun = Make<WeaponSpeedUpgrate>("Enemy");
            Make<BulletEmitter>("Gun").transform.SetParent(gun.transform);
            return gun;
        }).ToArray());
        // Weapon IDs 3, 4 and 5 give x velocities -1, 0 and 1, fanning the shots left, straight
        // and right.
        for (int i = 0; i < 3; i++) guns[i].setWeaponID(i + 3);
        Assert.Equal(new[] { -1f, 0f, 1f }, guns.Select(g => g.GetComponentsInChildren<BulletEmitter>(true)[0].velocity.x));
    }

    [Fact]
    public void DialogTypesOverFramesAndShowsAllAtOnce()
    {
        DialogPanelController dialog = null;
        Scene(() =>
        {
            dialog = Make<DialogPanelController>("Dialog");
            dialog.dialogText = Make<Text>("Text");
        });
        dialog.ShowNewText("一二三四五六");
        // After 0.12 s only two of the six characters are shown, and typing is still running.
        EngineLoop.Run(0.12f);
        Assert.Equal("一二", dialog.dialogText.text);
        Assert.True(dialog.IsTypingInProgress());
        dialog.QuickShowCurrentText();
        Assert.Equal("一二三四五六", dialog.dialogText.text);
        Assert.False(dialog.IsTypingInProgress());
        // A further 0.1 s leaves the text unchanged, so typing does not start again after the
        // quick show.
        EngineLoop.Run(0.1f);
        Assert.Equal("一二三四五六", dialog.dialogText.text);
    }
}
