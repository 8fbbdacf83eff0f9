// The example's GameScene (see Scenes.cs): the level prefabs, formations, enemies, drops, the player
// and the HUD that GameSceneController and its helpers use.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds a physics body with a tag, a layer and a square BoxCollider2D of side size. It adds a
    /// Rigidbody2D unless moves is false, and a sprite loaded by name only when one is given.
    /// Bullets, drops and enemies keep the Rigidbody2D, which BulletEmitter.Fire needs in order to
    /// set a bullet's velocity; the player passes moves false.
    /// </summary>
    static GameObject Body(string name, GameObject parent, string tag, int layer, float size, string sprite = null, bool moves = true)
    {
        var go = Go(name, parent);
        go.tag = tag;
        go.layer = layer;
        if (moves) Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go).size = new Vector2(size, size);
        if (sprite != null) Add<SpriteRenderer>(go).sprite = Sprite(sprite);
        return go;
    }

    /// <summary>
    /// The sprite name is the object name, so each drop needs an Image resource of that name. Every
    /// drop shares the 0.4 collider, DropLayer and the got_drop sound.
    /// </summary>
    static GameObject Drop(GameObject prefabs, string name, DropType type, int num)
    {
        var drop = Add<DropBehaviour>(Body(name, prefabs, "Untagged", GlobalData.DropLayer, 0.4f, name));
        drop.dropType = type;
        drop.dropNum = num;
        drop.gotDropSound = Sound("got_drop");
        return drop.gameObject;
    }

    /// <summary>
    /// speedY becomes the vertical velocity of every bullet fired: -3 for the enemy gun, 5 for each
    /// player weapon. The emitter is a child of parent, so it moves with it, and on the player
    /// PlayerBehaviour.SetBoost finds it through GetComponentsInChildren.
    /// </summary>
    static BulletEmitter Emitter(string name, GameObject parent, GameObject bullet, float interval, float damage, float speedY)
    {
        var emitter = Add<BulletEmitter>(Go(name, parent));
        emitter.bulletPrefab = bullet;
        emitter.interval = interval;
        emitter.damage = damage;
        emitter.velocity = new Vector2(0, speedY);
        return emitter;
    }

    /// <summary>
    /// Every enemy gets its own Character, an HPBar child whose Bar child has a SpriteRenderer, the
    /// shared explosion, die and blood sounds, speedY 1 and the given drops. hp lands in
    /// Character.maxHP before Awake copies it, because the Prefabs root is inactive.
    /// </summary>
    static EnemyBehaviour Enemy(GameObject prefabs, string name, float hp, float hitHarm, GameObject explosion, params GameObject[] drops)
    {
        var enemy = Add<EnemyBehaviour>(Body(name, prefabs, TheTags.EnemyTag, GlobalData.DefaultLayer, 0.6f, name));
        enemy.m_name = name;
        enemy.speedY = 1;
        enemy.hitHarm = hitHarm;
        enemy.theChar = Add<Character>(enemy.gameObject);
        enemy.theChar.maxHP = hp;
        enemy.explodeEfx = explosion;
        enemy.p_dropList = drops;
        enemy.dieClip = Sound("enemy_die");
        enemy.p_bloodSound = Sound("blood");
        enemy.slider = Add<SpriteSlider>(Go("HPBar", enemy.gameObject));
        enemy.slider.bar = Go("Bar", enemy.slider.gameObject).transform;
        Add<SpriteRenderer>(enemy.slider.bar.gameObject);
        return enemy;
    }

    /// <summary>
    /// Creates one child point per x offset, named Point0, Point1 and so on, at that local x with y
    /// 0, each paired with the same enemy prefab. For -1.2, 0, 1.2 this gives three points 1.2
    /// apart around the formation's origin.
    /// </summary>
    static GameObject Formation(GameObject prefabs, string name, GameObject enemy, params float[] xs)
    {
        var formation = Add<Formation>(Go(name, prefabs));
        formation.datas = xs.Select((x, i) =>
        {
            var point = Go("Point" + i, formation.gameObject);
            point.transform.localPosition = new Vector3(x, 0, 0);
            return new Formation.PositionEnemy { enemyPrefab = enemy, spawnPointRef = point };
        }).ToArray();
        return formation.gameObject;
    }

    static void GameScene()
    {
        // Enemy bullets pass through other enemy bullets, player bullets and Default-layer bodies
        // such as enemies. Player bullets pass through each other. Drops collide with none of
        // these four layers.
        Physics2D.IgnoreLayerCollision(GlobalData.EnemyBulletLayer, GlobalData.EnemyBulletLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.EnemyBulletLayer, GlobalData.PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.EnemyBulletLayer, GlobalData.DefaultLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.PlayerBulletLayer, GlobalData.PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.DropLayer, GlobalData.DropLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.DropLayer, GlobalData.EnemyBulletLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.DropLayer, GlobalData.PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(GlobalData.DropLayer, GlobalData.DefaultLayer);

        // Everything built under this inactive root is a template: its components do not wake or
        // update while they stay under it, so the fields set below are already in place when Awake
        // runs.
        var prefabs = Go("Prefabs");
        prefabs.SetActive(false);
        var explosion = Add<Explosion>(Go("Explosion", prefabs));
        explosion.audioClip = Sound("explode");
        Add<Rigidbody2D>(explosion.gameObject);
        Add<SpriteRenderer>(explosion.gameObject).sprite = Sprite("explosion");
        var clip = Add<Animator>(explosion.gameObject);
        clip.clipLength = 0.5f;
        clip.endEvent = "DestroyExplosion";
        var coin = Drop(prefabs, "Coin", DropType.DropTypeCoin, 5);
        var heal = Drop(prefabs, "HPDrop", DropType.DropTypeIncHP, 20);
        var weaponDrop = Drop(prefabs, "WeaponDrop", DropType.DropTypeWeapon, 1);
        var playerBullet = Add<Bullet>(Body("PlayerBullet", prefabs, TheTags.PlayerBulletTag, GlobalData.PlayerBulletLayer, 0.2f)).gameObject;
        var enemyBullet = Add<Bullet>(Body("EnemyBullet", prefabs, TheTags.EnemyBulletTag, GlobalData.EnemyBulletLayer, 0.2f)).gameObject;

        // daHuang gets the coin and heal prefabs in its drop list and yuanBing the weapon drop.
        // hongJinJun gets the coin through dropPrefab instead, and stoneWall gets no drops.
        var daHuang = Enemy(prefabs, TheEnemyNames.Enemy_01_DaHuang, 30, 20, explosion.gameObject, coin, heal);
        var hongJinJun = Enemy(prefabs, TheEnemyNames.Enemy_06_HongJinJun, 40, 20, explosion.gameObject);
        hongJinJun.dropPrefab = coin;
        var yuanBing = Enemy(prefabs, TheEnemyNames.Enemy_03_YuanBing, 40, 30, explosion.gameObject, weaponDrop);
        Add<WeaponSpeedUpgrate>(yuanBing.gameObject);
        // Only these three get m_behaviourCount 1; stoneWall is left out and keeps its default.
        foreach (var dasher in new[] { daHuang, hongJinJun, yuanBing }) dasher.m_behaviourCount = 1;
        var stoneWall = Enemy(prefabs, TheEnemyNames.Enemy_14_StoneWall, 360, 100, explosion.gameObject);
        // Only yuanBing gets IntervalFire. The first unit holds the Gun emitter, which fires
        // 5-damage bullets downward at speed 3 every 0.5 s, and the second unit has no emitter.
        var fire = Add<IntervalFire>(yuanBing.gameObject);
        fire.fireUnits = new[]
        {
            new IntervalFire.FireUnit { interval = 1.5f, emitter = Emitter("Gun", yuanBing.gameObject, enemyBullet, 0.5f, 5, -3).gameObject },
            new IntervalFire.FireUnit { interval = 1f }
        };

        // The level lists below refer to these by index: 0 DaHuangRow, 1 HongJinJunPair, 2
        // YuanBingOne, 3 YuanBingRow, 4 StoneWallOne.
        var formations = new[]
        {
            Formation(prefabs, "DaHuangRow", daHuang.gameObject, -1.2f, 0, 1.2f),
            Formation(prefabs, "HongJinJunPair", hongJinJun.gameObject, -0.5f, 0.5f),
            Formation(prefabs, "YuanBingOne", yuanBing.gameObject, 0),
            Formation(prefabs, "YuanBingRow", yuanBing.gameObject, -1.5f, 0, 1.5f),
            Formation(prefabs, "StoneWallOne", stoneWall.gameObject, 0),
        };
        // Level0 lists formations 0, 1, 2 and Level1 lists 4, 3, 1, 0, 2, in that array order.
        // Each background sprite is level_bg_0 plus the level index, so level_bg_00 and
        // level_bg_01.
        var levels = new[] { new[] { 0, 1, 2 }, new[] { 4, 3, 1, 0, 2 } }.Select((order, i) =>
        {
            var level = Add<LevelData>(Go("Level" + i, prefabs));
            level.bgSprite = Sprite("level_bg_0" + i);
            level.formationPrefabs = order.Select(f => formations[f]).ToArray();
            return level.gameObject;
        }).ToArray();

        // The player is a size-1 body on CommonLayer with no Rigidbody2D, placed at (0, -3).
        var player = Body("Player", prefabs, TheTags.PlayerTag, GlobalData.CommonLayer, 1, "player", false);
        Add<Character>(player).maxHP = 100;
        var baba = Add<PlayerBehaviour>(player);
        baba.weaponUpgrate = Add<WeaponSpeedUpgrate>(player);
        baba.animator = Add<Animator>(player);
        // Four emitters in the order PlayerBehaviour.weaponChange indexes them, with interval and
        // damage pairs (0.5, 10), (0.3, 6), (0.8, 25) and (1, 40), all firing upward at 5. All
        // four start active until PlayerBehaviour.Start keeps only index 0.
        baba.weapons = new[] { ("Stone", 0.5f, 10f), ("Fist", 0.3f, 6f), ("Bow", 0.8f, 25f), ("BloodBall", 1f, 40f) }
            .Select(w => Emitter(w.Item1, player, playerBullet, w.Item2, w.Item3, 5).gameObject).ToArray();
        player.transform.position = new Vector3(0, -3, 0);

        var skill = Go("LiuErErSkill", prefabs);
        Img("Fill", skill, "liuerer_fill");
        Btn("LiuErErButton", skill, null, "呐喊");

        Add<GameSceneConfig>(Go("GameSceneConfig"));
        var audio = Go("BGM_SFXPlayer");
        Sources(audio, 2);
        Add<BGM_SFXPlayer>(audio).bgmClip = Sound("bgm_game");
        var background = Go("Background");
        Add<SpriteRenderer>(background);
        var spawner = Add<EnemySpawner>(Go("EnemySpawner"));
        spawner.spawnPoint = Go("SpawnPoint", spawner.gameObject);
        spawner.spawnPoint.transform.position = new Vector3(0, 5, 0);
        // Three static wall colliders with no Rigidbody2D, at x -2.9 and 2.9 and at y -4.6, tagged
        // as bounds on CommonLayer.
        foreach (var (name, x, y, w, h) in new[] { ("LeftBound", -2.9f, 0f, 0.5f, 20f), ("RightBound", 2.9f, 0f, 0.5f, 20f), ("BottomBound", 0f, -4.6f, 10f, 0.5f) })
        {
            var bound = Go(name);
            bound.tag = TheTags.BoundTag;
            bound.layer = GlobalData.CommonLayer;
            bound.transform.position = new Vector3(x, y, 0);
            Add<BoxCollider2D>(bound).size = new Vector2(w, h);
        }

        var canvas = Go("Canvas");
        var game = Add<GameSceneController>(Go("GameSceneController"));
        var drops = Add<DropController>(Go("DropController"));
        // GameSceneController and DropController hold references to each other, so both
        // assignments are set here.
        drops.gameSceneController = game;
        game.dropController = drops;
        game.spawner = spawner;
        game.bgScroller = Add<BGparallaxMove>(background);
        game.levelDataList = levels;
        game.playerExplo = explosion.gameObject;
        // The same player object fills all four player slots, and the same skill object all three
        // skill slots.
        game.playerPrefabs = new[] { player, player, player, player };
        game.p_skillPrefabs = new[] { skill, skill, skill };
        game.p_gameSceneAudios = new[] { Sound("weapon_change"), Sound("skill_nahan") };
        game.playerHPSlider = Add<Slider>(Go("HPSlider", canvas));
        game.coinNumText = Label("CoinNum", canvas);
        game.coinAnimator = Add<Animator>(game.coinNumText.gameObject);
        string[] weaponNames = { "石头", "拳头", "弓箭", "加血球" };
        // Each lambda captures its own i, so button k calls game.weaponChange(k). Button 3 is also
        // stored as p_magicBallButton.
        game.p_weaponButtons = Enumerable.Range(0, 4).Select(i => Btn("Weapon" + i, canvas, () => game.weaponChange(i), weaponNames[i]).gameObject).ToArray();
        game.p_magicBallButton = game.p_weaponButtons[3];
        game.p_skillNode = Go("SkillNode", canvas);
        game.pauseButton = Btn("PauseButton", canvas, game.PopUpPausePanel, "暂停");
        game.pausePanel = Go("PausePanel", canvas);
        Btn("ResumeButton", game.pausePanel, game.ResumeGame, "继续");
        Btn("RestartButton", game.pausePanel, game.RestartGame, "重新开始");
        Btn("QuitButton", game.pausePanel, game.QuitGame, "退出");
    }
}
