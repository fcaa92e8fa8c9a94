// Stand-in for the Unity engine (UnityEngine): only what Sorula's scripts use, behaving as Unity does.
// Host is not Unity's: it is what the host program (the example, the tests) calls to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Host.Copy(original, null);
            copy.name = original.name + "(Clone)";
            Host.Awaken(copy);
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
            }
            Host.kept.Add(go);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                return transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Awaken(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only. Unity's GameObject.Find also takes paths such as
            // "gameMenu/txtBaslik", which find nothing here.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double wakeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Timed on the real-time clock rather than Unity's scaled game time.
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Host.Now + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return _parent; } }
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public void SetParent(Transform p)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            Host.Awaken(gameObject);
        }

        public Transform FindChild(string n)
        {
            // Direct children only, by exact name. Unity's FindChild, like Transform.Find, also
            // follows paths such as "a/b".
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = (rotation * Quaternion.Euler(xAngle, yAngle, zAngle)).normalized;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float d = MathF.PI / 180f * 0.5f;
            Quaternion qx = new Quaternion(MathF.Sin(x * d), 0f, 0f, MathF.Cos(x * d));
            Quaternion qy = new Quaternion(0f, MathF.Sin(y * d), 0f, MathF.Cos(y * d));
            Quaternion qz = new Quaternion(0f, 0f, MathF.Sin(z * d), MathF.Cos(z * d));
            return qy * qx * qz;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public Quaternion normalized
        {
            get
            {
                float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
                return new Quaternion(x / n, y / n, z / n, w / n);
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Keeps only the texture; rect and pivot are dropped, while Unity's sprite stores
            // both.
            return new Sprite { texture = texture };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        /// <summary>
        /// Always false here, even after Play; Unity reports true while a clip plays.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public void Stop() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        // The folder comes from the SORULA_DATA_PATH setting.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SORULA_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "sorula") : path;
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // A real urlencoded POST; HttpClient takes its proxy from http_proxy.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<string> request;

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        private static async Task<string> Send(string url, WWWForm form)
        {
            HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            string body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            }
            return body;
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error
        {
            get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; }
        }

        public string text
        {
            get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; }
        }
    }

    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> kept = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static bool building;
        private static string pendingScene;

        public static string ActiveScene { get; private set; }
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        internal static double Now { get { return clock.Elapsed.TotalSeconds; } }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        // A prefab is an asset: never active, found or woken; Instantiate copies it into the scene.
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            HashSet<GameObject> keep = new HashSet<GameObject>(objects.Where(g => kept.Contains(Root(g))));
            foreach (GameObject go in objects.Where(g => !keep.Contains(g)))
            {
                // No OnDestroy is called here; Unity calls OnDestroy on behaviours when their
                // scene unloads.
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => !c.owner);
            invokes.RemoveAll(i => !i.owner);
            Console.WriteLine(">> sahne: " + name);
            ActiveScene = name;
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToList())
            {
                Awaken(go);
            }
        }

        private static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = original.active;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy. Unity's Instantiate redirects references to objects inside the
                // copied hierarchy to the new copies. Here, cloned fields still point at the
                // original's objects.
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m)
                {
                    m.awoken = false;
                    m.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            if (parent != null) copy.transform.SetParent(parent);
            return copy;
        }

        // Awake, once, for each behaviour of an object that is active in the hierarchy, and of its children.
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.awoken) continue;
                m.awoken = true;
                Call(m, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Call(MonoBehaviour m, string method)
        {
            MethodInfo info = null;
            for (Type t = m.GetType(); t != null && info == null; t = t.BaseType)
            {
                info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (info == null) return;
            try
            {
                info.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Step(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        return;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                WaitForSeconds wait = top.Current as WaitForSeconds;
                // Any other yielded value, such as a WWW or a Coroutine, waits just one frame
                // here, while Unity waits until the request or the coroutine has finished.
                // WaitForSeconds counts real time on the Stopwatch, where Unity counts scaled game
                // time.
                c.wakeAt = wait == null ? 0 : Now + wait.seconds;
                return;
            }
        }

        // One frame: Start of the behaviours not yet started, coroutine steps, due invokes, then a requested scene load.
        public static void RunFrame()
        {
            // Behaviours get only Start, coroutine steps and invokes here. No Update or LateUpdate
            // is called, while Unity calls Update on each enabled behaviour every frame.
            List<Coroutine> running = coroutines.ToList();
            foreach (GameObject go in objects.Where(g => g.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.awoken && !m.started).ToList())
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (Coroutine c in running)
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (Now >= c.wakeAt)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToList())
            {
                if (!i.owner)
                {
                    invokes.Remove(i);
                }
                else if (Now >= i.at && invokes.Contains(i))
                {
                    i.at += i.repeat;
                    Call(i.owner, i.method);
                }
            }
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        // Frames for the given seconds of real time.
        public static void Run(double seconds)
        {
            double end = Now + seconds;
            do
            {
                RunFrame();
                Thread.Sleep(10);
            }
            while (Now < end);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }
}
