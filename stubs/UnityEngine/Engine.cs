// Stand-in for the Unity engine, which is not rebuilt here: its values and static services, with
// only the members that the game's scripts call and the input and platform a host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Each part prints at full precision here, unlike Unity, which rounds it to a fixed number
        /// of decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The zero-length ray that the scripts cast: hits the active 2D collider whose box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored here, unlike Unity, which casts along it. The object's
            // scale does not enlarge the box either.
            return new RaycastHit2D
            {
                collider = SceneManager.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>())
                    .FirstOrDefault(c => c != null && Math.Abs(origin.x - c.transform.localPosition.x) <= c.size.x / 2
                        && Math.Abs(origin.y - c.transform.localPosition.y) <= c.size.y / 2)
            };
        }
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    /// <summary>The host holds the mouse button and keys (by name); a press or release is seen for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<string> keysHeld = new HashSet<string>();
        static bool mouseWasHeld;
        static HashSet<string> keysWereHeld = new HashSet<string>();

        /// <summary>
        /// The button number is ignored here, so any button is the one the host holds, unlike
        /// Unity, which tells buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseWasHeld;
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyDown(string name) => keysHeld.Contains(name) && !keysWereHeld.Contains(name);
        public static bool GetKeyUp(string name) => !keysHeld.Contains(name) && keysWereHeld.Contains(name);

        internal static void EndFrame()
        {
            mouseWasHeld = mouseHeld;
            keysWereHeld = new HashSet<string>(keysHeld);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void OpenURL(string url) => SceneManager.Note("open " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout
        {
            get;
            set
            {
                if (field != value)
                {
                    SceneManager.Note(value == SleepTimeout.NeverSleep ? "screen never sleeps" : "screen sleep timeout " + value);
                }
                field = value;
            }
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    public static class Resources
    {
        /// <summary>An asset of that type named path where Resources/path.png lies beside the program; else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Empty here, unlike Unity, which adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    /// <summary>There is no Java side here: each call into the Android plug-in is reported.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => SceneManager.Note("android " + className + "." + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>Answers the class's instance, the one object that the scripts ask for.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(className);
        }
    }
}
