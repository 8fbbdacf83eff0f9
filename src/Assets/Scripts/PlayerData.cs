/*
 * Reads and writes the player's saved progress and settings as PlayerPrefs keys through static
 * methods. The class holds no state of its own, so every call goes straight to PlayerPrefs.
 * Booleans are stored as ints, 1 for true and 0 for false, and integers missing from storage read
 * as 0.
 */
using UnityEngine;

// 玩家数据，保存在 PlayerPrefs 里
public class PlayerData
{
    static bool GetBool(string key, bool defaultValue = false)
    {
        // Any stored value other than 1 reads as false. A missing key returns the default, which
        // is false unless the caller passes true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    // 金币
    public static int GetCoinNum() { return PlayerPrefs.GetInt("CoinNum"); }
    /// <summary>
    /// Overwrites the total. A caller computes the new sum from GetCoinNum, which reads 0 when
    /// nothing is stored.
    /// </summary>
    public static void SetCoinNum(int num) { PlayerPrefs.SetInt("CoinNum", num); }

    // 角色解锁，0 号角色永远解锁
    public static bool GetPlayerUnlock(int index) { return index == 0 || GetBool("PlayerUnlock" + index); }
    /// <summary>
    /// Writing index 0 has no effect on reads, because GetPlayerUnlock returns true for 0 before it
    /// checks any key.
    /// </summary>
    public static void SetPlayerUnlock(int index) { SetBool("PlayerUnlock" + index, true); }
    public static void SetPlayerLocked(int index) { SetBool("PlayerUnlock" + index, false); }

    // 同伴技能是否选中
    public static bool GetSkillUnlock(int index) { return GetBool("SkillUnlock" + index); }
    public static void SetSkillUnlock(int index) { SetBool("SkillUnlock" + index, true); }
    public static void SetSkillLocked(int index) { SetBool("SkillUnlock" + index, false); }

    // 关卡
    public static bool GetLevelWon(int levelIndex) { return GetBool("LevelWon" + levelIndex); }
    public static void SetLevelWon(int levelIndex) { SetBool("LevelWon" + levelIndex, true); }

    /// <summary>
    /// Returns 0, the index GetPlayerUnlock always treats as unlocked, when nothing has been saved.
    /// </summary>
    public static int GetLastSelectedPlayerIndex() { return PlayerPrefs.GetInt("LastSelectedPlayer"); }
    public static void SetLastSelectedPlayerIndex(int index) { PlayerPrefs.SetInt("LastSelectedPlayer", index); }

    // 声音开关
    public static bool GetBGMOn() { return GetBool("BGMOn"); }
    /// <summary>
    /// GetBGMOn, GetSFXOn and getDialogueSoundOn pass no default, so each reads false until its
    /// setter has stored true.
    /// </summary>
    public static void SetBGMOn(bool on) { SetBool("BGMOn", on); }
    public static bool GetSFXOn() { return GetBool("SFXOn"); }
    public static void SetSFXOn(bool on) { SetBool("SFXOn", on); }
    public static bool getDialogueSoundOn() { return GetBool("DialogueSoundOn"); }
    public static void setDialogueSound(bool on) { SetBool("DialogueSoundOn", on); }

    // 第一次玩游戏
    public static bool GetIsFirstGame() { return !GetBool("FirstGamePlayed"); }
    /// <summary>
    /// GetIsFirstGame negates the stored flag, so it reads true until this setter has run once.
    /// </summary>
    public static void SetIsFirstGame() { SetBool("FirstGamePlayed", true); }

    /// <summary>
    /// The launch count reads 0 before the first write, and the setter stores whatever count the
    /// caller passes.
    /// </summary>
    public static int GetGameLaunchedTimes() { return PlayerPrefs.GetInt("LaunchedTimes"); }
    public static void SetGameLaunchedTimes(int times) { PlayerPrefs.SetInt("LaunchedTimes", times); }

    public static void SetEverPaidMoney() { SetBool("EverPaidMoney", true); }

    public static bool GetNewGameAlertEverRead() { return GetBool("NewGameAlertEverRead"); }
    public static void SetNewGameAlertEverRead(bool read) { SetBool("NewGameAlertEverRead", read); }
}
