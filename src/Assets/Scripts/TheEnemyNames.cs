// 敌人的名称（EnemyBehaviour.m_name）
public class TheEnemyNames
{
    /// <summary>
    /// Each string equals its own field name, so a name compared against these must match that text
    /// exactly. The fields are static but not readonly, so an assignment anywhere would change the
    /// value every later comparison sees.
    /// </summary>
    public static string Enemy_01_DaHuang = "Enemy_01_DaHuang";
    public static string Enemy_03_YuanBing = "Enemy_03_YuanBing";
    public static string Enemy_06_HongJinJun = "Enemy_06_HongJinJun";
    public static string Enemy_07_LiuFuTong = "Enemy_07_LiuFuTong";
    public static string Enemy_08_HanShanTong = "Enemy_08_HanShanTong";
    public static string Enemy_09_HanLinEr = "Enemy_09_HanLinEr";
    public static string Enemy_10_HongJinJun_baiLianJiao_Circle = "Enemy_10_HongJinJun_baiLianJiao_Circle";
    public static string Enemy_11_HongJinJun_baiLianJiao_tieDan = "Enemy_11_HongJinJun_baiLianJiao_tieDan";
    public static string Enemy_12_HongJinJun_baiLianJiao_Black = "Enemy_12_HongJinJun_baiLianJiao_Black";
    public static string Enemy_13_HongJinJun_baiLianJiao_tieDan_Black_Circle = "Enemy_13_HongJinJun_baiLianJiao_tieDan_Black_Circle";
    public static string Enemy_14_StoneWall = "Enemy_14_StoneWall";
}
