// 游戏中用到的 Tag 名
public class TheTags
{
    /// <summary>
    /// Plain strings, static but not readonly, so code anywhere could reassign a tag name for all
    /// users.
    /// </summary>
    public static string PlayerTag = "Player";
    public static string BoundTag = "Bound";
    public static string EnemyTag = "Enemy";
    public static string HeroTag = "Hero";
    public static string EnemyBulletTag = "EnemyBullet";
    public static string HongJinJunTag = "HongJinJun";
    public static string WuShiTag = "WuShi";
    public static string PlayerBulletTag = "PlayerBullet";
}
