/*
 * Stand-in for the Unity engine's player loop (not the engine itself). MonoBehaviour messages are
 * found by name, private and inherited ones too, and sent as Unity sends them: Awake and OnEnable
 * when an object becomes active, Start before its first Update, Update every frame, coroutines
 * after Update, then tweens, then the frame's destroys. The host (the example and the tests) builds
 * a scene between BeginScene and EndScene, steps frames, taps objects, presses keys and destroys
 * the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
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
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        double wakeAt;
        long wakeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => Engine.frame >= wakeFrame && Engine.time >= wakeAt - 1e-6;

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            wakeFrame = Engine.frame + 1;
            // In this stub, a yielded Coroutine or any other value resumes the routine on the next
            // frame, unlike Unity, which waits for a yielded Coroutine to finish.
            wakeAt = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static GameObject mouseDownTarget, mouseUpTarget;

        internal static long frame;
        internal static double time;
        internal static bool loading;
        internal static bool pointerOverUI;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;

        /// <summary>Exceptions thrown by the game's messages and coroutines, logged as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IEnumerable<GameObject> Objects => objects.ToArray();
        public static bool QuitRequested { get; internal set; }
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        /// <summary>The frame step that taps and key presses use.</summary>
        public static float FrameTime = 0.005f;

        public static void BeginScene() { loading = true; }

        /// <summary>Ends the scene's loading: every active object gets Awake and OnEnable.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mono) Activate(mono);
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            for (int i = 0; i < go.transform.childCount; i++) MakePrefab(go.transform.GetChild(i).gameObject);
        }

        public static void SetPointerOverUI(bool over) { pointerOverUI = over; }

        /// <summary>Runs frames of deltaTime seconds for the given time.</summary>
        public static void Run(float seconds, float deltaTime)
        {
            long frames = (long)Math.Round(seconds / deltaTime);
            for (long i = 0; i < frames && !QuitRequested; i++) Step(deltaTime);
        }

        /// <summary>A short tap on the collider under an object: press in one frame, release in the next.</summary>
        public static void Tap(GameObject go)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
            Input.mousePosition = screen;
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenPointToRay(screen).origin, Vector2.zero);
            GameObject target = hit ? hit.collider.gameObject : null;
            mouseDown = true;
            mouseDownTarget = target;
            Step(FrameTime);
            mouseUpTarget = target;
            Step(FrameTime);
        }

        /// <summary>Holds a key down for one frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
            Step(FrameTime);
        }

        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            if (mouseDownTarget != null) { Send(mouseDownTarget, "OnMouseDown"); mouseDownTarget = null; }
            if (mouseUpTarget != null) { Send(mouseUpTarget, "OnMouseUp"); mouseUpTarget = null; }
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && b.live && b.enabled && !b.destroyed)
                {
                    b.started = true;
                    Invoke(b, "Start");
                }
            }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.live && b.enabled && !b.destroyed) Invoke(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(deltaTime);
            foreach (var d in destroys.ToArray())
            {
                if (d.at > time + 1e-6) continue;
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            behaviours.RemoveAll(b => b.destroyed);
            mouseDown = false;
            keys.Clear();
            PlayerPrefs.Flush();
        }

        /// <summary>Destroys the whole scene and what runs in it, as loading another scene does.</summary>
        public static void DestroyScene()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            DG.Tweening.DOTween.KillAll();
            keys.Clear();
            mouseDown = false;
            mouseDownTarget = mouseUpTarget = null;
            pointerOverUI = false;
            QuitRequested = false;
            AudioListener.pause = false;
            Camera.current = null;
            Exceptions.Clear();
            PlayerPrefs.Flush();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (loading || b.live || b.destroyed || b.gameObject.isPrefab) return;
            b.live = true;
            if (!behaviours.Contains(b)) behaviours.Add(b);
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            if (b.enabled && b.live) Invoke(b, "OnEnable");
        }

        internal static void ActivateTree(GameObject go)
        {
            if (loading || go.isPrefab || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mono) Activate(mono);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                var child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf) ActivateTree(child);
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.components)
            {
                if (c is MonoBehaviour mono && mono.live)
                {
                    mono.live = false;
                    mono.StopAllCoroutines();
                    if (mono.enabled) Invoke(mono, "OnDisable");
                }
            }
            for (int i = 0; i < go.transform.childCount; i++) DeactivateTree(go.transform.GetChild(i).gameObject);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add((target, time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target == null) return;
            if (target is GameObject go)
            {
                go.transform.SetParent(null);
                DestroyTree(go);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                DestroyComponent(c);
            }
            else target.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) DestroyComponent(c);
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        /// <summary>
        /// Destroying sends neither OnDisable nor OnDestroy in this stub, unlike Unity, which sends
        /// both to scripts that had become active.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mono)
            {
                mono.live = false;
                mono.StopAllCoroutines();
            }
        }

        /// <summary>Sends a message to every script on the object, as Unity's SendMessage does.</summary>
        static void Send(GameObject go, string message)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mono && mono.isActiveAndEnabled) Invoke(mono, message);
        }

        static void Invoke(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            // An IEnumerator Start is called in this stub, but its result is dropped, so its body
            // never runs, unlike Unity, which runs it as a coroutine.
            try { method.Invoke(b, null); }
            catch (Exception e) { Report(e); }
        }
    }
}
