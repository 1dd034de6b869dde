/*
 * Plays music and sound effects through two separate audio sources: one loops music and the other
 * plays one-shot effects. It keeps one instance across scenes, and its Awake also starts the
 * game's initialisation and then applies the saved volumes. Clips are looked up by casting a
 * SoundType to int, so Clips must hold one clip per enum value in the enum's order. Cross-fades
 * run as a coroutine on unscaled time, and starting new music stops a fade that is still running.
 */
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Plays the music loops and the sound effects; kept across scenes.
/// </summary>
public class GDK_SFXController : MonoBehaviour
{
    public static GDK_SFXController Instance { get; private set; }

    [FoldoutGroup("Audio Sources")]
    [SerializeField] AudioSource MusicSource;
    [FoldoutGroup("Audio Sources")]
    [SerializeField] AudioSource SFXSource;
    [Tooltip("One clip for each SoundType, in its order.")]
    [SerializeField] AudioClip[] Clips;
    [SerializeField] float CrossFadeDuration = 1f;

    void Awake()
    {
        // A duplicate returns before InitializeGame, so only the first instance starts the game.
        if (Instance != null) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // InitializeGame runs before the volumes are read from SaveData.Instance.
        GameManager.Instance.InitializeGame();
        LoadDefaultVolumes();
    }

    public void PlayMusicLoop(SoundType sound)
    {
        // If the same clip is already playing, it is not restarted from the beginning.
        if (MusicSource.clip == Clips[(int)sound] && MusicSource.isPlaying)
            return;
        // Stops a running cross-fade so it cannot switch the clip later.
        StopAllCoroutines();
        MusicSource.volume = SaveData.Instance.MusicVolume;
        MusicSource.clip = Clips[(int)sound];
        MusicSource.loop = true;
        MusicSource.Play();
    }

    public void CrossFadeMusicLoop(SoundType sound)
    {
        StopAllCoroutines();
        StartCoroutine(CrossFade(Clips[(int)sound]));
    }

    IEnumerator CrossFade(AudioClip clip)
    {
        float volume = SaveData.Instance.MusicVolume;
        // The rate fades the saved volume out in half the duration and back in for the other half.
        // For example, volume 0.8 over 1 s gives 1.6 per second, or 0.5 s each way from full.
        // Unscaled time keeps the fade moving while the game is paused.
        float speed = volume / (CrossFadeDuration / 2f);
        while (MusicSource.volume > 0f)
        {
            MusicSource.volume = Mathf.MoveTowards(MusicSource.volume, 0f, speed * Time.unscaledDeltaTime);
            yield return null;
        }
        // The new clip starts only after the volume has reached 0.
        MusicSource.clip = clip;
        MusicSource.loop = true;
        MusicSource.Play();
        while (MusicSource.volume < volume)
        {
            MusicSource.volume = Mathf.MoveTowards(MusicSource.volume, volume, speed * Time.unscaledDeltaTime);
            yield return null;
        }
    }

    public void StopMusicLoop() { MusicSource.Stop(); }
    public void PauseMusicLoop() { MusicSource.Pause(); }
    public void ResumMusicLoop() { MusicSource.UnPause(); }

    public void PlaySingleSFX(SoundType sound)
    {
        SFXSource.PlayOneShot(Clips[(int)sound]);
    }

    /// <summary>
    /// Changes only the source, not SaveData; LoadDefaultVolumes puts back the saved values.
    /// </summary>
    public void SetMusicVolume(float volume) { MusicSource.volume = volume; }
    public void SetSFXVolume(float volume) { SFXSource.volume = volume; }

    /// <summary>
    /// Back to the saved volumes.
    /// </summary>
    public void LoadDefaultVolumes()
    {
        MusicSource.volume = SaveData.Instance.MusicVolume;
        SFXSource.volume = SaveData.Instance.SFXVolume;
    }
}
