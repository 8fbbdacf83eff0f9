// Stand-in for Unity's engine: the player loop. Not Unity's; the example and the tests call it to lay out
// scenes and run frames. Lifecycle messages are sent by reflection, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;
        // 场景名 -> 布置该场景的代码（由 example 注册）
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<string> errors = new List<string>();
        public static string sceneName;
        internal static string pendingScene;
        internal static bool laying;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static int frame;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // 清空一切，立即载入第一个场景
        public static void Start(string scene)
        {
            foreach (var go in all.ToList()) DestroyNow(go, false);
            all.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); errors.Clear();
            Time.timeScale = 1; Time.time = 0;
            Physics2D.Reset();
            LoadNow(scene);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += FrameTime) Frame();
        }

        public static void Frame()
        {
            if (pendingScene != null) LoadNow(pendingScene);
            Time.deltaTime = FrameTime * Time.timeScale;
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = Behaviours().Where(b => !b.started && b.enabled).ToList();
                if (fresh.Count == 0) break;
                foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
            }
            // Every frame is a fixed 0.02 s scaled by Time.timeScale. FixedUpdate runs once per
            // frame, and only while deltaTime is above zero. Unity instead runs FixedUpdate on its
            // own fixed timestep, zero or more times a frame.
            if (Time.deltaTime > 0)
            {
                foreach (var b in Behaviours().Where(b => b.started && b.enabled).ToList()) Send(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled).ToList()) Send(b, "Update");
            foreach (var a in Live().SelectMany(g => g.GetComponents<Animator>())) a.Advance();
            Time.time += Time.deltaTime;
            foreach (var r in routines.Where(r => r.frame != frame).ToList())
            {
                routines.Remove(r);
                if (Alive(r.owner)) Step(r.owner, r.routine, r.until);
            }
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (Alive(i.owner)) Send(i.owner, i.method);
            }
            Input.EndFrame();
            foreach (var obj in toDestroy.ToList()) DestroyNow(obj, true);
            toDestroy.Clear();
            frame++;
        }

        static bool Alive(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Live() => all.ToList().Where(g => !g.destroyed && g.activeInHierarchy);

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.awoken);

        internal static void LoadNow(string scene)
        {
            pendingScene = null;
            foreach (var go in all.ToList()) if (!go.destroyed && !go.Root().ddol) DestroyNow(go, true);
            sceneName = scene;
            laying = true;
            try { scenes[scene](); } finally { laying = false; }
            foreach (var go in all.ToList()) Wake(go);
            SceneManager.RaiseLoaded(scene);
        }

        // 第一次在层级中激活时调用 Awake
        internal static void Wake(GameObject go)
        {
            if (laying || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
                if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Send(c, "Awake"); }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static void DestroyNow(Object obj, bool notify)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject, notify);
                foreach (var c in go.components.ToList()) DestroyNow(c, notify);
                go.transform.parent?.children.Remove(go.transform);
                all.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (notify && c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void Send(Component target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            // The arguments are passed only when the method takes parameters. An exception thrown
            // inside is caught, logged and kept in errors, a list Unity has no counterpart for.
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                errors.Add(target.GetType().Name + "." + name + ": " + e.InnerException);
                Debug.LogError(errors[errors.Count - 1]);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(owner, routine, 0);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(MonoBehaviour owner, IEnumerator routine, float until)
        {
            if (Time.time < until) { routines.Add((owner, routine, until, -1)); return; }
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add((owner, routine, wait, frame));
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
