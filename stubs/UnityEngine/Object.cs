// A plain stand-in for the Unity engine, written from the scripts' calls: objects, components,
// behaviours and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object with its children and components; references inside the copy point at
        // the copy's counterparts, and the copy gets Awake before it is returned.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(null, map);
            foreach (Object part in map.Values)
            {
                if (part is Component component && !(part is Transform))
                {
                    Remap(component, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(Engine.Behaviours(map.Values.OfType<GameObject>()));
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj as GameObject ?? (obj as Component).gameObject);
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)System.Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            copy.Add(Mapped(item, map));
                        }
                        field.SetValue(component, copy);
                    }
                    else
                    {
                        field.SetValue(component, Mapped(value, map));
                    }
                }
            }
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            return value is Object obj && map.TryGetValue(obj, out Object copy) ? copy : value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        // Set by the host: a prefab and its children are kept out of the scene.
        public bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene;

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                map[component] = component.CopyTo(copy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Engine.Coroutine { owner = this, body = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.body == routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // The rotation applied to (0, 1, 0); setting it turns the object about z.
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = new Quaternion((float)(System.Math.Atan2(-value.x, value.y) * 180.0 / System.Math.PI)); }
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * new Quaternion(eulers.z);
        }
    }
}
