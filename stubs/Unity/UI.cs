// Stand-in for Unity's UI, events and scene management (UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement): plain state holders; scenes are built by loaders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp01(value);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
        static Scene active;
        static string pending;
        static AsyncOperation loading;
        static string loadingName;

        // The host registers how each scene is built (scenes are engine assets and are not written).
        public static void Register(string sceneName, Action build) => loaders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        // Loads at the end of the frame, as Unity does; at once when no frame is running.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!EngineLoop.InFrame) LoadPending();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            loadingName = sceneName;
            return loading = new AsyncOperation { allowSceneActivation = true };
        }

        // Each frame an asynchronous load gets further, up to 0.9 until it is allowed to activate.
        internal static void Advance()
        {
            if (loading == null) return;
            // Unlike Unity, where progress follows the real load, this stub adds a fixed 0.3 per
            // frame, giving 0.3, 0.6 and then 0.9, and completes in the first Advance at 0.9 while
            // activation is allowed.
            loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            if (loading.progress >= 0.9f && loading.allowSceneActivation)
            {
                var done = loading;
                loading = null;
                pending = loadingName;
                done.progress = 1f;
                done.isDone = true;
            }
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            if (!loaders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var root in EngineLoop.objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList())
                Object.DestroyImmediate(root);
            active = new Scene { name = sceneName };
            using (EngineLoop.Deferred()) build();
        }

        internal static void Reset() { pending = null; loading = null; active = default; }
    }
}
