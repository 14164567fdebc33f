// Stand-in for the Unity 4 engine's object model, frame loop and services (Object, GameObject,
// Component, MonoBehaviour, Transform, Time, Application, PlayerPrefs, Debug, Random); Engine is
// the part that runs the frames for the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity copies every component and child of the original; this stub makes a new object
        /// with only a Transform, the name plus "(Clone)", the tag and the given pose, and it
        /// throws unless the original is a GameObject.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = ((GameObject)original).tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Log(copy.name + " made at " + position);
            return copy;
        }

        /// <summary>
        /// Unity can also destroy components and assets; here only a GameObject is accepted, and it
        /// leaves the engine's list in the first frame whose Time.time reaches now plus t.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.destroyAt[(GameObject)obj] = Time.time + t;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }

        internal bool Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return m != null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent(new Transform());
            Engine.objects.Add(this);
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity's AddComponent takes a type and creates the component; this one takes an instance
        /// already made, so its fields are set before Awake runs.
        /// </summary>
        public T AddComponent<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                (component as MonoBehaviour).Call("Awake");
            }
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= script.Call(methodName);
            }
            if (!received)
            {
                Engine.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public static class Engine
    {
        public const float step = 0.1f;
        public static List<GameObject> objects = new List<GameObject>();
        public static int levelToLoad = -1;
        public static bool quit;
        public static Action<int> loadScene;
        internal static Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
        internal static List<string> drawn = new List<string>();

        public static void Log(string line)
        {
            Console.WriteLine(line);
        }

        public static void Clear()
        {
            objects.Clear();
            destroyAt.Clear();
        }

        internal static List<T> Live<T>()
        {
            return objects.SelectMany(o => o.components).OfType<T>().ToList();
        }

        public static void Frame()
        {
            drawn.Clear();
            GUI.taken = false;
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (MonoBehaviour s in scripts)
            {
                s.Call("Update");
            }
            foreach (MonoBehaviour s in scripts)
            {
                s.Call("OnGUI");
            }
            Time.time += Time.deltaTime;
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move();
            }
            foreach (Animation animation in Live<Animation>())
            {
                animation.Tick();
            }
            foreach (GameObject o in destroyAt.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                destroyAt.Remove(o);
                objects.Remove(o);
                Log(o.name + " destroyed");
            }
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                loadScene(level);
            }
        }

        public static void Click(float x, float y)
        {
            Input.anyKey = true;
            Frame();
            Input.anyKey = false;
            Input.mouseUp = true;
            Input.mouseX = x;
            Input.mouseY = y;
            Frame();
            Input.mouseUp = false;
        }

        public static void Key(KeyCode key)
        {
            Input.anyKey = true;
            Input.down = key;
            Frame();
            Input.anyKey = false;
            Input.down = KeyCode.None;
            Input.up = key;
            Frame();
            Input.up = KeyCode.None;
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0 && !quit; i--)
            {
                Frame();
            }
        }

        public static string Describe()
        {
            StringBuilder seen = new StringBuilder();
            if (drawn.Count > 0)
            {
                seen.AppendLine("  gui: " + string.Join(" ", drawn));
            }
            seen.AppendLine("  listener volume " + AudioListener.volume);
            foreach (GameObject o in objects)
            {
                seen.Append("  " + o.name + " " + o.transform.position);
                if (!o.transform.rotation.Equals(Quaternion.identity))
                {
                    seen.Append(" rot " + o.transform.rotation);
                }
                if (o.animation != null)
                {
                    seen.Append(" clips " + string.Join(",", o.animation.states.Values.Where(s => s.playing).Select(s => s.name).DefaultIfEmpty("-")));
                }
                if (o.audio != null)
                {
                    seen.Append(" " + o.audio.Describe());
                }
                seen.AppendLine();
            }
            return seen.ToString();
        }
    }

    public static class Time
    {
        public static float timeScale = 1.0f;
        public static float time;

        /// <summary>
        /// Each frame lasts a fixed 0.1 s times timeScale, whereas Unity measures the real time
        /// between frames.
        /// </summary>
        public static float deltaTime { get { return Engine.step * timeScale; } }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here; in Unity, platform is read-only and reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void LoadLevel(int index)
        {
            Engine.Log("LoadLevel " + index);
            Engine.levelToLoad = index;
        }

        public static void Quit()
        {
            Engine.Log("Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Engine.Log("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static string path = "prefs.txt";
        private static Dictionary<string, string> values;

        public static string file
        {
            get { return path; }
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        int i = line.IndexOf('=');
                        if (i > 0)
                        {
                            values[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>
        /// Unity stores ints and strings apart, so GetInt on a key saved by SetString gives 0
        /// there; here both share one text value, which GetInt parses.
        /// </summary>
        public static int GetInt(string key)
        {
            int value;
            int.TryParse(GetString(key), out value);
            return value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Empty in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Random
    {
        private static System.Random source = new System.Random();

        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }
}
