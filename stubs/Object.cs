// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Copies the object with its children; a field that points inside the original points at
        /// the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    copyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            return copy;
        }

        private static GameObject cloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name unchanged, while Unity's Instantiate adds
            // "(Clone)" to the root's name.
            GameObject copy = new GameObject(g.name);
            copy.tag = g.tag;
            copy.layer = g.layer;
            copy.SetActive(g.activeSelf);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (Component c in g.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.attach((Component)Activator.CreateInstance(c.GetType()));
                }
            }
            foreach (Transform child in g.transform.children)
            {
                cloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Every field except NonSerialized ones is copied, private ones included, and
                    // arrays and lists are shared by reference. Unity copies only serialized
                    // fields and gives the copy its own arrays and lists.
                    object v = f.GetValue(from);
                    Object inside;
                    if (v is Object && map.TryGetValue((Object)v, out inside)) v = inside;
                    f.SetValue(to, v);
                }
            }
        }

        /// <summary>
        /// Removes the object and its children at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            transform = attach(new Transform());
        }

        internal T attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// An inactive parent makes its children inactive.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and Start wait for the next Host.Frame here, while Unity calls Awake at once
            // on an active object.
            return attach(new T());
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object uses gives an empty array here, while Unity throws for a tag
            // that is not defined.
            return Host.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// The world position is the parent's plus localPosition times the parents' scale; rotation is
    /// not applied.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        private Transform parentT;

        public Transform parent
        {
            get { return parentT; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            // Only the world position is kept: localScale stays as it was, so under a scaled
            // parent the world scale changes. Unity also adjusts scale and rotation to keep them.
            if (worldPositionStays) position = world;
        }

        private Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return localScale;
                Vector3 s = parentT.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPosition;
                Vector3 s = parentT.lossyScale;
                return parentT.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (parentT == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentT.lossyScale;
                Vector3 d = value - parentT.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }
    }
}
