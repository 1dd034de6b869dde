// Stand-in for the Unity Ads SDK (Advertisements and Monetization): initializing makes its placements ready; shows print what they show and videos are watched to the end.
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult result);

    // Settings sent to the ad server (e.g. the player's consent); there is no ad server here.
    public class MetaData
    {
        public MetaData(string category)
        {
        }

        public void Set(string key, object value)
        {
        }
    }

    public class PlacementContent
    {
        internal readonly string placementId;
        internal readonly string kind;

        internal PlacementContent(string placementId, string kind)
        {
            this.placementId = placementId;
            this.kind = kind;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId, string kind) : base(placementId, kind)
        {
        }

        public void Show()
        {
            Show(null);
        }

        public void Show(ShowAdFinishCallback callback)
        {
            if (!Monetization.IsReady(placementId))
            {
                callback?.Invoke(ShowResult.Failed);
                return;
            }
            Debug.Log("[stand-in Unity Ads] showing " + kind + " " + placementId);
            callback?.Invoke(ShowResult.Finished);
        }
    }

    public static class Monetization
    {
        // The placements the game's Unity Ads project has, with the kind of ad each shows.
        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            { "video", "interstitial video" },
            { "rewardedVideo", "rewarded video" },
            { "banner", "banner" },
        };
        static readonly HashSet<string> ready = new HashSet<string>();

        public static bool isSupported
        {
            // Fixed true here, even on platforms the real SDK reports as unsupported.
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        // The app starts again: not initialized, nothing ready.
        internal static void Reset()
        {
            isInitialized = false;
            ready.Clear();
        }

        public static void SetMetaData(MetaData metaData)
        {
        }

        /// <summary>
        /// gameId and testMode are ignored; the real SDK uses them to reach the game's project and
        /// to serve test ads.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            ready.UnionWith(kinds.Keys);
        }

        public static bool IsReady(string placementId)
        {
            return placementId != null && ready.Contains(placementId);
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            if (!IsReady(placementId))
            {
                return null;
            }
            return new ShowAdPlacementContent(placementId, kinds[placementId]);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return Monetization.Monetization.IsReady(placementId);
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                if (Monetization.Monetization.IsReady(placementId))
                {
                    Debug.Log("[stand-in Unity Ads] showing banner " + placementId);
                }
            }

            /// <summary>
            /// Does nothing, unlike the SDK, which hides the shown banner and unloads it when
            /// asked.
            /// </summary>
            public static void Hide(bool unloadBanner)
            {
            }
        }
    }
}
