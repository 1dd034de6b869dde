/*
 * Holds the monetization configuration as a Unity ScriptableObject asset: signature, brand,
 * enabled networks, banner layout, per-format network sequences and per-store network IDs, all
 * edited through Odin Inspector attributes. In the editor, the signature validator and the network
 * toggles drive two private flags, CanGetIDs and EnableSave, which decide which inspector buttons
 * can be clicked and which Save button is drawn. An inspector draw hook keeps BundleIdentifier and
 * every sequence Index up to date. At runtime the static settings accessors read and write through
 * the lazily loaded Instance, which comes from Resources or, failing that, a fresh in-memory
 * object. The ID fetchers choose the Amazon set when the device model names Amazon and the Google
 * Play set otherwise, while the sequence lists are cleared with ResetNetworkSequences, refilled
 * with the Override methods and then read back by position.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer
{
	/// <summary>
	/// HideMonoScript hides the script reference row in the Odin-drawn inspector. Instance can only
	/// find the asset if it sits at BrireLio/EasyMonetizer/EMSettings inside a Resources folder.
	/// </summary>
	[HideMonoScript]
	public class EMSettings : ScriptableObject
	{
		#region Variables
		//--------------------------------------------
		// GLOBAL SETTINGS
		//--------------------------------------------

		[VerticalGroup("General", PaddingBottom = 3)]
		[BoxGroup("General/GLOBAL SETTINGS")]
		[BoxGroup("General/GLOBAL SETTINGS/Toggle", false), OnValueChanged("TogglePluginState")]
		public bool EnablePlugin = false; //Enable or disable integration of Easy Monetizer Plugin

		/// <summary>
		/// Only ValidateSignature sets this: true when the signature passes and false on any
		/// failure. The Get Ad Network IDs and Sync Network Data buttons are enabled only while it
		/// is true. Unity does not serialize it, so it starts false until validation runs again.
		/// </summary>
		private bool CanGetIDs = false;
		/// <summary>
		/// EnableSaveButton raises this whenever an analytics, ad network or cross promo toggle
		/// changes, and either Save button clears it. While it is true, the red Save button
		/// replaces the green one and Get Ad Network IDs is disabled.
		/// </summary>
		private bool EnableSave = false;

		//--------------------------------------------
		// APPLICATION SETTINGS
		//--------------------------------------------

		//USER SIGNATURE
		[VerticalGroup("Application", PaddingBottom = 3)]
		[BoxGroup("Application/APPLICATION SETTINGS")]
		[BoxGroup("Application/APPLICATION SETTINGS/Signature", false)]
		[ValidateInput("ValidateSignature", "Please provide your user signature !", InfoMessageType.Error)]
		public string UserSignature = string.Empty;

		//BRAND NAME
		[BoxGroup("Application/APPLICATION SETTINGS/Brand", false)]
		public BrandNames Brand;

		//BUNDLE IDENTIFIER
		[BoxGroup("Application/APPLICATION SETTINGS/Bundle", false), DisplayAsString]
		public string BundleIdentifier;

		//SHOW LOGS
		[BoxGroup("Application/APPLICATION SETTINGS/Logs", false)]
		public bool ShowLogs = false;

		//--------------------------------------------
		// 1 - UNITY ANALYTICS AD NETWORK
		//--------------------------------------------

		[BoxGroup("Application/APPLICATION SETTINGS")]
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics")]
		[OnValueChanged("EnableSaveButton")] public bool UnityAnalytics = false;

		//--------------------------------------------
		// 2 - AD NETWORKS
		//--------------------------------------------

		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks")]
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AdMob", false)]
		[OnValueChanged("EnableSaveButton")] public bool AdMob = false;
		/// <summary>
		/// Each network toggle, AdMob included, does two things. It marks the settings unsaved, and
		/// through EnableIf it unlocks the matching ID boxes in the AD NETWORK IDS section.
		/// </summary>
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AdColony", false)]
		[OnValueChanged("EnableSaveButton")] public bool AdColony = false;
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AppLovin", false)]
		[OnValueChanged("EnableSaveButton")] public bool AppLovin = false;
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/FacebookAds", false)]
		[OnValueChanged("EnableSaveButton")] public bool FacebookAds = false;
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Leadbolt", false)]
		[OnValueChanged("EnableSaveButton")] public bool Leadbolt = false;
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/UnityAds", false)]
		[OnValueChanged("EnableSaveButton")] public bool UnityAds = false;
		[BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Vungle", false)]
		[OnValueChanged("EnableSaveButton")] public bool Vungle = false;

		//--------------------------------------------
		// 3 - CROSS PROMO NETWORKS
		//--------------------------------------------

		[BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks")]
		[BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks/HeyZap", false)]
		[OnValueChanged("EnableSaveButton")] public bool Heyzap = false;

		/// <summary>
		/// RavenAds has no per-store ID fields. Its toggle only unlocks the icon position setting,
		/// which GetRavenIconPosition reads back.
		/// </summary>
		[BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks/RavenAds", false)]
		[OnValueChanged("EnableSaveButton")] public bool RavenAds = false;

		//--------------------------------------------
		// AD NETWORK SEQUENCES
		//--------------------------------------------

		[VerticalGroup("Settings", PaddingBottom = 5)]
		[BoxGroup("Settings/AD NETWORK SEQUENCES")]
		[BoxGroup("Settings/AD NETWORK SEQUENCES/Test", false)]
		[InfoBox("Enabled test mode for AppLovin and Unity Ads. For rest of the networks please refer to the Easy Monetizer documentation.", InfoMessageType.Info, "TestMode")]
		public bool TestMode = false;

		/// <summary>
		/// BannerSize and BannerPosition are single values shared by every banner row, and
		/// FetchBannerSize and FetchBannerPosition return them unchanged.
		/// </summary>
		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
		[BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
		public BannerSizes BannerSize;

		[BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
		public BannerPositions BannerPosition;

		/// <summary>
		/// Each row pairs a primary and a secondary network with an Alt flag. InitializeGDK
		/// rewrites every row's Index to its list position, so an Index set any other way lasts
		/// only until the inspector next draws.
		/// </summary>
		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<BannerAdSequence> BannerAdSequences = new List<BannerAdSequence>();

		/// <summary>
		/// This list has the same row layout and renumbering as the banner list, and the
		/// Interstitial getters read it by position.
		/// </summary>
		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/INTERSTITIAL ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<InterstitialAdSequence> InterstitialAdSequences = new List<InterstitialAdSequence>();

		/// <summary>
		/// The rewarded getters and ResetNetworkSequences work on this list the same way as on the
		/// other three.
		/// </summary>
		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/REWARDED ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<RewardedAdSequence> RewardedAdSequences = new List<RewardedAdSequence>();

		/// <summary>
		/// The native getters read this list. Their names carry the spelling NativeAdequence, which
		/// callers must match exactly.
		/// </summary>
		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/NATIVE ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<NativeAdSequence> NativeAdSequences = new List<NativeAdSequence>();

		//--------------------------------------------
		// AD NETWORK IDS
		//--------------------------------------------

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB")]
		[EnableIf("AdMob"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Google Play"), LabelText("Google Play IDs")]
		public AdMobIDs AdMobGooglePlay;
		[EnableIf("AdMob"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Amazon Store"), LabelText("Amazon Store IDs")]
		public AdMobIDs AdMobAmazonStore;
		/// <summary>
		/// SetupAdNetworkIDs fills the Apple Store sets and the inspector shows them, but no Fetch
		/// method returns them. Every Fetch method picks only between the Amazon and Google Play
		/// sets.
		/// </summary>
		[EnableIf("AdMob"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Apple Store"), LabelText("Apple Store IDs")]
		public AdMobIDs AdMobAppleStore;

		/// <summary>
		/// These boxes stay read-only in the inspector until the AdColony toggle is on. The stored
		/// values are kept either way, and FetchAdColonyIDs returns them whatever the toggle says.
		/// </summary>
		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY")]
		[EnableIf("AdColony"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Google Play"), LabelText("Google Play IDs")]
		public AdColonyIDs AdColonyGooglePlay;
		[EnableIf("AdColony"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Amazon Store"), LabelText("Amazon Store IDs")]
		public AdColonyIDs AdColonyAmazonStore;
		[EnableIf("AdColony"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Apple Store"), LabelText("Apple Store IDs")]
		public AdColonyIDs AdColonyAppleStore;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN")]
		[EnableIf("AppLovin"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Google Play"), LabelText("Google Play IDs")]
		public AppLovinIDs AppLovinGooglePlay;
		[EnableIf("AppLovin"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Amazon Store"), LabelText("Amazon Store IDs")]
		public AppLovinIDs AppLovinAmazonStore;
		[EnableIf("AppLovin"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Apple Store"), LabelText("Apple Store IDs")]
		public AppLovinIDs AppLovinAppleStore;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS")]
		[EnableIf("FacebookAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Google Play"), LabelText("Google Play IDs")]
		public FacebookIDs FacebookAdsGooglePlay;
		[EnableIf("FacebookAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Amazon Store"), LabelText("Amazon Store IDs")]
		public FacebookIDs FacebookAdsAmazonStore;
		[EnableIf("FacebookAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Apple Store"), LabelText("Apple Store IDs")]
		public FacebookIDs FacebookAdsAppleStore;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP")]
		[EnableIf("Heyzap"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Google Play"), LabelText("Google Play IDs")]
		public HeyzapIDs HeyzapGooglePlay;
		[EnableIf("Heyzap"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Amazon Store"), LabelText("Amazon Store IDs")]
		public HeyzapIDs HeyzapAmazonStore;
		[EnableIf("Heyzap"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Apple Store"), LabelText("Apple Store IDs")]
		public HeyzapIDs HeyzapAppleStore;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT")]
		[EnableIf("Leadbolt"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Google Play"), LabelText("Google Play IDs")]
		public LeadboltIDs LeadboltGooglePlay;
		[EnableIf("Leadbolt"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Amazon Store"), LabelText("Amazon Store IDs")]
		public LeadboltIDs LeadboltAmazonStore;
		[EnableIf("Leadbolt"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Apple Store"), LabelText("Apple Store IDs")]
		public LeadboltIDs LeadboltAppleStore;

		/// <summary>
		/// This is the only RavenAds setting. ResetAdNetworkIDs leaves it untouched.
		/// </summary>
		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS")]
		[EnableIf("RavenAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS/Icon Ad Settings"), LabelText("Icon Position")]
		public IconPosition IconAdPosition;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS")]
		[EnableIf("UnityAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Google Play"), LabelText("Google Play IDs")]
		public UnityAdsIDs UnityAdsGooglePlay;
		[EnableIf("UnityAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Amazon Store"), LabelText("Amazon Store IDs")]
		public UnityAdsIDs UnityAdsAmazonStore;
		[EnableIf("UnityAds"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Apple Store"), LabelText("Apple Store IDs")]
		public UnityAdsIDs UnityAdsAppleStore;

		[VerticalGroup("AdNetwordIDs", PaddingBottom = 5)]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS")]
		[FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE")]
		[EnableIf("Vungle"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Google Play"), LabelText("Google Play IDs")]
		public VungleIDs VungleGooglePlay;
		[EnableIf("Vungle"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Amazon Store"), LabelText("Amazon Store IDs")]
		public VungleIDs VungleAmazonStore;
		[EnableIf("Vungle"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Apple Store"), LabelText("Apple Store IDs")]
		public VungleIDs VungleAppleStore;

		// ---------------------
		// BUTTON SETTINGS
		// ---------------------

		[HorizontalGroup("Application/APPLICATION SETTINGS/Buttons", PaddingRight = 2)]
		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup1")]
		[BoxGroup("Application/APPLICATION SETTINGS/Buttons/Settings", false)]
		[DisableIf("EnableSave"), EnableIf("CanGetIDs"), GUIColor(0, 1, 0), Button(ButtonSizes.Large)]
		private void GetAdNetworkIDs() {}

		/// <summary>
		/// Sync Network Data depends on CanGetIDs alone. Unlike Get Ad Network IDs, it stays
		/// clickable while EnableSave is set.
		/// </summary>
		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup1")]
		[EnableIf("CanGetIDs"), GUIColor(0, 0.8f, 1), Button("Sync Network Data", ButtonSizes.Large)]
		private void SyncNetworkData() {}

		/// <summary>
		/// The two Save buttons share one slot. Because of HideIf and ShowIf on EnableSave, only
		/// one of them is drawn: green when no toggle has changed, red after a change.
		/// </summary>
		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[HideIf("EnableSave", true), GUIColor(0, 1, 0), Button("Save", ButtonSizes.Medium)]
		private void SaveButton1() 
		{
			// Clearing the flag brings back the green button and re-enables Get Ad Network IDs.
			EnableSave = false;
		}

		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[ShowIf("EnableSave", true), GUIColor(1, 0, 0), Button("Save", ButtonSizes.Medium)]
		private void SaveButton2() 
		{
			// The red button has the same effect as the green one. The two differ only in colour
			// and in when they are visible.
			EnableSave = false;
		}

		/// <summary>
		/// Reset is always drawn, whatever the state of either flag.
		/// </summary>
		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[GUIColor(1, 0, 0), Button("Reset", ButtonSizes.Medium)]
		private void ResetEM() { }

		/// <summary>
		/// Odin calls this on every inspector GUI pass, so the whole body runs again on each
		/// repaint while the asset is selected.
		/// </summary>
		[OnInspectorGUI]
		private void InitializeGDK()
		{
			// Copies the bundle identifier from the player settings. The field is shown read-only
			// through DisplayAsString, so this copy is its only source.
			BundleIdentifier = Application.identifier;

			// An empty list skips renumbering, which leaves nothing to change anyway.
			if(BannerAdSequences.Count > 0)
			{
				for(int i = 0; i < BannerAdSequences.Count; i++)
				{
					// The element is read into a local, changed and written back. That way the new
					// Index reaches the list even if the sequence type is a struct, where
					// assigning list[i].Index directly would not compile.
					var s = BannerAdSequences[i];
					// Index ends up equal to the row position. For example, if the middle row of
					// three is deleted, the two rows left held Index 0 and 2 and now hold 0 and 1.
					s.Index = i;
					BannerAdSequences[i] = s;
				}
			}

			if(InterstitialAdSequences.Count > 0)
			{
				for(int i = 0; i < InterstitialAdSequences.Count; i++)
				{
					var s = InterstitialAdSequences[i];
					s.Index = i;
					InterstitialAdSequences[i] = s;
				}   
			}

			if(RewardedAdSequences.Count > 0)
			{
				for(int i = 0; i < RewardedAdSequences.Count; i++)
				{
					var s = RewardedAdSequences[i];
					s.Index = i;
					RewardedAdSequences[i] = s;
				}   
			}

			if(NativeAdSequences.Count > 0)
			{
				for(int i = 0; i < NativeAdSequences.Count; i++)
				{
					var s = NativeAdSequences[i];
					s.Index = i;
					NativeAdSequences[i] = s;
				}   
			}
		}

		/// <summary>
		/// Odin's ValidateInput calls this with the current UserSignature. Besides returning the
		/// verdict, it sets CanGetIDs, so the ID buttons always follow the latest validation
		/// result.
		/// </summary>
		private bool ValidateSignature(string signature, ref string errorMessage)
		{
			// Only the empty string takes this branch. Any other text goes on to the length check.
			if (signature == string.Empty)
			{
				errorMessage = "Please provide your user signature !";
				CanGetIDs = false;
				return false;  // failed validation
			}
			else if (UserSignature.Length < 35 || UserSignature.Length > 55)
			{
				// A length from 35 to 55 inclusive passes. For example, 34 or 56 characters fail
				// here, while 35 or 55 succeed. The length is read from the UserSignature field,
				// not from the signature argument.
				errorMessage = "Please provide a valid user signature !";
				CanGetIDs = false;
				return false;  
			}

			// Reached only when both checks pass, so CanGetIDs is true exactly when the last
			// validation succeeded.
			CanGetIDs = true;
			return true; // passed validation
		}

		/// <summary>
		/// Every toggle's OnValueChanged calls this method. It only raises the flag, so switching a
		/// network off also counts as an unsaved change.
		/// </summary>
		private void EnableSaveButton()
		{
			// Nothing here lowers the flag. Only the Save buttons do that.
			EnableSave = true;
		}

		//--------------------------------------------
		// ANALYTICS TOGGLE
		//--------------------------------------------

		public static void ToggleUnityAnalytics(bool state)
		{
		}

		//--------------------------------------------
		// AD NETWORK TOGGLE
		//--------------------------------------------

		public static void ToggleAdMob(bool state)
		{
		}

		public static void ToggleAdColony(bool state)
		{
		}

		public static void ToggleAppLovin(bool state)
		{
		}

		public static void ToggleFacebookAds(bool state)
		{
		}

		public static void ToggleHeyzap(bool state)
		{
        }

		public static void ToggleLeadbolt(bool state)
		{
        }

		public static void ToggleRavenAds(bool state)
		{
        }

		public static void ToggleUnityAds(bool state)
		{
        }

		public static void ToggleVungle(bool state)
		{
        }

		//--------------------------------------------
        // TOGGLE COMPLETE NETWORKS
        //--------------------------------------------

		public static void ToggleCompletePlugin(bool state)
		{
			// Forwards the same state to each ad network and cross promo toggle in the order
			// listed. ToggleUnityAnalytics is not called from here.
			ToggleAdMob(state);
			ToggleAdColony(state);
			ToggleAppLovin(state);
			ToggleHeyzap(state);
			ToggleFacebookAds(state);
			ToggleLeadbolt(state);
			ToggleRavenAds(state);
			ToggleUnityAds(state);
			ToggleVungle(state);
		}
		#endregion

		//--------------------------------------------
		// INITIALIZE SINGLETON
		//--------------------------------------------

		private const string EMSettingsAssetName = "EMSettings";
		/// <summary>
		/// Resources.Load takes a path relative to a Resources folder and without a file extension.
		/// That is why Instance builds its path from the folder and the asset name alone, without
		/// the Resources prefix and the extension held in these constants.
		/// </summary>
		private const string EMSettingsPath = "Resources/BrireLio/EasyMonetizer";
		private const string EMSettingsAssetExtension = ".asset";

		/// <summary>
		/// Cached after the first access, so every static settings accessor shares this one object
		/// and sees the others' writes.
		/// </summary>
		private static EMSettings instance;

		private static EMSettings Instance
		{
			get
			{
				// UnityEngine.Object overloads ==, so a destroyed instance also counts as null and
				// triggers a reload.
				if (instance == null)
				{
					// The as cast returns null when the loaded asset is missing or is not an
					// EMSettings, and both cases lead to the fallback below.
					instance = Resources.Load("BrireLio/EasyMonetizer/" + EMSettingsAssetName) as EMSettings;
					if (instance == null)
					{
						// When no asset is found, this creates a fresh object with field defaults,
						// so the flags are false and the sequence lists are empty. Nothing here
						// writes this object to disk, so changes made through it are lost when it
						// is discarded.
						instance = CreateInstance<EMSettings>();
					}
				}

				return instance;
			}
		}

		//--------------------------------------------
		// EASY MONETIZER IN-HOUSE CONFIGURATION
		//--------------------------------------------

        #region EasyMonetizer.Configuration
		[HideInInspector]
		public AdIds GooglePlayStoreIds = new AdIds();

		/// <summary>
		/// These three hidden containers, Google Play included, hold the raw per-store IDs.
		/// SetupAdNetworkIDs copies them into the typed ID fields shown in the inspector.
		/// </summary>
		[HideInInspector]
		public AdIds AmazonStoreIds = new AdIds();

		[HideInInspector]
		public AdIds AppleStoreIds = new AdIds();
		#endregion

		//--------------------------------------------
		// EASY MONETIZER API
		//--------------------------------------------

		public static bool IsAmazonDevice()
        {
            var isAmazon = false;

            // The match is case-sensitive, so only the spellings Amazon and amazon count, anywhere
            // in SystemInfo.deviceModel. A model string containing only AMAZON returns false.
            if(SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
            {
                isAmazon = true;
            }

            // This result decides which store's IDs every Fetch method returns.
            return isAmazon;
        }

        /// <summary>
        /// Like the other simple getters, this returns the value from the loaded asset, or the
        /// field default from the in-memory fallback.
        /// </summary>
        public static string GetUserSignature()
        {
            return Instance.UserSignature;
        }

        public static BrandNames GetProjectBrand()
        {
            return Instance.Brand;
        }
        
        public static IconPosition GetRavenIconPosition()
        {
			return Instance.IconAdPosition;
        }

		public static BannerSizes FetchBannerSize()
		{
			return Instance.BannerSize;
		}

		public static BannerPositions FetchBannerPosition()
		{
			return Instance.BannerPosition;
		}

		public static AdMobIDs FetchAdMobIDs()
		{
			// Every Fetch method follows this shape. An Amazon device gets the Amazon Store set,
			// and any other device, whatever its platform, gets the Google Play set.
			if(IsAmazonDevice())
			{
				return Instance.AdMobAmazonStore;
			}
			else
			{
				// The stored field itself is returned, not a copy, and it is null after
				// ResetAdNetworkIDs.
				return Instance.AdMobGooglePlay;
			}
		}

		public static AdColonyIDs FetchAdColonyIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.AdColonyAmazonStore;
			}
			else
			{
				return Instance.AdColonyGooglePlay;
			}
		}

		public static AppLovinIDs FetchAppLovinIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.AppLovinAmazonStore;
			}
			else
			{
				return Instance.AppLovinGooglePlay;
			}
		}

		public static FacebookIDs FetchFacebookAdsIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.FacebookAdsAmazonStore;
			}
			else
			{
				return Instance.FacebookAdsGooglePlay;
			}
		}

		public static HeyzapIDs FetchHeyzapIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.HeyzapAmazonStore;
			}
			else
			{
				return Instance.HeyzapGooglePlay;
			}
		}

		public static LeadboltIDs FetchLeadboltIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.LeadboltAmazonStore;
			}
			else
			{
				return Instance.LeadboltGooglePlay;
			}
		}

		public static UnityAdsIDs FetchUnityAdsIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.UnityAdsAmazonStore;
			}
			else
			{
				return Instance.UnityAdsGooglePlay;
			}
		}

		public static VungleIDs FetchVungleIDs()
		{
			if(IsAmazonDevice())
			{
				return Instance.VungleAmazonStore;
			}
			else
			{
				return Instance.VungleGooglePlay;
			}
		}

		public static bool IsShowLogsEnabled()
        {
            return Instance.ShowLogs;
        }

		public static bool IsTestModeEnabled()
        {
            return Instance.TestMode;
        }

		/// <summary>
		/// Writes straight to the shared instance, so IsTestModeEnabled returns the new value from
		/// then on. The inspector info box about test mode is driven by the same field.
		/// </summary>
		public static void SetTestMode(bool test)
        {
            Instance.TestMode = test;
        }

		/// <summary>
		/// Clears every sequence list, and TrimExcess drops the spare capacity. Call this before
		/// the Override methods so they rebuild the lists rather than adding to old rows.
		/// </summary>
		public static void ResetNetworkSequences()
		{
			Instance.BannerAdSequences.Clear();
			Instance.BannerAdSequences.TrimExcess();

			Instance.InterstitialAdSequences.Clear();
			Instance.InterstitialAdSequences.TrimExcess();

			Instance.RewardedAdSequences.Clear();
			Instance.RewardedAdSequences.TrimExcess();

			Instance.NativeAdSequences.Clear();
			Instance.NativeAdSequences.TrimExcess();
		}

        /// <summary>
        /// Appends one row. The ints are cast to the enum without a range check, so a value with no
        /// named member is stored as it is. The index argument is stored too, but InitializeGDK
        /// overwrites it with the row position when the inspector draws.
        /// </summary>
        public static void OverridBannerNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            Instance.BannerAdSequences.Add(new BannerAdSequence(
                alt,
                index,
                (BannerAdSequence.AdvertType)primary,
                (BannerAdSequence.AdvertType)secondary
            ));
        }

        /// <summary>
        /// Works like the banner override. Calling it twice with the same index adds two rows,
        /// since nothing looks for an existing entry.
        /// </summary>
        public static void OverrideInterstitialNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            Instance.InterstitialAdSequences.Add(new InterstitialAdSequence(
                alt,
                index,
                (InterstitialAdSequence.AdvertType)primary,
                (InterstitialAdSequence.AdvertType)secondary
            ));
        }

        public static void OverrideRewardedVideoNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            Instance.RewardedAdSequences.Add(new RewardedAdSequence(
                alt,
                index,
                (RewardedAdSequence.AdvertType)primary,
                (RewardedAdSequence.AdvertType)secondary
            ));
        }

        public static void OverrideNativeAdNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            Instance.NativeAdSequences.Add(new NativeAdSequence(
                alt,
                index,
                (NativeAdSequence.AdvertType)primary,
                (NativeAdSequence.AdvertType)secondary
            ));
        }

        /// <summary>
        /// Gives the upper bound for the index-based getters: valid indexes run from 0 to this
        /// count minus one. It returns 0 after ResetNetworkSequences.
        /// </summary>
        public static int GetBannerSequencesLength()
        {
            return Instance.BannerAdSequences.Count;
        }

        public static int GetInterstitialSequencesLength()
        {
            return Instance.InterstitialAdSequences.Count;
        }

        public static int GetRewardedVideoSequencesLength()
        {
            return Instance.RewardedAdSequences.Count;
        }

        public static int GetNativeAdSequencesLength()
        {
            return Instance.NativeAdSequences.Count;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index below 0 or at or beyond the count. Every
        /// index-based getter below does the same.
        /// </summary>
        public static bool GetBannerSequenceInvertStatus(int index)
        {
            return Instance.BannerAdSequences[index].Alt;
        }

        public static bool GetInterstitialSequenceInvertStatus(int index)
        {
            return Instance.InterstitialAdSequences[index].Alt;
        }

        public static bool GetRewardedVideoSequenceInvertStatus(int index)
        {
            return Instance.RewardedAdSequences[index].Alt;
        }

        public static bool GetNativeAdSequenceInvertStatus(int index)
        {
            return Instance.NativeAdSequences[index].Alt;
        }

        /// <summary>
        /// Returns the enum value stored for the row. A value that came from an out-of-range int in
        /// an Override call is returned as it is.
        /// </summary>
        public static BannerAdSequence.AdvertType GetPrimaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].PrimaryNetwork;
        }

        public static BannerAdSequence.AdvertType GetSecondaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].SecondaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetPrimaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].PrimaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetSecondaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].SecondaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetPrimaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].PrimaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetSecondaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].SecondaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetPrimaryNativeAdSequence(int index)
        {
            return Instance.NativeAdSequences[index].PrimaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetSecondaryNativeAdequence(int index)
        {
            return Instance.NativeAdSequences[index].SecondaryNetwork;
        }

        /// <summary>
        /// Uses the enum member name, so the result matches the AdvertType identifier. An undefined
        /// value yields its number as digits, so 99 gives the string 99.
        /// </summary>
        public static string GetPrimaryBannerAdSequenceName(int index)
        {
            return Instance.BannerAdSequences[index].PrimaryNetwork.ToString();
        }

        public static string GetSecondaryBannerAdSequenceName(int index)
        {
            return Instance.BannerAdSequences[index].SecondaryNetwork.ToString();
        }

        public static string GetPrimaryInterstitialAdSequenceName(int index)
        {
            return Instance.InterstitialAdSequences[index].PrimaryNetwork.ToString();
        }

        public static string GetSecondaryInterstitialAdSequenceName(int index)
        {
            return Instance.InterstitialAdSequences[index].SecondaryNetwork.ToString();
        }

        public static string GetPrimaryRewardedVideoAdSequenceName(int index)
        {
            return Instance.RewardedAdSequences[index].PrimaryNetwork.ToString();
        }

        public static string GetSecondaryRewardedVideoAdSequenceName(int index)
        {
            return Instance.RewardedAdSequences[index].SecondaryNetwork.ToString();
        }

        public static string GetPrimaryNativeAdSequenceName(int index)
        {
            return Instance.NativeAdSequences[index].PrimaryNetwork.ToString();
        }

        public static string GetSecondaryNativeAdequenceName(int index)
        {
            return Instance.NativeAdSequences[index].SecondaryNetwork.ToString();
        }

		//--------------------------------------------
		// EASY MONETIZER API - INTERNAL USE ONLY
		//--------------------------------------------

		private void FetchAdIDs()
		{
		}

		/// <summary>
		/// Builds new ID objects for all eight networks and all three stores from the hidden AdIds
		/// containers, replacing whatever the inspector held. It reads those containers through
		/// Instance, not through this object.
		/// </summary>
		private void SetupAdNetworkIDs()
		{	
			AdMobGooglePlay = new AdMobIDs(
				Instance.GooglePlayStoreIds.admobAppId,
				Instance.GooglePlayStoreIds.admobBanner,
				Instance.GooglePlayStoreIds.admobInterstitial,
				Instance.GooglePlayStoreIds.admobRewardedVideo,
				Instance.GooglePlayStoreIds.admobNativeExpress
			);

			AdMobAmazonStore = new AdMobIDs(
				Instance.AmazonStoreIds.admobAppId,
				Instance.AmazonStoreIds.admobBanner,
				Instance.AmazonStoreIds.admobInterstitial,
				Instance.AmazonStoreIds.admobRewardedVideo,
				Instance.AmazonStoreIds.admobNativeExpress
			);

			AdMobAppleStore = new AdMobIDs(
				Instance.AppleStoreIds.admobAppId,
				Instance.AppleStoreIds.admobBanner,
				Instance.AppleStoreIds.admobInterstitial,
				Instance.AppleStoreIds.admobRewardedVideo,
				Instance.AppleStoreIds.admobNativeExpress
			);

			// AdColony takes an app ID and one zone ID per store.
			AdColonyGooglePlay = new AdColonyIDs(
			Instance.GooglePlayStoreIds.adColonyAppId,
			Instance.GooglePlayStoreIds.adColonyInterstitalZoneIDZoneId
			);

			AdColonyAmazonStore = new AdColonyIDs(
				Instance.AmazonStoreIds.adColonyAppId,
				Instance.AmazonStoreIds.adColonyInterstitalZoneIDZoneId
			);

			AdColonyAppleStore = new AdColonyIDs(
				Instance.AppleStoreIds.adColonyAppId,
				Instance.AppleStoreIds.adColonyInterstitalZoneIDZoneId
			);

			// AppLovin, Heyzap, Leadbolt and Unity Ads each get a single value per store.
			AppLovinGooglePlay = new AppLovinIDs(
				Instance.GooglePlayStoreIds.applovinSDKKey
			);

			AppLovinAmazonStore = new AppLovinIDs(
				Instance.AmazonStoreIds.applovinSDKKey
			);

			AppLovinAppleStore = new AppLovinIDs(
				Instance.AppleStoreIds.applovinSDKKey
			);

			FacebookAdsGooglePlay = new FacebookIDs(
			Instance.GooglePlayStoreIds.facebookBanner,
			Instance.GooglePlayStoreIds.facebookInterstitial,
			Instance.GooglePlayStoreIds.facebookRewardedVideo,
			Instance.GooglePlayStoreIds.facebookNativeAd
			);

			FacebookAdsAmazonStore = new FacebookIDs(
				Instance.AmazonStoreIds.facebookBanner,
				Instance.AmazonStoreIds.facebookInterstitial,
				Instance.AmazonStoreIds.facebookRewardedVideo,
				Instance.AmazonStoreIds.facebookNativeAd
			);

			FacebookAdsAppleStore = new FacebookIDs(
				Instance.AppleStoreIds.facebookBanner,
				Instance.AppleStoreIds.facebookInterstitial,
				Instance.AppleStoreIds.facebookRewardedVideo,
				Instance.AppleStoreIds.facebookNativeAd
			);

			HeyzapGooglePlay = new HeyzapIDs(
			Instance.GooglePlayStoreIds.heyzappublisherID
			);

			HeyzapAmazonStore = new HeyzapIDs(
				Instance.AmazonStoreIds.heyzappublisherID
			);

			HeyzapAppleStore = new HeyzapIDs(
				Instance.AppleStoreIds.heyzappublisherID
			);

			LeadboltGooglePlay = new LeadboltIDs(
			Instance.GooglePlayStoreIds.leadboltAPIKey
			);

			LeadboltAmazonStore = new LeadboltIDs(
				Instance.AmazonStoreIds.leadboltAPIKey
			);

			LeadboltAppleStore = new LeadboltIDs(
				Instance.AppleStoreIds.leadboltAPIKey
			);

			UnityAdsGooglePlay = new UnityAdsIDs(
			Instance.GooglePlayStoreIds.unityAdsAppId
			);

			UnityAdsAmazonStore = new UnityAdsIDs(
				Instance.AmazonStoreIds.unityAdsAppId
			);

			UnityAdsAppleStore = new UnityAdsIDs(
				Instance.AppleStoreIds.unityAdsAppId
			);

			// Vungle takes an app ID plus one interstitial placement and one rewarded video
			// placement per store.
			VungleGooglePlay = new VungleIDs(
			Instance.GooglePlayStoreIds.vungleAppId,
			Instance.GooglePlayStoreIds.vungleInterstitialPlacementID,
			Instance.GooglePlayStoreIds.vungleRewardedVideoPlacementID
			);

			VungleAmazonStore = new VungleIDs(
				Instance.AmazonStoreIds.vungleAppId,
				Instance.AmazonStoreIds.vungleInterstitialPlacementID,
				Instance.AmazonStoreIds.vungleRewardedVideoPlacementID
			);

			VungleAppleStore = new VungleIDs(
				Instance.AppleStoreIds.vungleAppId,
				Instance.AppleStoreIds.vungleInterstitialPlacementID,
				Instance.AppleStoreIds.vungleRewardedVideoPlacementID
			);
		}

		/// <summary>
		/// Sets all 24 ID fields to null and leaves IconAdPosition, the toggles and the sequences
		/// untouched. Until SetupAdNetworkIDs runs again, every Fetch method returns null.
		/// </summary>
		private void ResetAdNetworkIDs()
		{
			AdMobGooglePlay = null;
			AdMobAmazonStore = null;
			AdMobAppleStore = null;
			AdColonyGooglePlay = null;
			AdColonyAmazonStore = null;
			AdColonyAppleStore = null;
			AppLovinGooglePlay = null;
			AppLovinAmazonStore = null;
			AppLovinAppleStore = null;
			FacebookAdsGooglePlay = null;
			FacebookAdsAmazonStore = null;
			FacebookAdsAppleStore = null;
			HeyzapGooglePlay = null;
			HeyzapAmazonStore = null;
			HeyzapAppleStore = null;
			LeadboltGooglePlay = null;
			LeadboltAmazonStore = null;
			LeadboltAppleStore = null;
			UnityAdsGooglePlay = null;
			UnityAdsAmazonStore = null;
			UnityAdsAppleStore = null;
			VungleGooglePlay = null;
			VungleAmazonStore = null;
			VungleAppleStore = null;
		}
	}
}
