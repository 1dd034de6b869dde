// Stand-in for Unity Standard Assets' CrossPlatformInputManager: virtual buttons the host presses and releases between frames.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, int> upFrame = new Dictionary<string, int>();

        // The app starts again: nothing held.
        internal static void Reset()
        {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
        }

        // True from the frame after the press while the button is held.
        public static bool GetButton(string name)
        {
            int frame;
            return held.Contains(name) && downFrame.TryGetValue(name, out frame) && Time.frameCount > frame;
        }

        // True only during the frame after the press.
        public static bool GetButtonDown(string name)
        {
            int frame;
            return downFrame.TryGetValue(name, out frame) && Time.frameCount == frame + 1;
        }

        // True only during the frame after the release.
        public static bool GetButtonUp(string name)
        {
            int frame;
            return upFrame.TryGetValue(name, out frame) && Time.frameCount == frame + 1;
        }

        // The host presses a button (between frames).
        public static void SetButtonDown(string name)
        {
            if (held.Add(name))
            {
                downFrame[name] = Time.frameCount;
            }
        }

        // The host releases a button (between frames).
        public static void SetButtonUp(string name)
        {
            if (held.Remove(name))
            {
                upFrame[name] = Time.frameCount;
            }
        }
    }
}
