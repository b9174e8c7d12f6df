// Stand-in for the Unity player loop, and the stand-in's own host API for the player and the tests:
// scenes, frames, time, taps, keys and the screen printed as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The seconds that Time.time grows by each frame.</summary>
        public const float Step = 0.02f;

        /// <summary>Every Debug.Log line and every exception a script threw, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static double now;
        internal static KeyCode key;
        internal static string activeScene, pendingScene;
        static long frame;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public long frame;
            public double time;
        }

        /// <summary>Registers a scene's builder; the build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static string SceneName(int index) => scenes[index].name;

        /// <summary>Destroys every object, kept ones too, and builds the scene, as a fresh start does.</summary>
        public static void Start(string scene)
        {
            if (!scenes.Exists(s => s.name == scene)) throw new ArgumentException("no scene named " + scene);
            foreach (var root in roots.ToList()) root.gameObject.Kill();
            routines.Clear();
            iTween.tweens.Clear();
            Build(scene);
        }

        static void Build(string scene)
        {
            activeScene = scene;
            scenes.Find(s => s.name == scene).build();
        }

        /// <summary>One frame: Start, Update, due coroutines, tweens, then a pending scene load.</summary>
        public static void Frame() => Frame(null);

        /// <summary>A frame whose input (a tap) the event system hands on after Start, before Update.</summary>
        static void Frame(Action input)
        {
            frame++;
            now = frame * (double)Step;
            foreach (var b in behaviours.ToList())
                if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            input?.Invoke();
            foreach (var b in behaviours.ToList())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (frame >= r.frame && now >= r.time) Advance(r);
            iTween.Advance(now);
            key = KeyCode.None;
            if (pendingScene != null)
            {
                foreach (var root in roots.ToList())
                    if (!root.gameObject.kept) root.gameObject.Kill();
                var scene = pendingScene;
                pendingScene = null;
                Build(scene);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Runs frames until the given seconds have passed, at least one.</summary>
        public static void Wait(float seconds)
        {
            var end = now + seconds - 1e-6;
            do Frame(); while (now < end);
        }

        public static void Press(KeyCode pressed)
        {
            key = pressed;
            Frame();
        }

        /// <summary>
        /// Runs a frame that taps where the object at the path is drawn. The tap reaches the receiver
        /// drawn last at that spot; it returns that receiver, or null when none took it.
        /// </summary>
        public static GameObject Tap(string path)
        {
            GameObject hit = null;
            Frame(() => hit = Deliver(path));
            return hit;
        }

        static GameObject Deliver(string path)
        {
            var target = At(path);
            GameObject hit = null;
            if (target is not null && Shown(target))
            {
                var spot = target.transform.position;
                foreach (var g in Tree())
                {
                    var p = g.transform.position;
                    if (Math.Abs(p.x - spot.x) < 0.5f && Math.Abs(p.y - spot.y) < 0.5f && Shown(g)
                        && (g.GetComponent<Button>() is not null || g.GetComponent<IPointerClickHandler>() is not null))
                        hit = g;
                }
            }
            var button = hit?.GetComponent<Button>();
            if (button is not null && !button.interactable) hit = null;
            else if (button is not null) Guard(button.onClick.Invoke);
            else if (hit is not null) Guard(() => hit.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData()));
            return hit;
        }

        /// <summary>The object at a path of names from a root, such as "Canvas/Layer3/5", or null.</summary>
        public static GameObject At(string path)
        {
            var names = path.Trim('/').Split('/');
            var t = roots.FirstOrDefault(r => r.name == names[0]);
            for (int i = 1; t is not null && i < names.Length; i++) t = t.Find(names[i]);
            return t?.gameObject;
        }

        /// <summary>
        /// One line per object on screen, in draw order, indented by depth: name, world position and
        /// what its components show.
        /// </summary>
        public static string Screen(string path = null)
        {
            var text = new StringBuilder();
            void Print(Transform t, int depth)
            {
                if (!Visible(t)) return;
                var p = t.position;
                text.Append(' ', depth * 2).Append(t.name).Append(" (").Append(Number(p.x)).Append(", ").Append(Number(p.y)).Append(')');
                foreach (var c in t.gameObject.components)
                    if (c.Describe() is string shown) text.Append(' ').Append(shown);
                text.AppendLine();
                foreach (var child in t.children) Print(child, depth + 1);
            }
            var start = path == null ? null : At(path);
            if (path == null) foreach (var root in roots) Print(root, 0);
            else if (start is not null && Shown(start)) Print(start.transform, 0);
            return text.ToString();
        }

        internal static string Number(float v) => (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);

        internal static string Label(string text, Color color) =>
            "\"" + text + "\"" + (color.Equals(Color.white) ? "" : " " + color);

        static bool Visible(Transform t) => t.gameObject.active && t.localScale.x != 0 && t.localScale.y != 0;

        static bool Shown(GameObject g)
        {
            for (var t = g.transform; t is not null; t = t.parent)
                if (!Visible(t)) return false;
            return true;
        }

        /// <summary>Every object, shown or not, in draw order: depth first, siblings in order.</summary>
        internal static List<GameObject> Tree(Transform top = null)
        {
            var all = new List<GameObject>();
            void Walk(Transform t)
            {
                all.Add(t.gameObject);
                foreach (var child in t.children) Walk(child);
            }
            foreach (var root in top is null ? roots.ToList() : new List<Transform> { top }) Walk(root);
            return all;
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            Call(c, "Awake");
        }

        static void Call(Component c, string method)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, method), out var m))
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Guard(() => m.Invoke(c, null));
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.steps.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame + 1;
            r.time = r.steps.Current is WaitForSeconds wait ? now + wait.seconds - 1e-6 : 0;
        }

        /// <summary>Runs a script's code; an exception is logged, as Unity does, and the loop goes on.</summary>
        static void Guard(Action code)
        {
            try
            {
                code();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Log.Add(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
