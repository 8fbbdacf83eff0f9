// Stand-in for Unity's engine: UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement and the
// Unity ad service (UnityEngine.Advertisements). Not Unity. There is no ad network here: no ad is ever
// ready unless a test's own call makes it so.
using System;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public void SetNativeSize() { /* 替身没有布局，图片大小无关紧要 */ }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public SpriteState spriteState;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        /// <summary>
        /// Returns every live root object whatever this scene's name, while Unity returns only the
        /// roots of that scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            EngineLoop.all.Where(g => !g.destroyed && g.transform.parent == null).ToArray();
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        // "Scenes/LevelScene" 指的是 LevelScene；下一帧开始时载入
        public static void LoadScene(string path) => EngineLoop.pendingScene = path.Substring(path.LastIndexOf('/') + 1);
        public static void LoadSceneAsync(string path) => LoadScene(path);
        public static Scene GetActiveScene() => new Scene { name = EngineLoop.sceneName };
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        // 只有测试自己的调用能让广告就绪
        public static void SetReadyForTest(bool isReady) => ready = isReady;
        public static bool IsReady() => ready;
        public static void Show(ShowOptions options)
        {
            // A ready ad reports Finished at once, inside Show, while Unity reports the result
            // after the viewer closes the ad.
            if (ready) options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
