// Stand-in for the Unity engine's built-in components (UnityEngine): physics bodies that keep what they are given (contacts come from the host), animator, audio, canvas groups.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        // What the scripts applied: the sum of forces, of impulses and of torques.
        public Vector3 force, impulse, torque;

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) impulse += new Vector3(x, y, z);
            else force += new Vector3(x, y, z);
        }

        public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // A contact the host delivers: the other body.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        bool paused;
        // The last clip played as a one-shot effect.
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastOneShot = clip;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object { }
}
