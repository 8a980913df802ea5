// Stands in for the Unity engine: the scene tree of game objects, their transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, no == overload is defined here, so a destroyed object still compares unequal
    /// to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Instantiate(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies the object with its children and behaviours, keeping its local pose under parent.
        /// Public fields of the copied behaviours take the original's values, pointed at the copies
        /// where they refer inside the copied tree; then Awake runs on each copied behaviour.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies.Where(pair => pair.Key is MonoBehaviour))
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    // Only public fields are copied here; Unity also copies private fields marked
                    // SerializeField.
                    field.SetValue(pair.Value, value is Object inside && copies.TryGetValue(inside, out Object copied) ? copied : value);
                }
            }
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                // This stub runs Awake even on copies that are inactive, as AddComponent also
                // does; Unity defers Awake until the object becomes active.
                Engine.Call(behaviour, "Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            foreach (MonoBehaviour behaviour in original.components)
            {
                copies[behaviour] = copy.Attach(behaviour.GetType());
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>Removes the object and its children from the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            // Unity waits until the end of the frame and also destroys components; this stub
            // removes only game objects, and does so immediately.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                Remove(gameObject);
            }
        }

        static void Remove(GameObject gameObject)
        {
            Engine.objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Only behaviours are listed, so GetComponent&lt;Transform&gt;() gives null in this stub,
        /// unlike Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : MonoBehaviour
        {
            var component = (T)Attach(typeof(T));
            Engine.Call(component, "Awake");
            return component;
        }

        internal MonoBehaviour Attach(Type type)
        {
            var component = (MonoBehaviour)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, public or private, on each behaviour of the object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.ToList())
            {
                received |= Engine.Call(behaviour, methodName);
            }
            if (!received)
            {
                Debug.Log($"SendMessage {methodName} has no receiver!");
            }
        }

        /// <summary>
        /// Unlike Unity, a path with slashes is not followed; only the bare name is matched.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>A pose under its parent; position and rotation are world values.</summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        /// <summary>Turns about the transform's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        /// <summary>Moves the transform under parent, keeping its world pose.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = keptPosition;
            rotation = keptRotation;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
