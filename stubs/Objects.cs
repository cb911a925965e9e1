// Stand-in for the engine's (UnityEngine) object model: objects, game objects, components,
// transforms and script behaviours. A destroyed object equals null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { World.Destroy(obj, false); }

        public static void DestroyImmediate(Object obj) { World.Destroy(obj, true); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A non-root object makes its whole root persistent here, while Unity only warns and
            // keeps no such object.
            if (go) go.transform.root.gameObject.persistent = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; passing a component throws an
            // InvalidCastException, while Unity also copies components.
            return World.Instantiate((GameObject)original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            return World.Behaving<Component>().FirstOrDefault(type.IsInstanceOfType);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = World.Behaving<Component>().Where(type.IsInstanceOfType).ToList();
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, persistent, prefab;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            World.objects.Add(this);
        }

        public bool active
        {
            get { return activeSelf; }
            set { World.ChangeActivity(this, () => activeSelf = value); }
        }

        public void SetActiveRecursively(bool state)
        {
            World.ChangeActivity(this, () => { foreach (GameObject g in World.Subtree(this)) g.activeSelf = state; });
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return World.Subtree(this).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { go = this };
            components.Add(component);
            // RequireComponent attributes are not honoured here; Unity also adds the components
            // they name.
            if (component is MonoBehaviour behaviour && !prefab && activeInHierarchy) World.Enable(behaviour);
            return component;
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also accepts a path with slashes.
            return World.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) received |= World.Call(b, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public Collider collider { get { return go.collider; } }
        public AudioSource audio { get { return go.audio; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Only stored: here rotation never moves children or changes positions, unlike Unity.
        /// </summary>
        public Vector3 eulerAngles;

        /// <summary>The world position exactly as last set; children move by the same offset.</summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 offset = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.Shift(offset);
            }
        }

        void Shift(Vector3 offset)
        {
            worldPosition = worldPosition + offset;
            foreach (Transform child in children) child.Shift(offset);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                World.ChangeActivity(gameObject, () =>
                {
                    if (parentTransform != null) parentTransform.children.Remove(this);
                    parentTransform = value;
                    if (value == null) return;
                    value.children.Add(this);
                    if (value.gameObject.prefab) World.MakePrefab(gameObject);
                });
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, queued;

        /// <summary>
        /// Returns nothing here, while Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { World.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { World.StopCoroutines(this); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            World.invokes.Add(new World.Invoke { owner = this, method = methodName, due = World.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            foreach (World.Invoke i in World.invokes.Where(i => i.owner == (object)this && i.method == methodName)) i.cancelled = true;
            World.invokes.RemoveAll(i => i.cancelled);
        }
    }
}
