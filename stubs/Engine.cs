// Stand-in for the Unity player loop, the event system and the renderer: the host's part that the
// start calls. It runs frames, presses the mouse button or a key for one frame, clicks objects by
// their IPointerClickHandler components and lists what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static double time;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static bool started;

        /// <summary>
        /// Forgets the scene, as when another scene is loaded.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            invokes.Clear();
            behaviours.Clear();
            coroutines.Clear();
            DOTween.running.Clear();
            time = 0;
            started = false;
        }

        /// <summary>
        /// The first frame wakes the objects made before it, as a loaded scene does: Awake and
        /// OnEnable for all in creation order, before any Start. Then Start before each object's
        /// first Update, Update, the due Invokes, the tweens, and the coroutines waiting for the
        /// end of the frame.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (!started)
            {
                started = true;
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                    Enable(behaviour);
            }
            Time.deltaTime = seconds;
            time += seconds;

            MonoBehaviour[] running = behaviours.Where(x => x.awoken && x.enabled && x.gameObject.activeInHierarchy).ToArray();
            foreach (MonoBehaviour behaviour in running.Where(x => !x.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in running)
                Send(behaviour, "Update");

            // A small margin, so that ten frames of 0.1 s reach an Invoke due after 1 s.
            foreach (Invocation due in invokes.Where(x => x.time <= time + 1e-4).OrderBy(x => x.time).ToArray())
            {
                if (invokes.Remove(due))
                    Send(due.target, due.method);
            }

            foreach (Tweener tween in DOTween.running.ToArray())
            {
                if (!tween.Step(seconds))
                    DOTween.running.Remove(tween);
            }

            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!Step(routine))
                    coroutines.Remove(routine);
            }
        }

        /// <summary>
        /// A press frame in which GetMouseButtonDown(0) is true, then a release frame that starts
        /// with OnPointerClick on the target's handlers. Null presses on empty space. False when
        /// the target takes no click: inactive, its Graphic not a raycast target, or a CanvasGroup
        /// on it or above it blocking raycasts.
        /// </summary>
        public static bool Click(GameObject target, float seconds)
        {
            bool taken = target != null && TakesClicks(target);
            Input.mouseDown = true;
            Frame(seconds);
            Input.mouseDown = false;
            if (taken)
            {
                foreach (IPointerClickHandler handler in target.components.OfType<IPointerClickHandler>().ToArray())
                    Guard(() => handler.OnPointerClick(new PointerEventData()));
            }
            Frame(seconds);
            return taken;
        }

        public static void PressKey(KeyCode key, float seconds)
        {
            Input.keyDown = key;
            Frame(seconds);
            Input.keyDown = KeyCode.None;
        }

        /// <summary>
        /// The first object of that name in tree order that is active, else the first one.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject go in SceneObjects(false).Where(x => x.name == name))
            {
                if (go.activeInHierarchy)
                    return go;
                found = found ?? go;
            }
            return found;
        }

        /// <summary>
        /// One line per shown Text (name: text) and per shown Image (name, colour, sprite, size and
        /// position), in tree order. Shown means active, with its colour's alpha above 0 and every
        /// CanvasGroup on it or above it at an alpha above 0.
        /// </summary>
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (Transform root in roots.ToArray())
                Draw(root, lines);
            return lines;
        }

        static void Draw(Transform transform, List<string> lines)
        {
            GameObject go = transform.gameObject;
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (!go.activeSelf || (group != null && group.alpha <= 0f))
                return;

            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic is Text text && text.color.a > 0f && !string.IsNullOrEmpty(text.text))
            {
                lines.Add(go.name + ": " + text.text);
            }
            else if (graphic is Image image && image.color.a > 0f)
            {
                var rect = (RectTransform)transform;
                Outline outline = go.GetComponent<Outline>();
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}: image {1}, sprite {2}, {3:0.##}x{4:0.##} at ({5:0.##}, {6:0.##}){7}",
                    go.name, image.color, image.sprite == null ? "none" : image.sprite.name,
                    rect.sizeDelta.x, rect.sizeDelta.y, rect.anchoredPosition.x, rect.anchoredPosition.y,
                    outline != null && outline.enabled ? ", outlined" : ""));
            }

            foreach (Transform child in transform.children.ToArray())
                Draw(child, lines);
        }

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            return Walk(roots, activeOnly);
        }

        static IEnumerable<GameObject> Walk(List<Transform> level, bool activeOnly)
        {
            foreach (Transform transform in level.ToArray())
            {
                if (activeOnly && !transform.gameObject.activeSelf)
                    continue;
                yield return transform.gameObject;
                foreach (GameObject go in Walk(transform.children, activeOnly))
                    yield return go;
            }
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviour.awoken = false;
            behaviour.started = false;
            behaviours.Add(behaviour);
            Enable(behaviour);
        }

        /// <summary>
        /// After the first frame, an object that becomes active wakes at once.
        /// </summary>
        internal static void EnableTree(GameObject root)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                for (Transform t = behaviour.transform; t != null; t = t.parent)
                {
                    if (t == root.transform)
                    {
                        Enable(behaviour);
                        break;
                    }
                }
            }
        }

        static void Enable(MonoBehaviour behaviour)
        {
            if (!started || !behaviour.gameObject.activeInHierarchy || !InScene(behaviour.gameObject))
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Send(behaviour, "OnEnable");
        }

        static bool InScene(GameObject go)
        {
            Transform root = go.transform;
            while (root.parent != null)
                root = root.parent;
            return !root.gameObject.isPrefab;
        }

        static bool TakesClicks(GameObject go)
        {
            if (!go.activeInHierarchy || !InScene(go))
                return false;
            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic != null && !graphic.raycastTarget)
                return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Calls the most derived method of that name with no parameter, whatever its access.
        /// </summary>
        static void Send(MonoBehaviour target, string method)
        {
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    Guard(() => info.Invoke(target, null));
                    return;
                }
            }
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>
        /// Runs at once up to the first yield; each yield waits for the end of a frame.
        /// </summary>
        internal static void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine))
                coroutines.Add(routine);
        }

        static bool Step(IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            return more;
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var clones = new List<Component>();
            GameObject copy = CopyTree(source, copies, clones);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);

            foreach (Component clone in clones)
                Repoint(clone, copies);
            foreach (MonoBehaviour behaviour in clones.OfType<MonoBehaviour>())
                Add(behaviour);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies, List<Component> clones)
        {
            var copy = new GameObject(source.name);
            copy.active = source.active;
            copies[source] = copy;
            copies[source.transform] = copy.transform;

            var from = (RectTransform)source.transform;
            var to = (RectTransform)copy.transform;
            to.localScale = from.localScale;
            to.anchoredPosition = from.anchoredPosition;
            to.sizeDelta = from.sizeDelta;

            foreach (Component component in source.components.Skip(1))
            {
                var clone = (Component)component.Clone();
                copy.components.Add(clone);
                copies[component] = clone;
                clones.Add(clone);
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, copies, clones).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>
        /// Every field, private and base-class ones included, that points inside the original tree
        /// is pointed at the copy.
        /// </summary>
        static void Repoint(Component clone, Dictionary<Object, Object> copies)
        {
            for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(clone) is Object value && copies.TryGetValue(value, out Object copy))
                        field.SetValue(clone, copy);
                }
            }
        }
    }
}
