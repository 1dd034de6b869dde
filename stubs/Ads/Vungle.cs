// Stand-in for the Vungle SDK: init finishes on the next frame; the placements given to init load at once; a played ad prints itself and is watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static readonly HashSet<string> placements = new HashSet<string>();
    static readonly HashSet<string> loaded = new HashSet<string>();
    static bool initialized;

    public static event Action onInitializeEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    // The app starts again: not initialized, no listeners.
    internal static void Reset()
    {
        initialized = false;
        placements.Clear();
        loaded.Clear();
        onInitializeEvent = null;
        onAdFinishedEvent = null;
    }

    /// <summary>
    /// appId is ignored here, unlike the SDK, which needs it to initialize.
    /// </summary>
    public static void init(string appId, string[] placementIds)
    {
        initialized = false;
        placements.Clear();
        loaded.Clear();
        foreach (string placementId in placementIds ?? new string[0])
        {
            if (placementId != null)
            {
                placements.Add(placementId);
            }
        }
        EngineLoop.Post(() =>
        {
            initialized = true;
            onInitializeEvent?.Invoke();
        });
    }

    public static void loadAd(string placementId)
    {
        if (initialized && placementId != null && placements.Contains(placementId))
        {
            loaded.Add(placementId);
        }
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return placementId != null && loaded.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        if (!isAdvertAvailable(placementId))
        {
            return;
        }
        loaded.Remove(placementId);
        Debug.Log("[stand-in Vungle] showing video ad " + placementId);
        // The call-to-action is always reported as not clicked, where the SDK reports whether it
        // was clicked.
        onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { WasCallToActionClicked = false, IsCompletedView = true });
    }
}
