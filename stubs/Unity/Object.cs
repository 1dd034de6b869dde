// Stand-in for the Unity engine (UnityEngine): the game-object tree and its components. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value;
        public override string ToString() => name + " (" + GetType().Name + ")";

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a || !b) ? (!a && !b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => EngineLoop.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => EngineLoop.Destroy(obj, true);
        /// <summary>
        /// Unity applies `DontDestroyOnLoad` only to root objects and warns for others, while this
        /// stub silently marks the root of whatever object it is given.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => AsGameObject(target).transform.root.gameObject.dontDestroyOnLoad = true;
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => EngineLoop.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.ActiveComponents().OfType<T>().ToArray();

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<object, object>();
            GameObject copy;
            using (EngineLoop.Deferred())
            {
                copy = EngineLoop.CloneTree(AsGameObject(original), map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component source && !(source is Transform))
                        EngineLoop.CopyFields(source, pair.Value, map);
                copy.name = AsGameObject(original).name + "(Clone)";
                if (parent != null)
                    copy.transform.SetParent(parent, false);
            }
            return (T)map[original];
        }

        internal static GameObject AsGameObject(Object o) => o as GameObject ?? ((Component)o).gameObject;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isAsset, dontDestroyOnLoad;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            isAsset = EngineLoop.BuildingAsset;
            // Every object gets a `RectTransform` as its transform in this stub, where Unity gives
            // a plain `Transform` to objects not created as UI elements.
            transform = (Transform)Attach(new RectTransform());
            if (!isAsset)
                EngineLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (!isAsset && transform != null && activeInHierarchy)
                EngineLoop.Awaken(component);
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Subtree()));

        /// <summary>
        /// This compares text only, so an undefined tag simply gives false here, whereas Unity
        /// reports the tag as not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            EngineLoop.ActivationChanged(this, was);
        }

        // Calls the named method on every script of this object, as Unity's SendMessage does; the host delivers contacts this way.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                if (!script.destroyed && activeInHierarchy)
                    EngineLoop.Call(script, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        // An active object by name, or by a path of names from its root ("Root/Child").
        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            var root = EngineLoop.objects.FirstOrDefault(g => g.name == parts[0] && g.transform.parent == null && g.activeInHierarchy);
            var found = parts.Length == 1 ? root?.transform : root?.transform.Find(parts[1]);
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        internal override string GetName() => owner.name;
        internal override void SetName(string value) => owner.name = value;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
                    EngineLoop.Call(script, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineLoop.coroutines.RemoveAll(c => c.owner == this);
        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Invocation(this, methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.invokes.Add(new EngineLoop.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity's `CreateInstance` also calls `Awake` and `OnEnable` on the new instance, while
        /// this stub only runs the constructor.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// World position and rotation here combine only parent positions and rotations, and parent
        /// `localScale` is ignored, unlike Unity, where a scaled parent also scales the child's
        /// offset.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Read-only in this stub, while Unity's `eulerAngles` can also be set.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            EngineLoop.ActivationChanged(gameObject, was);
        }

        // A child by name, or a path of names separated by '/'.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, offsetMin, offsetMax;
    }
}
