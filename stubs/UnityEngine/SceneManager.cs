// Stand-in for the Unity engine's scene loading and the part of its player loop that runs the
// game's scripts: a scene built by the host, Awake, Start and Update, coroutines, mouse messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds the named scene's objects as the editor saved them; set by the host.</summary>
        public static Action<string> build;
        /// <summary>The loaded scene's objects.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static bool building;
        static GameObject pressed;

        class Routine
        {
            public IEnumerator steps;
            public float wake;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void Frame(float step)
        {
            Time.deltaTime = step;
            Time.time += step;
            if (Input.GetMouseButtonDown(0))
            {
                // Only objects with a BoxCollider2D can get OnMouseDown and OnMouseUp here,
                // whereas Unity also sends them to objects hit through 3D colliders.
                pressed = Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider?.gameObject;
                if (pressed != null)
                {
                    Send(pressed, "OnMouseDown", null);
                }
            }
            else if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Send(pressed, "OnMouseUp", null);
                pressed = null;
            }
            MonoBehaviour[] behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                // Objects made after a scene is built get Awake here, on the next frame just
                // before Start, unlike Unity, which calls Awake when the object is made.
                if (!behaviour.awoken)
                {
                    Awake(behaviour);
                }
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update", null);
            }
            foreach (Routine routine in routines.ToArray().Where(r => Time.time >= r.wake))
            {
                Step(routine);
            }
            Input.EndFrame();
            if (pending != null)
            {
                Load();
            }
        }

        /// <summary>Ends the run: the scene's objects get OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (GameObject o in objects.ToArray())
            {
                Send(o, "OnApplicationQuit", null);
            }
        }

        static void Load()
        {
            string scene = pending;
            pending = null;
            objects.Clear();
            routines.Clear();
            pressed = null;
            Note("load " + scene);
            building = true;
            build(scene);
            building = false;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Awake(behaviour);
            }
        }

        static MonoBehaviour[] Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake", null);
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("exception: " + e.Message);
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.wake = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static bool Send(GameObject target, string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Call(behaviour, methodName, value);
            }
            return received;
        }

        static bool Call(MonoBehaviour behaviour, string methodName, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            // A value that implements IConvertible is converted to the parameter's type here, so
            // text can reach an int parameter. Unity's SendMessage converts nothing.
            object[] args = parameters.Length == 0 ? null
                : new[] { value is IConvertible ? Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) : value };
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("exception in " + methodName + ": " + e.InnerException.Message);
            }
            return true;
        }

        /// <summary>Reports a change that a player would see or hear; not while a scene is being built.</summary>
        internal static void Note(string line)
        {
            if (!building)
            {
                Debug.Log(line);
            }
        }
    }
}
