/*
 * Element names that CommandParser compares, case-sensitively, with each XML node's name to pick
 * the command to build. ChangeImage is an alias that gives the same command as ChangeBGImage.
 */
using UnityEngine;

public class CommandName {
    public static string SHOW_TEXT = "ShowText";
    public static string CHANGE_BG_IMAGE = "ChangeBGImage";
    public static string PLAY_SOUND = "PlaySound";
    public static string USER_TOUCH = "UserTouch";
    public static string HIDE_DIALOG = "HideDialog";
    public static string SHOW_DIALOG = "ShowDialog";
    public static string GOTO_SCENE = "GoToScene";
    public static string STORE_INT = "StoreInt";
    public static string EXE = "EXE";
    public static string CHANGE_CHARA = "ChangeChara";
    public static string REMOVE_CHARA = "RemoveChara";
    public static string CHOICE = "Choice";
    public static string CHANGE_IMAGE = "ChangeImage";
    public static string SHOW_QUESTION = "ShowQuestion";
}
