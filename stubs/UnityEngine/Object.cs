// Stand-in for the Unity engine's object model, written here from the scripts' calls (it is not
// Unity): game objects, components, transforms and behaviours, run by the player loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order) { }
    }

    /// <summary>
    /// Object has no equality override here, so a reference to a GameObject stays non-null after
    /// DestroyImmediate, unlike Unity, where a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public static GameObject Instantiate(GameObject original)
        {
            // Components are copied with their serialized fields; a field that points inside the
            // original points at the copy.
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name, unlike Unity, which adds "(Clone)". List fields
            // are copied by reference, so the original and the copy share one list, where Unity
            // gives the copy its own.
            GameObject copy = Copy(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            Engine.Wake(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        public static void DestroyImmediate(Object obj)
        {
            // Only a GameObject is accepted here: passing a component throws InvalidCastException,
            // unlike Unity, which removes just that component.
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            if (go.parent != null)
                go.parent.children.Remove(go);
            go.parent = null;
            Engine.Remove(go);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.components)
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
                    return c;
            return null;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.active = original.active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
                if (c != original.transform)
                    map[c] = copy.AddComponent(c.GetType(), false);
            foreach (GameObject child in original.children)
                Copy(child, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object && map.TryGetValue((Object)value, out copy))
                return copy;
            Array array = value as Array;
            if (array == null)
                return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Remap(array.GetValue(i), map), i);
            return array;
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        internal bool active = true;
        internal bool prefab;
        internal GameObject parent;
        internal List<GameObject> children = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every game object gets a RectTransform here, where Unity gives a plain game object a
            // Transform.
            AddComponent(typeof(RectTransform), false);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (parent == null ? !prefab : parent.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Changed(was);
        }

        /// <summary>
        /// Wakes or stops the behaviours below where activeInHierarchy changed from was.
        /// </summary>
        internal void Changed(bool was)
        {
            if (!was && activeInHierarchy)
                Engine.Wake(this);
            else if (was && !activeInHierarchy)
                Engine.Sleep(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T)
                    return c as T;
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            if (wake && c is MonoBehaviour)
                Engine.Wake((MonoBehaviour)c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 local;
        [SerializeField] internal Vector3 euler;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return gameObject.parent == null ? null : gameObject.parent.transform; } }
        public int childCount { get { return gameObject.children.Count; } }
        public Transform GetChild(int index) { return gameObject.children[index].transform; }

        public IEnumerator GetEnumerator()
        {
            foreach (GameObject child in gameObject.children.ToArray())
                yield return child.transform;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (gameObject.parent != null)
                gameObject.parent.children.Remove(gameObject);
            gameObject.parent = p == null ? null : p.gameObject;
            if (p != null)
                p.gameObject.children.Add(gameObject);
            if (worldPositionStays)
                position = world;
            gameObject.Changed(was);
        }

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset here. Parent rotation
            // and scale are ignored, though Unity applies both.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            // This returns the wrapped angles exactly as they were set, where Unity may return a
            // different triple for the same rotation.
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(euler); }
            set { eulerAngles = value.euler; }
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field: changing it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            var r = new Engine.Routine { body = routine };
            routines.Add(r);
            Engine.Step(this, r);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }
    }
}
