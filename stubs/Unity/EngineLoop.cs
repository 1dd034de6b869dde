// Stand-in for the Unity engine's player loop: the host (the example, a test) runs the frames; this calls the scripts as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static int deferDepth;
        internal static bool BuildingAsset;
        internal static bool InFrame;

        internal sealed class Invocation
        {
            public readonly MonoBehaviour owner; public readonly string method; public float time; public readonly float repeat;
            public Invocation(MonoBehaviour owner, string method, float time, float repeat) { this.owner = owner; this.method = method; this.time = time; this.repeat = repeat; }
        }

        // Runs one frame: Start for new scripts, Update, invokes, coroutines, then the destroys and scene loads asked for.
        public static void Step(float deltaTime = 1f / 30f)
        {
            InFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            // Not capped at Time.maximumDeltaTime as in Unity, so a long step passes in full.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var action in Take(posted)) Guard(action);
            SceneManager.Advance();
            foreach (var script in ActiveScripts().Where(s => !s.started).ToList())
                if (script.isActiveAndEnabled && !script.started) { script.started = true; Call(script, "Start"); }
            // Only Start, Update and due invokes run here; FixedUpdate and LateUpdate are never
            // called, unlike Unity's loop, which runs both.
            foreach (var script in ActiveScripts().Where(s => s.started).ToList())
                if (script.isActiveAndEnabled) Call(script, "Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (!invokes.Contains(invoke) || !invoke.owner) continue;
                if (invoke.repeat < 0) invokes.Remove(invoke); else invoke.time += Math.Max(invoke.repeat, 0.0001f);
                Call(invoke.owner, invoke.method);
            }
            foreach (var routine in coroutines.ToList())
                if (coroutines.Contains(routine) && routine.Ready()) Resume(routine);
            InFrame = false;
            foreach (var obj in Take(destroyQueue)) Destroy(obj, true);
            SceneManager.LoadPending();
        }

        // Runs frames until the given seconds of unscaled time have passed.
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - 0.0001f; t += deltaTime) Step(deltaTime);
        }

        // Builds prefab assets: objects made inside are not in any scene and get no life cycle until instantiated.
        public static T BuildAsset<T>(Func<T> build)
        {
            BuildingAsset = true;
            try { return build(); } finally { BuildingAsset = false; }
        }

        // Ends everything, as a new start of the app: every object is destroyed; the clock, the loaded settings and the SDKs' state start again (a test's fresh start).
        public static void Reset()
        {
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Destroy(root, true);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); posted.Clear();
            Time.Reset();
            Resources.Unload();
            SceneManager.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Reset();
            global::AdColony.Ads.Reset();
            UnityEngine.Monetization.Monetization.Reset();
            global::Vungle.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }

        internal static void Post(Action action) => posted.Add(action);

        static List<T> Take<T>(List<T> list) { var items = list.ToList(); list.Clear(); return items; }

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

        static IEnumerable<MonoBehaviour> ActiveScripts() => ActiveComponents().OfType<MonoBehaviour>().Where(s => s.awoken);

        internal sealed class DeferScope : IDisposable
        {
            public void Dispose()
            {
                if (--deferDepth > 0) return;
                foreach (var component in Take(pendingAwake))
                    if (!component.destroyed && component.gameObject.activeInHierarchy) Awaken(component);
            }
        }

        // Scripts added inside get Awake/OnEnable when the scope ends, once their fields are set (as a scene's objects do when it loads).
        internal static IDisposable Deferred() { deferDepth++; return new DeferScope(); }

        internal static void Awaken(Component component)
        {
            if (deferDepth > 0) { pendingAwake.Add(component); return; }
            if (!(component is MonoBehaviour script) || script.awoken) return;
            script.awoken = true;
            Call(script, "Awake");
            if (script.enabled && script.gameObject.activeInHierarchy && !script.destroyed) Call(script, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (go.isAsset || was == go.activeInHierarchy) return;
            foreach (var child in go.Subtree().ToList())
                foreach (var script in child.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was)
                    {
                        coroutines.RemoveAll(c => c.owner == script);
                        if (script.awoken && script.enabled) Call(script, "OnDisable");
                    }
                    else if (child.activeInHierarchy)
                    {
                        if (!script.awoken) Awaken(script);
                        else if (script.enabled) Call(script, "OnEnable");
                    }
                }
        }

        static readonly HashSet<Object> destroying = new HashSet<Object>();

        internal static void Destroy(Object obj, bool now)
        {
            if (!obj || destroying.Contains(obj)) return;
            // Outside Step, a delayed Destroy acts at once, while Unity always waits until after
            // the current Update loop.
            if (!now && InFrame) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); return; }
            destroying.Add(obj);
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject, true);
                foreach (var component in go.components.ToList()) Destroy(component, true);
                go.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour script && script.awoken)
                {
                    if (script.enabled && script.gameObject.activeInHierarchy) Call(script, "OnDisable");
                    Call(script, "OnDestroy");
                }
                component.destroyed = true;
                coroutines.RemoveAll(c => c.owner == component);
                invokes.RemoveAll(i => i.owner == component);
                if (!(component is Transform)) component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
            destroying.Remove(obj);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        // Calls a script's message method by name, logging what it throws, as Unity does.
        internal static void Call(MonoBehaviour script, string name, object argument = null)
        {
            var method = Find(script.GetType(), name);
            if (method == null) return;
            var parameters = method.GetParameters().Length == 1 ? new[] { argument } : null;
            object result = null;
            Guard(() => result = method.Invoke(script, parameters));
            if (result is IEnumerator routine) StartCoroutine(script, routine);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return coroutine;
            }
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        static void Resume(Coroutine coroutine)
        {
            bool more = false;
            Guard(() => more = coroutine.routine.MoveNext());
            if (!more) { coroutine.done = true; coroutines.Remove(coroutine); return; }
            coroutine.Wait(coroutine.routine.Current);
        }

        // Copies a component's fields into its clone: references inside the copied tree point at the copies; lists, arrays and serializable classes are copied.
        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // Every non-readonly instance field is copied here, including private and unserialized
            // ones, and an instance of a class without [Serializable] stays shared; Unity's
            // Instantiate copies only serialized fields.
            for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly) field.SetValue(target, CopyValue(field.GetValue(source), map));
            if (source is Behaviour behaviour) ((Behaviour)target).enabled = behaviour.enabled;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object unityObject: return map.TryGetValue(unityObject, out var copy) ? copy : unityObject;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            var valueType = value.GetType();
            if (valueType.IsClass && valueType.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                var newObject = RuntimeHelpers.GetUninitializedObject(valueType);
                CopyFields(value, newObject, map);
                return newObject;
            }
            return value;
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(c => !(c is Transform) && !c.destroyed))
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }
}
