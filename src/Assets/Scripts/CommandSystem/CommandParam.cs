/*************************************
    CommandName:
        ShowText,
        ChangeBGImage,
        PlaySound,
        UserTouch,
        HideDialog,
        ShowDialog,
        GoToScene,
        StoreInt

      CommandParam:
        Text
        Sound
        Image
        Scene
        IntNum
        Key
        CMD
        Name
        File
        X
        Y
 *************************************/

using UnityEngine;

/// <summary>
/// Attribute names read from script nodes through GetNamedItem, which matches case-sensitively, so
/// scripts must spell them exactly. Question, A to D and Answer belong to a ShowQuestion node.
/// Title and EXEFile are read from the child elements of a Choice node, not from the Choice node
/// itself.
/// </summary>
public class CommandParam {
    public static string TEXT = "Text";
    public static string Question = "Question";
    public static string A = "A";
    public static string B = "B";
    public static string C = "C";
    public static string D = "D";
    public static string Answer = "Answer";
    public static string SOUND = "Sound";
    public static string IMAGE = "Image";
    public static string SCENE = "Scene";
    public static string INT_NUM = "IntNum";
    public static string KEY = "Key";
    public static string CMD = "CMD";
    public static string NAME = "Name";
    public static string FILE = "File";
    public static string X = "X";
    public static string Y = "Y";
    public static string TITLE = "Title";
    /// <summary>
    /// Names the cached script that a choice option starts when it is picked.
    /// </summary>
    public static string EXE_FILE = "EXEFile";
}
