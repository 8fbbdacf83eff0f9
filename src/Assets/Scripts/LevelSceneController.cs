/*
 * The level-select map. Dragging pans the map inside fixed limits, and the center button puts it
 * back at its start position. Start shows only the level buttons that the saved progress allows
 * and points at the current level. Level buttons open the pre-level or after-level story, and Back
 * returns to StartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSceneController : MonoBehaviour
{
    public Button[] levelButtons;

    public Sprite redButtonNormalSprite;
    public Sprite redButtonPressedSprite;

    public GameObject p_map;
    public GameObject pointerObj;
    bool isPressedMouse = false;
    Vector3 lastMousePosition = Vector3.zero;



    // Use this for initialization
    void Start()
    {
        layoutMap();
        //排序Button
        LayoutButton();

    }

    // Update is called once per frame
    void Update()
    {
        //电脑测试
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
        {
            //used for LevelMove
            bool pressed = Input.GetMouseButtonDown(0);
            bool released = Input.GetMouseButtonUp(0);
            Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // A press stores the start point. While the button is held, each frame's world-space
            // delta goes to DeltaMove and becomes the new reference.
            if (pressed)
            {
                isPressedMouse = true;
                lastMousePosition = v3;
            }
            else if (released)
            {
                isPressedMouse = false;
            }
            if (isPressedMouse)
            {
                Vector3 deltaMove = v3 - lastMousePosition;
                lastMousePosition = v3;
                DeltaMove(deltaMove);
            }
        }
        //手机
        else if (UnityEngine.Application.platform == RuntimePlatform.Android ||UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // lastMousePosition is updated on every frame with a touch, including Began, so the
            // first Moved delta is measured from the touch-down point. On any other platform the
            // map does not pan.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                Vector3 v3 = Camera.main.ScreenToWorldPoint(touch.position);

                if (touch.phase == TouchPhase.Moved)
                {
                    Vector3 deltaMove = v3 - lastMousePosition;
                    DeltaMove(deltaMove);
                }
                lastMousePosition = v3;
            }
        }

    }

    private void DeltaMove(Vector3 deltaMove)
    {
        // Example at 1280x720: zoomSpeed 0.5, so each world unit of drag moves 256*0.5 = 128. The
        // limits are upLimit = (1381.5 - 360)/2 = 510.75 and widthLimit = (2064 - 640)/2 = 712.
        // Each axis moves only if the resulting local coordinate stays within plus or minus its
        // limit; a step that would cross the limit is dropped whole rather than clamped.
        float zoomSpeed = 640f / Screen.width;

        float moveSpeedX = ((float)Screen.width / 5) * deltaMove.x * zoomSpeed;
        float moveSpeedY = ((float)Screen.width / 5) * deltaMove.y * zoomSpeed;

        float distX = p_map.transform.localPosition.x + moveSpeedX;
        float distY = p_map.transform.localPosition.y + moveSpeedY;

        float maxHeight = 1381.5f;
        float maxWidth = 2064f;

        float upLimit = (maxHeight - Screen.height * zoomSpeed) / 2;
        float widthLimit = (maxWidth - 640) / 2;

        //先实现Y轴方向的移动，否则头会跑出去
        if (distY <= upLimit && distY >= -1 * upLimit)
        {
            p_map.transform.position += new Vector3(0, moveSpeedY, 0);
        }

        if (distX <= widthLimit && distX >= -1 * widthLimit)
        {

            p_map.transform.position += new Vector3(moveSpeedX, 0, 0);
        }

    }

    public void centerButtonClicked()
    {
        layoutMap();
    }

    private void layoutMap()
    {
        ///zoomSpeed是转换成的像素点
        float zoomSpeed = 640f / Screen.width;

        float maxHeight = 1381.5f;

        float upLimit = (maxHeight - Screen.height * zoomSpeed) / 2;

        // The map starts at x 157 with y at the lower bound -upLimit; at 1280x720 that is y =
        // -510.75.
        p_map.transform.localPosition = new Vector3(157,-1 * upLimit,0);
        

    }
    private void LayoutButton()
    {
        /// 定义所有的Levels数量
        int levelsNums = levelButtons.Length;
        // The first level not yet won becomes the current one: it is shown in red with the red
        // pressed sprite, and the pointer moves to it. Won levels are shown and the remaining
        // unwon levels are hidden. If every level is won, none turns red and the pointer stays
        // where it was.
        int playingLevelIndex = -1;


        PlayerData.GetLevelWon(levelsNums - 1);

        for (var i = 0; i < levelsNums; i++)
        {
            bool hasWonEver = PlayerData.GetLevelWon(i);
            //最新的关卡
            if (-1 == playingLevelIndex && !hasWonEver)
            {
                playingLevelIndex = i;
                levelButtons[i].gameObject.SetActive(true);
                //修改button的图片
                levelButtons[i].GetComponent<Image>().sprite = redButtonNormalSprite;
                //background color
                levelButtons[i].GetComponent<Image>().color = Color.red;
                SpriteState ss = new SpriteState();

                ss.pressedSprite = redButtonPressedSprite;

                // 按下时状态
                levelButtons[i].spriteState = ss;
                //修改pointer的位置
                Vector3 buttonPosition = levelButtons[i].transform.position;

                pointerObj.transform.position = new Vector3(buttonPosition.x, buttonPosition.y, buttonPosition.z);
            }
            else
            {
                levelButtons[i].gameObject.SetActive(hasWonEver);
            }
        }
    }

    public void PlayLevel(int levelIndex)
    {

        Debug.Log("the index:" + levelIndex);
        // GoToStory records the level index that GameScene will load later.
        GoToStory.GoToPreLevelStory(levelIndex);

    }
    //用于测试Level结束后的故事
    public void TestPlayAfterLevel(int levelIndex)
    {
        Debug.Log("the index:" + levelIndex);

        GoToStory.GoToAfterLevelStory(levelIndex);

    }

    public void BackToStart()
    {
        // LoadScene finishes after the current frame, so the BGM check below still runs here.
        SceneManager.LoadScene("StartScene");
        bool enabled = PlayerData.GetBGMOn();
        if (enabled)
        {
            BGM_SFX_Controller.GetInstance().playBGM();
        }

    }




}
