// Stand-in for Unity's engine: the device (Application, Input, Camera) and the audio, animator and
// sprite components. Not Unity: the example sets the device; a sound that starts writes a console line;
// an animator plays no frames, only its clip's end event.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { ChineseSimplified, English }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // 本帧按下 / 抬起鼠标左键（由 example 设置，帧末清除）
        public static bool mouseDown, mouseUp;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        internal static void EndFrame() => mouseDown = mouseUp = false;
    }

    public class Camera : Behaviour
    {
        // 正交相机：屏幕宽度对应 5 个世界单位，中心在原点
        public static Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 5f / Screen.width;
            return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying) Console.WriteLine($"♪ {clip.name}{(loop ? " (loop)" : "")}");
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) Console.WriteLine("♪ " + oneShot.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;

        // Not Unity's API: the one clip the example gives an object, clipLength seconds of scaled time,
        // whose end event (an animation event in Unity) sends endEvent to the object's scripts.
        public float clipLength;
        public string endEvent;
        float played;
        internal void Advance()
        {
            if (endEvent == null || played >= clipLength) return;
            played += Time.deltaTime;
            if (played >= clipLength)
                foreach (var script in GetComponents<MonoBehaviour>()) EngineLoop.Send(script, endEvent);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
