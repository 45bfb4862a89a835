// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, living in the world that Engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0.0F)
        {
            GameObject gameObject = obj as GameObject;
            // Destroying a component does nothing in this stub. Unity would remove the component
            // from its object.
            if (gameObject != null)
                Engine.Destroy(gameObject, t);
        }

        /// <summary>
        /// Accepts only a GameObject. Passing a component throws InvalidCastException here, while
        /// Unity accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// Copies the object with its components and children; references inside the original
        /// point to the matching parts of the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (object part in copies.Values)
            {
                for (Type type = part.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(part);
                        if (value != null && copies.TryGetValue(value, out object partCopy))
                            field.SetValue(part, partCopy);
                    }
                }
            }
            foreach (object part in copies.Values)
            {
                MonoBehaviour behaviour = part as MonoBehaviour;
                if (behaviour != null && behaviour.gameObject.activeInHierarchy)
                    Engine.Awake(behaviour);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = (GameObject)original.MemberwiseClone();
            // Every copied child gets "(Clone)" added to its name too. In Unity, only the root
            // copy is renamed.
            copy.name = original.name + "(Clone)";
            copy.prefab = false;
            copy.components = new List<Component>();
            copies[original] = copy;
            foreach (Component component in original.components)
            {
                Component part = (Component)component.MemberwiseClone();
                copy.components.Add(part);
                copies[component] = part;
            }
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = new List<Transform>();
            Engine.objects.Add(copy);
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer = 0;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool prefab = false;
        internal bool kept = false;
        internal bool destroyed = false;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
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
            // Only sets the flag; no OnEnable or OnDisable is sent, and scripts on a newly active
            // object wake at the next Step.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !prefab && activeInHierarchy)
                Engine.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)component;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                    found.Add((T)component);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Also searches inactive objects, unlike Unity's default, which skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T component = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (component == null)
                    component = child.gameObject.GetComponentInChildren<T>();
            }
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here, while Unity throws UnityException.
            return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken = false;
        internal bool started = false;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
