using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades a full-screen canvas group and loads scenes; the calls chained on it run one after another.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance { get; private set; }

    [SerializeField] CanvasGroup FadeCanvas;
    readonly Queue<IEnumerator> steps = new Queue<IEnumerator>();
    bool running;

    void Awake()
    {
        if (Instance != null) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        FadeCanvas.alpha = 0f;
        FadeCanvas.blocksRaycasts = false;
    }

    /// <summary>
    /// Fades to black over the duration.
    /// </summary>
    public Fader FadeIn(float duration) { return Queue(Fade(1f, duration)); }

    /// <summary>
    /// Fades back from black over the duration.
    /// </summary>
    public Fader FadeOut(float duration) { return Queue(Fade(0f, duration)); }

    public Fader LoadLevel(string sceneName) { return Queue(Load(sceneName)); }

    Fader Queue(IEnumerator step)
    {
        steps.Enqueue(step);
        if (!running)
            StartCoroutine(RunSteps());
        return this;
    }

    IEnumerator RunSteps()
    {
        running = true;
        while (steps.Count > 0)
            yield return StartCoroutine(steps.Dequeue());
        running = false;
    }

    IEnumerator Fade(float target, float duration)
    {
        FadeCanvas.blocksRaycasts = true;
        while (FadeCanvas.alpha != target)
        {
            FadeCanvas.alpha = duration > 0f ? Mathf.MoveTowards(FadeCanvas.alpha, target, Time.unscaledDeltaTime / duration) : target;
            yield return null;
        }
        FadeCanvas.blocksRaycasts = target > 0f;
    }

    IEnumerator Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        yield return null;
    }
}
