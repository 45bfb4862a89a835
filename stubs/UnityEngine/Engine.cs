// Stand-in for the Unity engine's player loop: the world of game objects, the scenes that the
// start registers, and one frame at a time (Awake, Start, Update, coroutines, destroys, scene
// loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static int loadedLevel = -1;
        public static bool quit = false;

        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Dictionary<string, int> sceneIndices = new Dictionary<string, int>();
        static int pendingLevel = -1;
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;

            public bool Next()
            {
                if (!steps.MoveNext())
                    return false;
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                resumeAt = Time.time + (wait != null ? wait.seconds : 0);
                return true;
            }
        }

        /// <summary>
        /// The build callback creates the scene's objects, as loading the scene file would.
        /// </summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = build;
            sceneIndices[name] = index;
        }

        /// <summary>
        /// Takes a game object out of the world, so it serves as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            objects.Remove(gameObject);
            return gameObject;
        }

        internal static void Load(int index, string name)
        {
            if (!scenes.ContainsKey(index))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingLevel = index;
        }

        internal static void Load(string name)
        {
            int index;
            Load(sceneIndices.TryGetValue(name, out index) ? index : -1, name);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    // Start is invoked like any other message and its return value is dropped. A
                    // Start declared as IEnumerator runs none of its body here, unlike Unity,
                    // which runs it as a coroutine.
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Alive(behaviour))
                    Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                // A routine stops only when its object is destroyed. Unlike Unity, deactivating
                // the object doesn't stop it. Only WaitForSeconds delays a routine; any other
                // yielded value, a nested IEnumerator included, just resumes it on the next Step.
                if (routine.owner.gameObject.destroyed || (Time.time >= routine.resumeAt && !routine.Next()))
                    routines.Remove(routine);
            }
            Input.touches = new Touch[0];
            Input.keys.Clear();
            foreach (KeyValuePair<GameObject, float> destroy in destroys.ToArray())
            {
                if (Time.time >= destroy.Value)
                {
                    destroys.Remove(destroy);
                    Remove(destroy.Key);
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject gameObject in objects.ToArray())
                {
                    if (!Root(gameObject).kept)
                        Remove(gameObject);
                }
                loadedLevel = level;
                scenes[level]();
            }
        }

        internal static void Destroy(GameObject gameObject, float delay)
        {
            destroys.Add(new KeyValuePair<GameObject, float>(gameObject, Time.time + delay));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (routine.Next())
                routines.Add(routine);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                    continue;
                foreach (Component component in gameObject.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.awoken)
                        Awake(behaviour);
                    if (behaviour != null && behaviour.enabled)
                        behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        static GameObject Root(GameObject gameObject)
        {
            return gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);
        }

        /// <summary>
        /// Marks the object and its children destroyed and sends no message. Unity would call
        /// OnDestroy on their scripts.
        /// </summary>
        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Remove(child.gameObject);
        }

        /// <summary>
        /// Calls the message method of the most derived class that declares it, public or not.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }
    }
}
