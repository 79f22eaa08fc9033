// Stand-in for the game engine's object model: objects, game objects, components, transforms and
// behaviours, with the engine's rules for activation and component searches.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        /// <summary>
        /// Nothing in this stub overloads == for objects, so a destroyed object still compares
        /// unequal to null, unlike Unity, where it compares equal. Code that must notice
        /// destruction, such as the tween runner, reads this flag instead.
        /// </summary>
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T FindObjectOfType<T>() where T : class
        {
            return Engine.FindObjectOfType<T>();
        }

        /// <summary>
        /// Gives the bare name here, while Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Newly active behaviours get Awake and OnEnable, newly inactive ones OnDisable, and their
        /// coroutines stop.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> result = new List<T>();
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    result.Add(found);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// The components on this object and on its descendants that are active below it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> result = new List<T>();
            GetComponentsInChildren(result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> result) where T : class
        {
            result.Clear();
            Collect(this, result);
        }

        static void Collect<T>(GameObject gameObject, List<T> result) where T : class
        {
            foreach (Component component in gameObject.components)
            {
                if (component is T found)
                {
                    result.Add(found);
                }
            }
            foreach (Transform child in gameObject.transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    Collect(child.gameObject, result);
                }
            }
        }

        /// <summary>
        /// Internal here, while Unity's GameObject.GetComponentInParent is public, so outside code
        /// reaches it only through Component.
        /// </summary>
        internal T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name on every behaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }

        /// <summary>
        /// The first active object with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>() where T : class
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Has only a getter in this stub, unlike Unity, where assigning parent reparents the
        /// transform, so SetParent is the only way to change it here.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Engine.Refresh(gameObject);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Turns about an axis of this transform's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Engine.Sync(this);
            }
        }

        public bool isActiveAndEnabled { get { return live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
