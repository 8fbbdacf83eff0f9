/*
 * Holds shared constants (the last level index, the reward coin amount and the layer numbers) and
 * static helpers: the screen's bottom edge, a per-formation ID counter and a random permutation of
 * an index range.
 */
using UnityEngine;

public class GlobalData
{
    public static readonly int MaxLevelIndex = 14;
    public static readonly int interstitialRewardNum = 100;
    public static readonly string IOSRateURL = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    public static readonly string AndroidRateURL = "";
    //游戏推荐提示使用的URL
    public static readonly string MoreGameAlertURL = "http://games.example/MoreGames/NewGameAlert.xml";
    /// <summary>
    /// 用于存放游戏语言类型
    /// </summary>
    public static string systemLanguage;

    /// <summary>
    /// 定义游戏中的图层
    /// </summary>
    /// 
    public static int DefaultLayer = 0;
    /// <summary>
    /// These are Unity layer indices in the range 0 to 31.
    /// </summary>
    public static int EnemyBulletLayer = 11;
    public static int PlayerBulletLayer = 12;
    public static int DropLayer = 13;
    public static int CommonLayer = 14;
}


public class GlobalFunction : MonoBehaviour
{
    // 返回是否游戏通关过
    public static bool HasGameEverWon()
    {
        // The game counts as completed once the level at MaxLevelIndex (14) has been won.
        return PlayerData.GetLevelWon(GlobalData.MaxLevelIndex);
    }


	// 获取游戏画面底部的Y坐标
	public static float getBottomEdge ()
	{
		// 可视部分高度为5，计算整个屏幕高度
		float unitHeightInScreen = 5.0f;
		// For example, a 1080x1920 screen gives height = 1920/1080*5 ≈ 8.89, and the method
		// returns -(4.44 - 0.742) ≈ -3.70; taller screens give a lower edge.
		float height = (((float)Screen.height) / ((float)Screen.width)) * (unitHeightInScreen);
		// 主摄像机从中心到底部边缘的距离
		float srcDist = 0.7421875f;
		// 返回值为计算后的Y坐标
		return (height / 2 - srcDist) * -1;
	}

    // 动态ID Start
    public static int m_id;

    public static int getUniqueID()
    {
        // The counter is pre-incremented, so the first ID after initID is 1.
        m_id++;
        return m_id;
    }

    public static void initID()
    {
        m_id = 0;
    }
    // 动态ID End

    // 0523 制作无重复的随机数组
    ///<summary>
    ///获取一组随机不重复的索引。
    ///min：最小数(包含)；
    ///max：最大数(不包含)。
    ///</summary>
    ///<returns>一组随机不重复的索引</returns>
    public static int[] GetIndexRandomNum(int minValue,int maxValue)
    {
        ///开始生成随机索引
        System.Random random = new System.Random();
        // Example (2,5): nary = [2,3,4]. A draw of temp=1 picks 3 and moves the last live value
        // (4) into slot 1, giving [2,4,4] with max 2. Each draw only looks at the shrinking live
        // prefix, so the result is a permutation of 2 to 4. If min equals max, the result is
        // empty.
        int count = Mathf.Abs(maxValue - minValue);
        int max = count;
        int[] nary = new int[count];
        int[] indexAy = new int[count];
        ///按照min-max的大小，生成连续的数组
        int j = 0;
        for (int i = minValue; i < maxValue; i++)
        {
            nary[j] = i;
            j++;
        }
        ///生成结果
        for (int i = 0; i < count; i++)
        {
            int temp = random.Next(0, max);
            indexAy[i] = nary[temp];
            nary[temp] = nary[max - 1];
            max--;
        }

        return indexAy;
    }
    // 0523 制作无重复的随机数组 End
}
