// Stand-in for the Unity engine (namespace UnityEngine): only the types and members that src/ and
// the example call. It is not the engine: Engine.cs runs the frames, takes the clicks and lists
// what the screen shows in place of the renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// An active copy of the original's whole object tree under parent; references that
        /// pointed inside the original tree point inside the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent);
        }

        /// <summary>
        /// Nothing here lives outside the managed heap, so there is nothing to free.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                T found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isPrefab;
        internal bool active = true;

        public GameObject(string name) : this(name, false)
        {
        }

        GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            Attach(new RectTransform());
            if (!prefab)
                Engine.roots.Add(transform);
        }

        /// <summary>
        /// A prefab and its children stay out of the scene: never woken, updated, shown or clicked.
        /// Instantiate copies it into the scene.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                Engine.EnableTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.Add(behaviour);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Awake, OnEnable, Start and Update are called by name whatever their access, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Engine.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(x => x.target == this && x.method == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// The local position and size are kept as they are.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
            parentTransform = newParent;
            (newParent == null ? Engine.roots : newParent.children).Add(this);
        }
    }

    /// <summary>
    /// Every GameObject's transform. Anchors are taken as one point and the pivot as the centre,
    /// so rect is sizeDelta around the pivot.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up
        {
            get { return new Vector2(0f, 1f); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        /// <summary>
        /// The name of a named colour, else its channels as Unity prints them.
        /// </summary>
        public override string ToString()
        {
            foreach (var named in new[] { ("green", green), ("red", red), ("white", white), ("grey", grey) })
            {
                if (named.Item2.r == r && named.Item2.g == g && named.Item2.b == b && named.Item2.a == a)
                    return named.Item1;
            }
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// Halves round to the even number, as in Unity: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform
        {
            get { return false; }
        }
    }

    public enum KeyCode { None, S }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>
    /// There is no touch screen; the mouse button and the keys are pressed by Engine.Click and
    /// Engine.PressKey for one frame.
    /// </summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static KeyCode keyDown;

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch();
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    /// <summary>
    /// Loads a Sprite from path + ".png" and a TextAsset from path + ".csv" under folder, the data
    /// folder that the start sets. Null when the file is missing; each file is read once.
    /// </summary>
    public static class Resources
    {
        public static string folder = "Resources";

        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(folder, path) + (typeof(T) == typeof(Sprite) ? ".png" : ".csv");
            if (!loaded.TryGetValue(file, out Object asset))
            {
                if (!File.Exists(file))
                    return null;
                string name = Path.GetFileNameWithoutExtension(file);
                if (typeof(T) == typeof(Sprite))
                    asset = new Sprite { name = name, texture = Texture2D.FromPng(File.ReadAllBytes(file), name) };
                else
                    asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                loaded[file] = asset;
            }
            return asset as T;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode;
    }

    /// <summary>
    /// Real pixels. GetPixel(0, 0) is the bottom-left pixel, and coordinates outside wrap round.
    /// </summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            Reinitialize(width, height);
        }

        public bool Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[Index(x, y)] = color;
        }

        public void Apply()
        {
        }

        int Index(int x, int y)
        {
            return ((y % height + height) % height) * width + (x % width + width) % width;
        }

        internal static Texture2D FromPng(byte[] data, string name)
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            var texture = new Texture2D(image.Width, image.Height) { name = name };
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    // PNG rows run from the top, Unity's from the bottom.
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    texture.SetPixel(x, y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
                }
            }
            return texture;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Stands in for the sound device: Play prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Applies every active AspectRatioFitter.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                UI.AspectRatioFitter fitter = go.GetComponent<UI.AspectRatioFitter>();
                if (fitter != null)
                    fitter.Apply();
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
