// Stand-in for Unity's player loop (UnityEngine): frames of a fixed step, script messages, coroutines, Invoke, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FixedStep = 0.02f;
        internal static bool inFrame;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        public static int FrameCount { get; private set; }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FixedStep); i > 0 && !Application.quitRequested; i--) Step();
        }

        public static void Step()
        {
            inFrame = true;
            try
            {
                FrameCount++;
                Time.BeginFrame(FixedStep);
                Input.BeginFrame();
                World.Flush();
                foreach (MonoBehaviour mb in Behaviours().Where(m => !m.started && !World.MarkedForDestroy(m.gameObject)))
                {
                    if (!Runs(mb)) continue;
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
                fixedTime += Time.deltaTime;
                while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f)
                {
                    fixedTime -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Send(mb, "FixedUpdate");
                    Time.inFixedStep = false;
                    Physics2D.Simulate();
                }
                foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Send(mb, "Update");
                RunCoroutines();
                foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
                {
                    invokes.Remove(inv);
                    if (!inv.owner.destroyed) Send(inv.owner, inv.method);
                }
                foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Send(mb, "LateUpdate");
                World.ProcessDestroys();
                Input.EndFrame();
                SceneManagement.SceneManager.LoadPending();
            }
            finally { inFrame = false; }
        }

        public static void Reset()
        {
            World.DestroyAll(_ => true);
            World.gameObjects.Clear();
            World.components.Clear();
            World.pendingAwake.Clear();
            World.pendingDestroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            fixedTime = 0;
            FrameCount = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.Reset();
            LayerMask.Reset();
            SceneManagement.SceneManager.Reset();
            Application.quitRequested = false;
            Screen.fullScreen = true;
        }

        static List<MonoBehaviour> Behaviours() => World.components.OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour mb) => mb.awoken && mb.enabled && !mb.destroyed && !mb.gameObject.IsAsset && mb.gameObject.activeInHierarchy;

        // Drops what belongs to destroyed objects.
        internal static void Forget()
        {
            World.gameObjects.RemoveAll(g => g.destroyed);
            World.components.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // Calls a script message by name, public or private, as Unity does; an exception is logged and the game goes on.
        internal static object Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), message, args.Length);
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (where != null ? " " + where : ""));
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return messages[(type, name)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine = null)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (routine == null || c.routine == routine))) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = FrameCount;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                LogException(e);
                return;
            }
            c.waitingFor = c.routine.Current;
            if (c.waitingFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (c.waitingFor is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested);
        }

        static bool Ready(Coroutine c)
        {
            bool nextFrame = c.lastFrame < FrameCount;
            switch (c.waitingFor)
            {
                case Coroutine inner: return inner.done;
                case WaitForSeconds _: return nextFrame && Time.time >= c.resumeAt - 1e-5f;
                case AsyncOperation op: return nextFrame && op.isDone;
                default: return nextFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone is imitated; Unity's AsyncOperation also offers progress, priority and
        /// allowSceneActivation.
        /// </summary>
        public bool isDone { get; protected set; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static bool inFixedStep;
        static float frameDelta;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// In this stub deltaTime is the fixed 0.02 step times timeScale rather than a measured
        /// frame time as in Unity; inside FixedUpdate it gives fixedDeltaTime, as Unity does.
        /// </summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta * timeScale;
        /// <summary>
        /// Here unscaledDeltaTime is always the 0.02 step, where Unity measures real time, so a
        /// one-second MusicManager fade takes about 50 frames whatever the speed of the machine.
        /// </summary>
        public static float unscaledDeltaTime => frameDelta;
        /// <summary>
        /// Here time does not switch to fixed time during FixedUpdate, unlike Unity, where
        /// Time.time read inside FixedUpdate gives Time.fixedTime.
        /// </summary>
        public static float time { get; private set; }

        internal static void BeginFrame(float step)
        {
            frameDelta = step;
            time += step * timeScale;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            frameDelta = 0f;
            time = 0f;
        }
    }
}
