/*
 * Plain data classes for parsed script commands. Each subclass holds the fields for one kind of
 * command. CommandSceneController switches on the inherited commandType tag and then casts the
 * Command back to its subclass. CommandParser creates and fills them.
 */
using UnityEngine;

public class Command  {
    public CMDType commandType;

}

public class CMDShowText:Command{
    public string text;
    public string soundName;
}

public class CMDShowQuestion:Command{
    public string question;
    public string answerA;
    public string answerB;
    public string answerC;
    public string answerD;
    /// <summary>
    /// Holds the Answer attribute text as written; selectAnswer later compares a chosen string
    /// against it for exact equality.
    /// </summary>
    public string ringtAnswer;
}

public class CMDChangeBGImage : Command {
    public string imageName;
}

public class CMDPlaySound : Command {
    public string soundName;
}

public class CMDUserTouch:Command{
}
public class CMDHideDialog : Command
{
}
public class CMDShowDialog : Command
{
}
public class CMDGoToScene : Command
{
    public string scene;
}

public class CMDStoreInt : Command
{
    public string key;
    public int intNum;
}

public class CMDExeCMD : Command
{
    public string file;
}

public class CMDChangeChara : Command
{
    public string name;
    public string image;
    public float x;
    public float y;
}

public class CMDRemoveChara : Command
{
    public string name;
}

public class CMDChoice:Command{
   /// <summary>
   /// Starts with three empty slots, but the parser replaces this array with one sized to the
   /// Choice node's child count.
   /// </summary>
   public TitleOption[] titleOpts = new TitleOption[3];
    public string exeFile;

    public class TitleOption
    {
        public string title;
        public string exeFile;
    }
}
