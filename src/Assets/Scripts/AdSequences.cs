/*
 * Describes one row of an ad-showing sequence for each ad format: banner, interstitial, rewarded
 * and native. Every struct has the same shape: an Alt flag, an Index, and a primary and secondary
 * network. Those networks are picked from that format's own AdvertType enum, so a row can only
 * name networks listed for its format. Because these are structs, rows are copied on assignment,
 * so editing a row read out of a list or array leaves the stored element unchanged until it is
 * written back.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// A banner ID within the sequence
    /// </summary>
    [Serializable]
    public struct BannerAdSequence
    {
        /// <summary>
        /// The values are explicit and skip 2. Unity stores enum fields as their integer, so
        /// renumbering a member or reusing the gap would change which network saved rows refer to.
        /// A default row holds 0, which is NONE.
        /// </summary>
        public enum AdvertType
        {
            NONE = 0,
            ADMOBBANNER = 1,
            FACEBOOKBANNER = 3,
            UNITYADSBANNER = 4,
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        /// <summary>
        /// This field has no TableColumnWidth, so unlike the three columns before it, this column
        /// has no fixed width in the table.
        /// </summary>
        public AdvertType SecondaryNetwork;

        /// <summary>
        /// Assignment is positional only; nothing checks that Index is in range or that the primary
        /// and secondary networks differ.
        /// </summary>
        public BannerAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }

    }

    /// <summary>
    /// An Interstitial ID within the sequence
    /// </summary>
    [Serializable]
    public struct InterstitialAdSequence
    {
        /// <summary>
        /// The interstitial values run 1, 2, 4, 6, 7, and the same rule applies: existing numbers
        /// must stay stable for saved rows to keep their meaning.
        /// </summary>
        public enum AdvertType
        {
            NONE = 0,
            ADMOBSTATICNTERSTITIAL = 1,
            ADCOLONYVIDEOINTERSTITIAL = 2,
            FACEBOOKINTERSTITIAL = 4,
            UNITYADSVIDEOINTERSTITIAL = 6,
            VUNGLEVIDEOINTERSTITIAL = 7
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        public AdvertType SecondaryNetwork;

        /// <summary>
        /// Like the banner constructor, this copies each argument straight into its field with no
        /// validation.
        /// </summary>
        public InterstitialAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }

    /// <summary>
    /// A Rewarded screen ID within the sequence
    /// </summary>
    [Serializable]
    public struct RewardedAdSequence
    {
        /// <summary>
        /// The rewarded values skip 2 and 4. As with the other formats, the numbers are what gets
        /// stored, not the names.
        /// </summary>
        public enum AdvertType
        {
            NONE = 0,
            ADMOBREWARDEDVIDEO = 1,
            FACEBOOKREWARDEDVIDEO = 3,
            UNTIYADSREWARDEDVIDEO = 5,
            VUNGLEREWARDEDVIDEO = 6
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        public AdvertType SecondaryNetwork;

        public RewardedAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }

    /// <summary>
    /// A Native ad ID within the sequence
    /// </summary>
    [Serializable]
    public struct NativeAdSequence
    {
        /// <summary>
        /// No explicit values are given here, so NONE is 0 and FACEBOOKNATIVEAD is 1 by declaration
        /// order. Inserting a member before FACEBOOKNATIVEAD would shift its stored value.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            FACEBOOKNATIVEAD
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        public AdvertType SecondaryNetwork;

        /// <summary>
        /// An Index of 0 together with NONE on both networks is the same as a default struct, so
        /// such a row cannot be told apart from an unset one.
        /// </summary>
        public NativeAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }


}
