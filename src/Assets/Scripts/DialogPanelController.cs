/*
 * Types dialogue text one character at a time. ShowNewText resets the text and counters, Update
 * reveals characters at typeInterval, and QuickShowCurrentText jumps to the end, after which
 * IsTypingInProgress reports false. It also runs the quiz panel: showing it sets the answer labels
 * and resets the colours to white, and setAnswerButton later colours the right and wrong picks.
 * The letters A to D map to answerButtons by position.
 */
using UnityEngine;
using UnityEngine.UI;

// 剧情对话框：逐字显示文字，以及问答面板
public class DialogPanelController : MonoBehaviour
{
    public Text dialogText;
    public float typeInterval = 0.05f; //每个字出现的间隔

    public GameObject qaPanel;
    public Text questionText;
    public Button[] answerButtons; //A B C D
    public GameObject answerContinueButton;

    private string currentText = "";
    private int shownLength;
    private float timeAccumulated;

    void Update()
    {
        if (IsTypingInProgress())
        {
            timeAccumulated += Time.deltaTime;
            // Several characters can appear in one frame. With typeInterval 0.05, a 0.12 s frame
            // adds two characters and carries 0.02 s into the next. The length check stops the
            // loop at the end of the text.
            while (timeAccumulated >= typeInterval && IsTypingInProgress())
            {
                timeAccumulated -= typeInterval;
                shownLength++;
            }
            dialogText.text = currentText.Substring(0, shownLength);
        }
    }

    public void ShowNewText(string text)
    {
        currentText = text;
        shownLength = 0;
        timeAccumulated = 0;
        dialogText.text = string.Empty;
    }

    public bool IsTypingInProgress()
    {
        return shownLength < currentText.Length;
    }

    public void QuickShowCurrentText()
    {
        shownLength = currentText.Length;
        dialogText.text = currentText;
    }

    public void showQAPanelWithQuestion(string question, string answerA, string answerB, string answerC, string answerD, string answer)
    {
        qaPanel.SetActive(true);
        questionText.text = question;
        string[] answers = { answerA, answerB, answerC, answerD };
        // answers holds four entries, so answerButtons must not have more than four buttons.
        for (int i = 0; i < answerButtons.Length; i++)
        {
            answerButtons[i].GetComponentInChildren<Text>().text = answers[i];
            answerButtons[i].GetComponent<Image>().color = Color.white;
        }
        answerContinueButton.SetActive(false);
    }

    // 标出正确答案（答错时也标出选错的那个），并显示继续按钮
    public void setAnswerButton(bool isRight, string answer, string selected)
    {
        // answer and selected must each be one of the letters A to D; IndexOf returns -1 for
        // anything else, and that index fails.
        answerButtons["ABCD".IndexOf(answer)].GetComponent<Image>().color = Color.green;
        if (!isRight)
        {
            answerButtons["ABCD".IndexOf(selected)].GetComponent<Image>().color = Color.red;
        }
        answerContinueButton.SetActive(true);
    }
}
