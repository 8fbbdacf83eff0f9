/*
 * Turns an XML script string into a list of Command objects, one for each child of the root
 * element, in document order. ParseScript walks the children, and NodeToCommand builds a typed
 * command for each one from its element name and attributes. Nodes with an unrecognised name
 * become a bare Command tagged CMDNone, which the scene controller passes over without doing
 * anything.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class CommandParser  {


    /// <summary>
    /// Each direct child of the root element gives exactly one list entry, so the list order is the
    /// order in which the scene controller runs them.
    /// </summary>
    public static List<Command> ParseScript(string xmlStr)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities, so a script cannot
        // pull in outside files.
        doc.XmlResolver = null;
        doc.LoadXml(xmlStr);
        // ChildNodes also includes comment nodes; a comment's Name is "#comment", which matches no
        // branch, so it becomes a CMDNone command.
        XmlNodeList nodeList = doc.DocumentElement.ChildNodes;
        List<Command> commandList = new List<Command>();
        foreach (var node in nodeList)
        {
            Command command = NodeToCommand((XmlNode)node);
            commandList.Add(command);
        }
        return commandList;
    }

    /// <summary>
    /// Starts from a base Command tagged by GetCommandTypeFromStr. Each matching branch then
    /// replaces it with a subclass instance and sets that instance's commandType itself. An
    /// unmatched name returns the base object.
    /// </summary>
    public static Command NodeToCommand(XmlNode node)
    {
        Command command = new Command();

        string cmdNameStr = node.Name;
        CMDType cmdType = GetCommandTypeFromStr(cmdNameStr);
        command.commandType = cmdType;


        var attributes = node.Attributes;

        // 显示文本
        if (CommandName.SHOW_TEXT == cmdNameStr)
        {
            CMDShowText showCommand = new CMDShowText();
            showCommand.commandType = CMDType.CMDShowText;
            //这里就是硬编码参数了，没有设计到那么灵活.
            showCommand.text = attributes.GetNamedItem(CommandParam.TEXT).InnerText;
            if (attributes.GetNamedItem(CommandParam.SOUND) != null)
            {
                showCommand.soundName = attributes.GetNamedItem(CommandParam.SOUND).InnerText;
            }
            command = showCommand;
        }
        else if (CommandName.SHOW_QUESTION == cmdNameStr)
        { // 新增问答命令
            CMDShowQuestion questionCommand = new CMDShowQuestion();
            questionCommand.commandType = CMDType.CMDShowQuestion;
            // All six attributes are required. The answer is kept as a plain string, so it must
            // match the value the answer buttons later pass to selectAnswer, for example "B".
            questionCommand.question = attributes.GetNamedItem(CommandParam.Question).InnerText;
            questionCommand.answerA = attributes.GetNamedItem(CommandParam.A).InnerText;
            questionCommand.answerB = attributes.GetNamedItem(CommandParam.B).InnerText;
            questionCommand.answerC = attributes.GetNamedItem(CommandParam.C).InnerText;
            questionCommand.answerD = attributes.GetNamedItem(CommandParam.D).InnerText;
            questionCommand.ringtAnswer = attributes.GetNamedItem(CommandParam.Answer).InnerText;
            Debug.Log("解析后的节点文字是："+questionCommand.question);

            command = questionCommand;
        }
        // 改变背景图片
        else if (CommandName.CHANGE_BG_IMAGE == cmdNameStr || CommandName.CHANGE_IMAGE == cmdNameStr)
        {
            command = new CMDChangeBGImage
            {
                commandType = CMDType.CMDChangeBGImage,
                imageName = attributes.GetNamedItem(CommandParam.IMAGE).InnerText
            };
        }
        // 播放声音
        else if (CommandName.PLAY_SOUND == cmdNameStr)
        {
            command = new CMDPlaySound
            {
                commandType = CMDType.CMDPlaySound,
                soundName = attributes.GetNamedItem(CommandParam.SOUND).InnerText
            };
        }
        // 用户触摸
        else if (CommandName.USER_TOUCH == cmdNameStr)
        {
            command = new CMDUserTouch
            {
                commandType = CMDType.CMDUserTouch
            };
        }
        //隐藏对话框
        else if (CommandName.HIDE_DIALOG == cmdNameStr)
        {
            command = new CMDHideDialog
            {
                commandType = CMDType.CMDHideDialog
            };
        }
        //展示对话框
        else if (CommandName.SHOW_DIALOG == cmdNameStr)
        {
            command = new CMDShowDialog
            {
                commandType = CMDType.CMDShowDialog
            };
        }
        // 跳转场景
        else if (CommandName.GOTO_SCENE == cmdNameStr)
        {
            command = new CMDGoToScene
            {
                commandType = CMDType.CMDGoToScene,
                scene = attributes.GetNamedItem(CommandParam.SCENE).InnerText
            };
        }
        //计数
        else if (CommandName.STORE_INT == cmdNameStr)
        {
            var storeIntCMD = new CMDStoreInt
            {
                commandType = CMDType.CMDStoreInt
            };
            string tempIntNumStr = attributes.GetNamedItem(CommandParam.INT_NUM).InnerText;
            // int.Parse uses the current culture and throws FormatException for text such as "abc"
            // and OverflowException outside the int range; IntNum="3" stores 3.
            storeIntCMD.intNum = int.Parse(tempIntNumStr);
            storeIntCMD.key = attributes.GetNamedItem(CommandParam.KEY).InnerText;
            command = storeIntCMD;
        }
        // 显示人物
        else if (CommandName.CHANGE_CHARA == cmdNameStr)
        {
            CMDChangeChara changeCharaCMD = new CMDChangeChara
            {
                commandType = CMDType.CMDChangeChara,
            };
            string nameStr = attributes.GetNamedItem(CommandParam.NAME).InnerText;
            string imageNameStr = attributes.GetNamedItem(CommandParam.IMAGE).InnerText;
            string xStr = attributes.GetNamedItem(CommandParam.X).InnerText;
            string yStr = attributes.GetNamedItem(CommandParam.Y).InnerText;
            // InvariantCulture makes "1.5" parse as 1.5 even on devices whose locale uses a comma
            // as the decimal separator.
            float x = float.Parse(xStr, System.Globalization.CultureInfo.InvariantCulture);
            float y = float.Parse(yStr, System.Globalization.CultureInfo.InvariantCulture);
            changeCharaCMD.name = nameStr;
            changeCharaCMD.image = imageNameStr;
            changeCharaCMD.x = x;
            changeCharaCMD.y = y;
            command = changeCharaCMD;
        }
        // 移除人物
        else if (CommandName.REMOVE_CHARA == cmdNameStr)
        {
            CMDRemoveChara removeCharaCMD = new CMDRemoveChara
            {
                commandType = CMDType.CMDRemoveChara
            };
            string nameStr = attributes.GetNamedItem(CommandParam.NAME).InnerText;
            removeCharaCMD.name = nameStr;
            command = removeCharaCMD;
        }
        // 执行命令
        else if (CommandName.EXE == cmdNameStr)
        {
            CMDExeCMD exeCmdCMD = new CMDExeCMD
            {
                commandType = CMDType.CMDExeCmd
            };
            string fileStr = attributes.GetNamedItem(CommandParam.FILE).InnerText;
            exeCmdCMD.file = fileStr;
            command = exeCmdCMD;
        }
        // 选择
        else if (CommandName.CHOICE == cmdNameStr)
        {
            CMDChoice choiceCMD = new CMDChoice();
            choiceCMD.commandType = CMDType.CMDChoice;

            XmlNodeList nodeList = node.ChildNodes;
            // The array size follows the number of child nodes, replacing the default three slots;
            // a Choice with two option children gives titleOpts.Length == 2.
            choiceCMD.titleOpts = new CMDChoice.TitleOption[nodeList.Count];
            for (int i = 0; i < nodeList.Count; i++)
            {
                // Every child must be an element carrying both Title and EXEFile; a comment child
                // has null Attributes and a missing attribute gives null, and either makes this
                // loop throw.
                var childAttributes = nodeList[i].Attributes;
                string titleStr = childAttributes.GetNamedItem(CommandParam.TITLE).InnerText;
                string exeFileStr = childAttributes.GetNamedItem(CommandParam.EXE_FILE).InnerText;

                CMDChoice.TitleOption titleOpt = new CMDChoice.TitleOption();
                titleOpt.title = titleStr;
                titleOpt.exeFile = exeFileStr;

                choiceCMD.titleOpts[i] = titleOpt;
            }

            command = choiceCMD;
        }


        return command;
    }

    /// <summary>
    /// Maps an element name to its CMDType with exact string comparison, returning CMDNone for any
    /// name not listed here.
    /// </summary>
    public static CMDType GetCommandTypeFromStr(string cmdNameStr)
    {
        CMDType type = CMDType.CMDNone;
        if (CommandName.SHOW_TEXT == cmdNameStr)
        {
            type = CMDType.CMDShowText;
        }
        else if (CommandName.CHANGE_BG_IMAGE == cmdNameStr)
        {
            type = CMDType.CMDChangeBGImage;
        }
        else if (CommandName.PLAY_SOUND == cmdNameStr)
        {
            type = CMDType.CMDPlaySound;
        }
        else if (CommandName.USER_TOUCH == cmdNameStr)
        {
            type = CMDType.CMDUserTouch;
        }
        else if (CommandName.HIDE_DIALOG == cmdNameStr)
        {
            type = CMDType.CMDHideDialog;
        }
        else if (CommandName.SHOW_DIALOG == cmdNameStr)
        {
            type = CMDType.CMDShowDialog;
        }
        else if (CommandName.GOTO_SCENE == cmdNameStr)
        {

            type = CMDType.CMDGoToScene;
        }
        else if (CommandName.CHANGE_CHARA == cmdNameStr)
        {
            type = CMDType.CMDChangeChara;
        }
        else if (CommandName.EXE == cmdNameStr)
        {
            type = CMDType.CMDExeCmd;
        }
        else if (CommandName.CHOICE == cmdNameStr)
        {
            type = CMDType.CMDChoice;
        }
        
        return type;
    }

}
