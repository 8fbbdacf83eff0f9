// The example program: starts the game at StartScene on the stand-in engine and reads the player's
// commands (click NAME, wait SECONDS, drag DX DY, look) from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    // 设置设备，载入 StartScene；prefsPath 是存档文件
    public static void Start(string prefsPath)
    {
        Screen.width = 640;
        Screen.height = 1136;
        Application.platform = RuntimePlatform.WindowsPlayer;
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Application.internetReachability = NetworkReachability.NotReachable;
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "src/Assets/Resources"))) dir = Path.GetDirectoryName(dir);
        Resources.root = Path.Combine(dir, "src/Assets/Resources");
        PlayerPrefs.path = prefsPath;
        Scenes.Register();
        // EngineLoop.Start loads the scene at once. The Frame after it sends Start to the new
        // behaviours and then one Update, so the first command meets a started scene.
        EngineLoop.Start("StartScene");
        EngineLoop.Frame();
    }

    // 点击名为 name（或 a/b 路径）的激活且可用的按钮
    public static bool Click(string name)
    {
        // GameObject.Find takes a plain name or an a/b path and returns only objects active in the
        // hierarchy. A missing object gives null here, and that is reported like a disabled
        // button.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null || !button.enabled)
        {
            Console.WriteLine("no button to click: " + name);
            return false;
        }
        button.onClick.Invoke();
        // One frame follows the handler, so its effects are taken up before the next command.
        // EngineLoop.Frame loads any pending scene first and starts new behaviours.
        EngineLoop.Frame();
        return true;
    }

    /// <summary>
    /// EngineLoop.Run counts in 0.02 s frames with a small tolerance. Wait(1) runs 50 frames,
    /// Wait(0.03) runs 2 (t = 0 and t = 0.02), Wait(0.01) runs 1, and Wait(0) runs none.
    /// </summary>
    public static void Wait(float seconds) => EngineLoop.Run(seconds);

    // 用鼠标拖动 dx, dy 像素
    public static void Drag(float dx, float dy)
    {
        // Press, move and release each take their own frame. Input.EndFrame clears mouseDown and
        // mouseUp after every frame, so each is seen only once. On the 640×1136 screen, drag 100
        // 50 goes from (320, 568) to (420, 618).
        Vector3 from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.mousePosition = from;
        Input.mouseDown = true;
        EngineLoop.Frame();
        Input.mousePosition = from + new Vector3(dx, dy, 0);
        EngineLoop.Frame();
        Input.mouseUp = true;
        EngineLoop.Frame();
    }

    // 画面上的文字、图片、滑条和按钮
    public static string Look()
    {
        var sb = new StringBuilder("scene: " + EngineLoop.sceneName + "\n");
        foreach (var go in SceneManager.GetActiveScene().GetRootGameObjects()) Describe(go, 1, sb);
        return sb.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder sb)
    {
        // Tests activeSelf only, and returning here skips the whole subtree below an inactive
        // object.
        if (!go.activeSelf) return;
        string line = "";
        Image image = go.GetComponent<Image>();
        // Colour is printed only when it isn't white, and fill only when below 1, as ", fill
        // 0.50".
        if (image && image.enabled) line += $" image[{image.sprite?.name}{(image.color == Color.white ? "" : ", " + image.color)}{(image.fillAmount < 1 ? $", fill {image.fillAmount:F2}" : "")}]";
        Text text = go.GetComponent<Text>();
        if (text && text.enabled) line += $" \"{text.text}\"";
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite) line += $" sprite[{sprite.sprite?.name}]";
        Slider slider = go.GetComponent<Slider>();
        if (slider) line += $" slider {slider.value:F2}";
        Button button = go.GetComponent<Button>();
        if (button) line += button.enabled ? " (button)" : " (button, disabled)";
        if (line != "" && go.transform.localPosition != Vector3.zero) line += " at " + go.transform.localPosition;
        // Objects with nothing to show are still printed when they have children, so the tree
        // keeps its shape. Indent is two spaces per depth, and roots start at depth 1.
        if (line != "" || go.transform.childCount > 0) sb.Append(new string(' ', depth * 2) + go.name + line + "\n");
        for (int i = 0; i < go.transform.childCount; i++) Describe(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // 执行一行命令
    public static void Run(string line)
    {
        // Splitting into at most two pieces keeps a click name with spaces whole. drag splits its
        // rest again, so "drag 1  2" with two spaces gives three pieces and fails the pattern.
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            // When a guard fails, the switch finds no other match and falls to default, which
            // prints the usage line. "click" with no name or "wait x" do nothing else.
            case "click" when words.Length == 2: Click(words[1]); break;
            case "wait" when words.Length == 2 && Number(words[1], out float seconds): Wait(seconds); break;
            case "drag" when words.Length == 2 && words[1].Split(' ') is [var dx, var dy] && Number(dx, out float x) && Number(dy, out float y):
                Drag(x, y);
                break;
            case "look": Console.Write(Look()); break;
            case "": break;
            default: Console.WriteLine("commands: click NAME, wait SECONDS, drag DX DY, look"); break;
        }
    }
}

static class Program
{
    static void Main()
    {
        // Saves go to one fixed file in the temp folder, so separate runs share the same saved
        // progress.
        Game.Start(Path.Combine(Path.GetTempPath(), "zhubaba.prefs.json"));
        string line;
        while ((line = Console.ReadLine()) != null) Game.Run(line);
    }
}
