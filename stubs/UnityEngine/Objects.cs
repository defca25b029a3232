// Stand-in for Unity's engine, not Unity: objects, components and the messages they get.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones the object and its components' field values; an active clone wakes at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            if (clone.activeSelf) clone.Wake();
            return clone;
        }

        /// <summary>
        /// Takes only a GameObject out, and at once; a component passed here stays, whereas Unity
        /// destroys the component and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; internal set; } = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool keep, awoken;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Engine.building || !Engine.objects.Contains(this)) return;
            Engine.Print((value ? "[show] " : "[hide] ") + name);
            if (value) Wake();
        }

        /// <summary>Awake the first time, then OnEnable, for each script; Start waits for the next frame.</summary>
        internal void Wake()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!Engine.objects.Contains(this)) return;
                if (!awoken) Engine.Call(behaviour, "Awake");
                if (behaviour.enabled) Engine.Call(behaviour, "OnEnable");
            }
            awoken = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
    }

    public class ScriptableObject : Object { }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 up => rotation * new Vector3(0, 1, 0);
    }

    public class SerializeField : System.Attribute { }

    public class CreateAssetMenu : System.Attribute
    {
        public string fileName, menuName;
    }
}
