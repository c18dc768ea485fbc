// Stand-in for the Unity engine, which is not rebuilt here: its scene objects and components, as
// plain state, with only the members that the game's scripts call and those a host needs to build
// a scene. Changes a player would see or hear are reported as one printed line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false here, whereas in Unity a destroyed object also compares as false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>Makes an object with a Transform and the given components in the loaded scene.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();

        public void SetActive(bool value)
        {
            if (active != value)
            {
                SceneManager.Note(name + (value ? " shown" : " hidden"));
            }
            active = value;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name on this object's behaviours, with the value given.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!SceneManager.Send(this, methodName, value))
            {
                Debug.Log(name + " has no receiver for " + methodName);
            }
        }

        public static GameObject Find(string name) => Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Active().FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(o => o.tag == tag).ToArray();

        static IEnumerable<GameObject> Active() => SceneManager.objects.Where(o => o.activeInHierarchy);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get;
            // Setting a parent here does not remove the transform from its old parent's children,
            // unlike Unity, which moves it.
            set { field = value; value.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// The routine is not tied to this behaviour here, so hiding its object does not stop it,
        /// unlike Unity. Only loading a scene ends it early.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => SceneManager.StartCoroutine(routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Camera : Component
    {
        // Screen and world points map 1:1 here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume = 1;
        string state = "stopped";
        float startTime;

        /// <summary>From Play until Stop, Pause or the end of the clip; a looping clip until stopped.</summary>
        public bool isPlaying => state == "playing" && clip != null && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            startTime = Time.time;
            Set("playing", true);
        }

        public void Pause() => Set("paused", false);
        public void Stop() => Set("stopped", false);

        void Set(string value, bool always)
        {
            if (always || state != value)
            {
                SceneManager.Note("sound " + clip?.name + " " + value);
            }
            state = value;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        public bool enabled
        {
            get;
            set
            {
                if (field != value)
                {
                    SceneManager.Note(gameObject.name + (value ? " shown" : " hidden"));
                }
                field = value;
            }
        } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class CharacterController : Component
    {
        public Vector3 center;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision
    {
    }

    public class Animation : Component
    {
        /// <summary>The clip playing or blended to last; null once stopped.</summary>
        public string current;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Any name gets a state here, made on first use, unlike Unity, which gives null for a clip
        /// the component lacks.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

        public void Play(string animation)
        {
            current = animation;
            SceneManager.Note(gameObject.name + " plays " + animation);
        }

        public void Blend(string animation)
        {
            current = animation;
            SceneManager.Note(gameObject.name + " blends to " + animation);
        }

        public void Stop()
        {
            if (current != null)
            {
                SceneManager.Note(gameObject.name + " animation stopped");
            }
            current = null;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public enum WrapMode
    {
        Default,
        Loop
    }
}
