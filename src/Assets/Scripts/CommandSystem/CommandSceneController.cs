/*
 * Runs a cached command script in the script scene, one step per user tap, and also drives the
 * question panel, answer checking and choice buttons. ExecuteCMDFile loads a cached list and
 * ExecuteNextCommand runs commands in order until it reaches a blocking one. ButtonTouched resumes
 * from there, and OptionPressed, EXE commands and skipDialog switch to or jump within scripts.
 * Question commands come from a second cached list and run outside the main sequence. The static
 * file names must be set through GoToCMDScene before the scene loads, because Start reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class CommandSceneController : MonoBehaviour
{
  public Image bgImage;
  public GameObject dialogPanel;
  public GameObject p_unityAD;


  /// <summary>
  /// The script currently being run; ExecuteCMDFile replaces it, so EXE and choice commands swap
  /// the whole sequence.
  /// </summary>
  public Command[] commandArray;
  /// <summary>
  /// Question commands loaded once in Start; showQAPanel picks from them at random.
  /// </summary>
  public  Command[] p_QAArray;
  /// <summary>
  /// Set by each ShowQuestion command and compared in selectAnswer.
  /// </summary>
  public string p_currentAnswer;
  /// <summary>
  /// Starts true, so answerButtonClicked skips the ad unless selectAnswer has recorded a wrong
  /// answer.
  /// </summary>
  public bool m_isAnswerRight = true;

  public DialogPanelController dialogController;
  /// <summary>
  /// Index of the next command to run, not of the one that last ran.
  /// </summary>
  private int commandIndex = 0;

  /// <summary>
  /// Maps a character name to its on-screen Image, so ChangeChara can replace and RemoveChara can
  /// find a character by name.
  /// </summary>
  private Dictionary<string, Image> charaDictionary = new Dictionary<string, Image>();

  private AudioSource sfxAudioSource;
  private AudioSource readAudioSource;
  public AudioClip touchSound;

  /// <summary>
  /// Static so the values set in GoToCMDScene survive the scene load and are still there when Start
  /// runs in the new scene.
  /// </summary>
  private static string cmdFileNameStr;
  private static string p_QAFileNameStr; // 新增参数

  /// <summary>
  /// Both names must already be keys in CommandCache, or Start throws when it looks them up.
  /// </summary>
  public static void GoToCMDScene(string cmdFileName, string aQAFileName)
  {
    cmdFileNameStr = cmdFileName;
    p_QAFileNameStr = aQAFileName;
    SceneManager.LoadScene("ScriptScene");
  }
  //dialog option
  public GameObject mainTouchButton;
  /// <summary>
  /// A Choice can show at most this many options, because ShowTitleOptions indexes these buttons by
  /// option position.
  /// </summary>
  public GameObject[] optionButtons;
  //dialog sound
  public GameObject p_soundButton;
  public Sprite dialogueSoundOnTex;
  public Sprite dialogueSoundOffTex;
  /// <summary>
  /// Needs at least two AudioSource components on this object: the first plays effects and the
  /// second plays spoken lines. They are taken before the first script runs, because its opening
  /// commands may play sound.
  /// </summary>
  void Start()
  {
    //dialog sound
    bool isDiagueSoundOn = PlayerData.getDialogueSoundOn();


    // The sound toggle shows the saved dialogue-sound setting.
    p_soundButton.GetComponent<Image>().sprite = isDiagueSoundOn ? dialogueSoundOnTex : dialogueSoundOffTex;
    AudioSource[] audioSources = GetComponents<AudioSource>();
    sfxAudioSource = audioSources[0];
    readAudioSource = audioSources[1];

    ExecuteCMDFile(cmdFileNameStr);
    initQAArray(p_QAFileNameStr);
    SetOptionTitlesActive(false);
  }

  // Update is called once per frame
  void Update()
  {

  }

  /// <summary>
  /// Clears the dialog text and background so a new script starts from a blank screen.
  /// </summary>
  private void ResetUI()
  {
    dialogController.ShowNewText("");
    bgImage.sprite = null;
  }

  /// <summary>
  /// A tap during typing only completes the current text; the next tap moves the script on.
  /// </summary>
  public void ButtonTouched()
  {
    if (dialogController.IsTypingInProgress())
    {
      dialogController.QuickShowCurrentText();
      Debug.Log("QuickShowCurrentText!!!!!!!!!");
    }
    else
    {
      ExecuteNextCommand();
      Debug.Log("ExecuteNextCommand!!!!!!!!!");
    }

    if (PlayerData.GetSFXOn())
    {
      PlayTouchSound();
    }
  }

  // 展示问答面板
  public void showQAPanel()
  {
    Debug.Log("public void skipDialog()");
    if (PlayerData.GetSFXOn())
    {
      PlayTouchSound();
    }

    foreach (Command comm in p_QAArray)
    {
      Debug.Log("问答命令数组：" + comm.commandType);
    }

    // 随机出题
    int length = p_QAArray.Length;

    // The int overload of Random.Range excludes its upper bound, so with four questions the index
    // is 0 to 3; the array needs at least one question.
    int random = UnityEngine.Random.Range(0, length);

    Command command = p_QAArray[random];

    // The question runs directly, without moving commandIndex, so the main script continues where
    // it was.
    ExecuteCommand(command);
  }

  public void skipDialog()
  {
    Debug.Log("public void skipDialog()");
    if (PlayerData.GetSFXOn())
    {
      PlayTouchSound();
    }

    foreach (Command comm in p_QAArray)
    {
      Debug.Log("问答命令数组：" + comm.commandType);
    }

    int length = commandArray.Length;
    // Runs only the last command of the current script, for example commandArray[9] of ten,
    // through ExecuteCommand, so no commands after it are chained and commandIndex is unchanged.
    Command command = commandArray[length - 1];

    ExecuteCommand(command);
  }






  public void selectAnswer(string aSelect)
  {
    Debug.Log("选择的答案是:" + aSelect + "当前答案是：" + p_currentAnswer);


    // Plain string equality, which is case-sensitive: the selected value must match the Answer
    // attribute exactly.
    if (aSelect == p_currentAnswer)
    {
     m_isAnswerRight = true;
      Debug.Log("恭喜你，回答正确，可以跳过广告。");
      dialogController.setAnswerButton(true, p_currentAnswer, aSelect);
    }
    else
    {
      m_isAnswerRight = false;
      Debug.Log("对不起，回答错误，您需要观看广告。");
      dialogController.setAnswerButton(false, p_currentAnswer, aSelect);

    }

  }

  public void answerButtonClicked()
  {
    //判断广告是否准备好了.
    if (p_unityAD.GetComponent<UnityAdsButton>().isADReady() && !m_isAnswerRight)
    {
      Debug.Log("广告准备好了");
      p_unityAD.GetComponent<UnityAdsButton>().ShowAd();
    }
    else
    {

      Debug.Log("广告没有准备好");
      skipDialog();
    }

  }

  public bool isDialogueSoundOn()
  {
    return PlayerData.getDialogueSoundOn();
  }

  public void dialogueSoundPressed()
  {
    bool isDiagueSoundOn = PlayerData.getDialogueSoundOn();

    // The sprite is set to the opposite of the saved state before the inverted value is saved, so
    // pressing while sound is on shows the off texture and stores false.
    p_soundButton.GetComponent<Image>().sprite = isDiagueSoundOn ? dialogueSoundOffTex : dialogueSoundOnTex;
    PlayerData.setDialogueSound(!isDiagueSoundOn);



  }





  // private
  private void ExecuteNextCommand()
  {
    // Does nothing once every command has run.
    if (commandIndex <= commandArray.Length - 1)
    {
      Command command = commandArray[commandIndex];

      // The index moves forward before the command runs, because EXE commands call ExecuteCMDFile,
      // which sets commandIndex to 0 for the new script; advancing afterwards would skip that
      // script's first command.
      commandIndex += 1;
      ExecuteCommand(command);

      // Non-blocking commands chain through recursion. For [ChangeBGImage, PlaySound, ShowText,
      // UserTouch], one call runs indexes 0, 1 and 2 and stops after ShowText, and the next tap
      // runs 3.
      if (!IsBlockCommand(command))
      {
        ExecuteNextCommand();
      }
    }
  }

  private void ExecuteCommand(Command command)
  {
    // CMDNone and any type without a case here are ignored.
    switch (command.commandType)
    {
      case CMDType.CMDShowText:
        ExecuteCMDShowText(command);
        break;

      // 添加展示问答命令
      case CMDType.CMDShowQuestion:
        ExecuteCMDShowQuestion(command);
        break;

      case CMDType.CMDChangeBGImage:
        ExecuteCMDChangeBGImage(command);
        break;
      case CMDType.CMDPlaySound:
        ExecuteCMDPlaySound(command);
        break;
      case CMDType.CMDUserTouch:
        ExecuteCMDUserTouch(command);
        break;
      //隐藏对话框.
      case CMDType.CMDHideDialog:
        ExecuteCMDHideDialog(command);
        break;
      //展示对话框.
      case CMDType.CMDShowDialog:
        ExecuteCMDShowDialog(command);
        break;
      //跳转到制定脚本
      case CMDType.CMDGoToScene:
        ExecuteCMDGoToScene(command);
        break;
      case CMDType.CMDStoreInt:
        // The value is written straight to PlayerPrefs under the script's key.
        PlayerPrefs.SetInt(((CMDStoreInt)command).key, ((CMDStoreInt)command).intNum);
        break;
      case CMDType.CMDChangeChara:
        ExecuteCMDChangeChara(command);
        break;
      case CMDType.CMDRemoveChara:
        ExecuteCMDRemoveChara(command);
        break;
      case CMDType.CMDExeCmd:
        ExecuteCMDEXE_CMD(command);
        break;
      case CMDType.CMDChoice:
        ExecuteCMDChoice(command);
        break;
        
    }
  }
  //继续点击的时候，前面冒号闭塞.
  private bool IsBlockCommand(Command command)
  {
    if (CMDType.CMDUserTouch == command.commandType)
    {
      return true;
    }
    if (CMDType.CMDShowText == command.commandType)
    {
      return true;
    }
    if (CMDType.CMDUserTouch == command.commandType)
    {
      return true;
    }
    if (CMDType.CMDChoice == command.commandType)
    {
      return true;
    }
    if (CMDType.CMDExeCmd == command.commandType)
    {
      return true;
    }
    return false;
  }

  private void ExecuteCMDShowText(Command command)
  {
    CMDShowText showTextCommand = (CMDShowText)command;
    string text = showTextCommand.text;
    string soundName = showTextCommand.soundName;
    dialogController.ShowNewText(text);

    if (string.Empty != soundName)
    {
      // The clip is loaded from Resources/Sound/<name> and assigned, but it plays only when both
      // the BGM and the dialogue-sound settings are on.
      AudioClip audioClip = Resources.Load(string.Format("Sound/{0}", soundName), typeof(AudioClip)) as AudioClip;
      readAudioSource.clip = audioClip;
      if (PlayerData.GetBGMOn() && PlayerData.getDialogueSoundOn())
      {
        readAudioSource.Play();
      }
    }
  }

  // 添加展示问答卡片
  private void ExecuteCMDShowQuestion(Command command)
  {
    Debug.Log("ShowQuestion");
    CMDShowQuestion question = (CMDShowQuestion)command;


    string questionText = question.question;
    string answerA = question.answerA;
    string answerB = question.answerB;
    string answerC = question.answerC;
    string answerD = question.answerD;
    p_currentAnswer = question.ringtAnswer;



    // The right answer goes to the panel along with the question text and the four options.
    dialogController.showQAPanelWithQuestion(questionText, answerA, answerB, answerC, answerD, p_currentAnswer);
  }


  private void ExecuteCMDChangeBGImage(Command command)
  {
    string imageName = ((CMDChangeBGImage)command).imageName;

    // The sprite comes from Resources/Image/<name>; if no such sprite exists, Load returns null
    // and the background shows no sprite.
    Sprite bgSprite = Resources.Load(string.Format("Image/{0}", imageName), typeof(Sprite)) as Sprite;
    bgImage.sprite = bgSprite;
  }

  private void ExecuteCMDPlaySound(Command command)
  {
    string soundName = ((CMDPlaySound)command).soundName;

    AudioClip audioClip = Resources.Load(string.Format("Sound/{0}", soundName), typeof(AudioClip)) as AudioClip;
    // PlayOneShot on the effects source lets sounds overlap without touching the spoken line on
    // the other source.
    sfxAudioSource.PlayOneShot(audioClip);
  }

  private void ExecuteCMDUserTouch(Command command)
  {
    //empty command 
  }

  private void ExecuteCMDHideDialog(Command command)
  {
    dialogController.ShowNewText(string.Empty);

    dialogPanel.SetActive(false);
  }

  private void ExecuteCMDShowDialog(Command command)
  {
    dialogPanel.SetActive(true);
    dialogController.ShowNewText(string.Empty);
  }

  private void ExecuteCMDGoToScene(Command command)
  {
    string sceneName = ((CMDGoToScene)command).scene;

    // The scene is loaded by the path Scenes/<scene>.
    SceneManager.LoadScene(string.Format("Scenes/{0}", sceneName));
  }

  private void ExecuteCMDChangeChara(Command command)
  {
    CMDChangeChara changeCmd = (CMDChangeChara)command;
    string imageName = changeCmd.image;
    //清理界面上的NAME
    RemoveImageForKey(changeCmd.name);

    Sprite sprite = Resources.Load(string.Format("Image/{0}", imageName), typeof(Sprite)) as Sprite;
    //给它赋值
    GameObject characterGO = new GameObject();
    Image characterImg = characterGO.AddComponent<Image>();

    characterImg.sprite = sprite;
    //大小适应
    characterImg.SetNativeSize();//设置原始大小
    //设置父物体为BG
    characterGO.GetComponent<RectTransform>().SetParent(bgImage.transform);
    // anchoredPosition is a Vector2, so the z value of 0 is dropped.
    characterGO.GetComponent<RectTransform>().anchoredPosition = new Vector3(changeCmd.x, changeCmd.y, 0);

    charaDictionary.Add(changeCmd.name, characterImg);
  }

  private void ExecuteCMDRemoveChara(Command command)
  {
    CMDRemoveChara removeCmd = (CMDRemoveChara)command;
    RemoveImageForKey(removeCmd.name);
  }
  private void RemoveImageForKey(string key)
  {
    if (charaDictionary.ContainsKey(key))
    {
      Image characterImage = charaDictionary[key];
      charaDictionary.Remove(key);

      // Detaching from the background takes the image out of the UI hierarchy so it is no longer
      // drawn there.
      characterImage.GetComponent<RectTransform>().SetParent(null);
      Destroy(characterImage);
    }
  }

  private void ExecuteCMDEXE_CMD(Command commmand)
  {
    CMDExeCMD exeCmd = (CMDExeCMD)commmand;
    //parseScript
    ExecuteCMDFile(exeCmd.file);
  }

  private void ExecuteCMDChoice(Command commmand)
  {
    CMDChoice choiceCmd = (CMDChoice)commmand;
    string[] titles = new string[choiceCmd.titleOpts.Length];
    for (int i = 0; i < choiceCmd.titleOpts.Length; i++)
    {
      titles[i] = choiceCmd.titleOpts[i].title;
    }
    ShowTitleOptions(titles);
    // Stored so that OptionPressed can look up the script for the option the user picks.
    choice = choiceCmd;
  }
  //执行ＣＭＤ文件.
  private void ExecuteCMDFile(string fileName)
  {
    //init UI
    ResetUI();
    commandIndex = 0;
    Debug.Log("读取的文件名是：cmdFileName:"+fileName);
    // ToArray copies the cached list into a new array, so the script runs from the copy and the
    // list in the cache is not changed.
    commandArray = CommandCache.GetCommandList(fileName).ToArray();
    ExecuteNextCommand();
  }

  private void initQAArray(string aQAfileName)
  {
    // Must name a cached list of ShowQuestion commands, since showQAPanel runs whatever it picks
    // from this array.
    p_QAArray = CommandCache.GetCommandList(aQAfileName).ToArray();
    foreach (Command comm in p_QAArray)
    {
      Debug.Log("读取的问答文件名是:" + comm.commandType);
    }

  }

  void PlayTouchSound()
  {
    sfxAudioSource.PlayOneShot(touchSound);
  }

  //option dialog
  private void SetOptionTitlesActive(bool active)
  {
    foreach (var go in optionButtons)
    {
      go.SetActive(active);
    }
  }

  private void ShowTitleOptions(string[] titles)
  {
    mainTouchButton.SetActive(false);
    SetOptionTitlesActive(true);
    for (int i = 0; i < titles.Length; i++)
    {
      // The label is the Text component found among the button's children.
      optionButtons[i].GetComponent<Button>().GetComponentInChildren<Text>().text = titles[i];
    }
    // Hides the buttons beyond the option count: with two titles and three buttons, button 2 is
    // hidden.
    for (int i = titles.Length; i < optionButtons.Length; i++)
    {
      optionButtons[i].SetActive(false);
    }
  }

  private CMDChoice choice;
  /// <summary>
  /// index is the 0-based position in titleOpts; the main touch button comes back and the chosen
  /// option's script starts from its beginning.
  /// </summary>
  public void OptionPressed(int index)
  {
    Debug.Log("the index:" + index);
    mainTouchButton.SetActive(true);
    SetOptionTitlesActive(false);
    PlayTouchSound();
    CMDChoice.TitleOption opt = choice.titleOpts[index];
    //parse new xml
    ExecuteCMDFile(opt.exeFile);
  }

}
