// Stand-in for the Unity engine's core (UnityEngine): objects, components, the lifecycle, coroutines,
// frames and scene loading. Unity cannot run here; this small engine of our own runs the game's
// scripts, and the host (example/) builds the scenes in code and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Alive(a) ? a : null, Alive(b) ? b : null);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject or a Component can be copied here, and any other Object type
            // throws, unlike Unity, which can also instantiate other assets such as
            // ScriptableObjects.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, position, rotation);
            // If the source has two components of one type, this returns the copy's first of that
            // type, unlike Unity, which returns the copy of the component passed in.
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
            {
                // Destroying a component here destroys its whole GameObject, unlike Unity, which
                // removes only that component.
                Engine.pendingDestroy.Add((obj as GameObject ?? (obj as Component).gameObject, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return active && !destroyed && (parent is null ? !prefab : parent.gameObject.activeInHierarchy);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            // While a scene is being built, Awake and OnEnable wait until the whole scene exists,
            // unlike Unity, which calls Awake inside AddComponent on an active object.
            if (!Engine.building && activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.activeInHierarchy ? child.gameObject.GetComponentInChildren<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (!Engine.building && was != activeInHierarchy)
            {
                Engine.Activation(this, value);
            }
        }

        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                Engine.Send(this, methodName, value, true);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws for a tag
            // missing from the project's tag list.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            // A name holding slashes is compared as a whole here, unlike Unity, which reads it as
            // a path down the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && owner.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null, false);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Engine.Find(GetType(), methodName, value == null ? 0 : 1);
            IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.FindAll(c => ReferenceEquals(c.owner, this) && c.name == methodName).ForEach(c => c.done = true);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.FindAll(c => ReferenceEquals(c.owner, this)).ForEach(c => c.done = true);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: scenes, frames, typed input and what a person would see or
    /// hear (sounds, addresses, ads, scene loads, Debug.Log), gathered in one list.
    /// </summary>
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject target, float at)> pendingDestroy = new List<(GameObject, float)>();
        internal static bool building;
        internal static int frame;
        internal static int pendingLevel = -1;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<string> output = new List<string>();

        public static bool quitRequested;

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Adds a line to what a person would see or hear.</summary>
        public static void Say(string line) { output.Add(line); }

        public static List<string> TakeOutput()
        {
            List<string> lines = new List<string>(output);
            output.Clear();
            return lines;
        }

        /// <summary>A GameObject kept out of play until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Every object in play, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

        /// <summary>Forgets every object, saved key and stand-in state, as a fresh start of the app.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            output.Clear();
            pendingLevel = -1;
            quitRequested = false;
            Application.loadedLevel = 0;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Social.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            UnityEngine.Purchasing.UnityPurchasing.payNext = false;
        }

        /// <summary>Runs one frame of FrameStep unscaled seconds.</summary>
        public static void Step()
        {
            frame++;
            // Every frame lasts exactly FrameStep of unscaled time, unlike Unity, whose frame time
            // varies with how long each frame takes.
            Time.Advance(FrameStep);
            List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
            List<Component> all = live.SelectMany(o => o.components).ToList();
            foreach (Component c in all.Where(c => c is MonoBehaviour && c.awoken && !c.started))
            {
                if (Runs(c))
                {
                    c.started = true;
                    Call(c, "Start", null, false);
                }
            }
            // Physics steps exactly once per frame here, unlike Unity, whose fixed step can run
            // zero or several times in a frame.
            Physics2D.Step(live);
            foreach (Component c in all.Where(c => c is MonoBehaviour && c.started))
            {
                if (Runs(c))
                {
                    Call(c, "Update", null, false);
                }
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.steppedFrame < frame && Time.time >= co.resumeAt)
                {
                    Resume(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Animator animator in all.OfType<Animator>())
            {
                if (Runs(animator))
                {
                    animator.Advance();
                }
            }
            Renderer.Watch(all);
            EndOfFrame();
            Input.Clear();
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.owner.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static void EndOfFrame()
        {
            foreach (var pending in pendingDestroy.Where(p => p.at <= Time.time).ToList())
            {
                pendingDestroy.Remove(pending);
                DestroyNow(pending.target);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject go in objects.Where(o => o.transform.parentTransform is null && !o.kept).ToList())
                {
                    DestroyNow(go);
                }
                Say("scene loaded: " + level);
                Application.loadedLevel = level;
                building = true;
                int first = objects.Count;
                // A level with no registered builder throws KeyNotFoundException out of Step after
                // the old scene's objects are gone, unlike Unity, which logs an error and keeps
                // the current scene.
                scenes[level]();
                building = false;
                foreach (GameObject go in objects.Skip(first).ToList())
                {
                    foreach (Component c in go.components.ToList())
                    {
                        if (!c.awoken && go.activeInHierarchy)
                        {
                            Wake(c);
                        }
                    }
                }
                EndOfFrame();
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Activation(go, false);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components.Where(c => c.awoken))
            {
                Call(c, "OnDestroy", null, false);
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parentTransform?.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null, false);
            }
            if (!(c is Behaviour b) || b.enabled)
            {
                Call(c, "OnEnable", null, false);
            }
        }

        /// <summary>An object and its children come into play or leave it.</summary>
        internal static void Activation(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed || go.activeInHierarchy != on)
                {
                    continue;
                }
                if (on)
                {
                    Wake(c);
                }
                else
                {
                    if (c is MonoBehaviour m)
                    {
                        m.StopAllCoroutines();
                    }
                    if (!(c is Behaviour b) || b.enabled)
                    {
                        Call(c, "OnDisable", null, false);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activation(child.gameObject, on);
                }
            }
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map, null);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        else if (value is Object[] array && array.Any(e => !(e is null) && map.ContainsKey(e)))
                        {
                            Array remapped = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                remapped.SetValue(!(array[i] is null) && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
                            }
                            f.SetValue(c, remapped);
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building && copy.activeInHierarchy)
            {
                Activation(copy, true);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.ShallowCopy();
                k.awoken = k.started = false;
                copy.Attach(k);
                map[c] = k;
                (k as Animator)?.Restart();
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map, copy.transform);
            }
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            co.steppedFrame = frame;
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                }
                else if (co.routine.Current is WaitForSeconds wait)
                {
                    co.resumeAt = Time.time + wait.seconds;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Report(e);
            }
        }

        /// <summary>
        /// Finds a method by name, private or public, on the most derived class that declares it,
        /// preferring the one with the given number of parameters.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, int arity)
        {
            if (!methods.TryGetValue((type, name, arity), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                    found = declared.FirstOrDefault(m => m.GetParameters().Length == arity) ?? declared.FirstOrDefault();
                }
                methods[(type, name, arity)] = found;
            }
            return found;
        }

        /// <summary>Calls the method on the component; one that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Component c, string name, object arg, bool startRoutines)
        {
            MethodInfo method = Find(c.GetType(), name, arg == null ? 0 : 1);
            if (method == null)
            {
                return false;
            }
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { arg };
                object result = method.Invoke(c, args);
                if (startRoutines && result is IEnumerator routine)
                {
                    StartCoroutine((MonoBehaviour)c, routine, name);
                }
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.OfType<MonoBehaviour>().ToList())
            {
                received |= !c.destroyed && Call(c, name, arg, true);
            }
            if (!received && requireReceiver)
            {
                Debug.Log("error: " + name + " has no receiver on " + go.name);
            }
        }

        static void Report(Exception e)
        {
            Say("error: " + e.GetType().Name + ": " + e.Message + " at " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = unscaledDeltaTime = 0;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void Quit()
        {
            Engine.quitRequested = true;
            Engine.Say("application quit");
        }

        /// <summary>
        /// Opens nothing and only records the address, unlike Unity, which hands it to the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Say("open url: " + url); }
    }

    /// <summary>Saved data, kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
        /// <summary>
        /// Writes nothing to disk, unlike Unity, which saves the preferences there.
        /// </summary>
        public static void Save() { }
    }

    public enum KeyCode { Space, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can read as pressed here, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>Host: a tap at a screen point during the next frame.</summary>
        public static void Tap(float x, float y)
        {
            mouseDown = true;
            mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>Host: a key pressed during the next frame.</summary>
        public static void Press(KeyCode key) { keys.Add(key); }

        internal static void Clear()
        {
            keys.Clear();
            mouseDown = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1920 by 1080 here, unlike Unity, which reports the real
        /// screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        /// <summary>The game runs here as a release build, as players have it.</summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Engine.Say("log: " + message); }

        /// <summary>Draws nothing: there is no screen.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
    }
}
