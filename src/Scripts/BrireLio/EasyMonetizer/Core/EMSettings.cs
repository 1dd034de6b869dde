using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer
{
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

		private bool CanGetIDs = false;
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

		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
		[BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
		public BannerSizes BannerSize;

		[BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
		public BannerPositions BannerPosition;

		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<BannerAdSequence> BannerAdSequences = new List<BannerAdSequence>();

		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/INTERSTITIAL ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<InterstitialAdSequence> InterstitialAdSequences = new List<InterstitialAdSequence>();

		[FoldoutGroup("Settings/AD NETWORK SEQUENCES/REWARDED ADS")]
		[TableList(ShowIndexLabels = false, DrawScrollView = false)]
		public List<RewardedAdSequence> RewardedAdSequences = new List<RewardedAdSequence>();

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
		[EnableIf("AdMob"), BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Apple Store"), LabelText("Apple Store IDs")]
		public AdMobIDs AdMobAppleStore;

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

		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup1")]
		[EnableIf("CanGetIDs"), GUIColor(0, 0.8f, 1), Button("Sync Network Data", ButtonSizes.Large)]
		private void SyncNetworkData() {}

		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[HideIf("EnableSave", true), GUIColor(0, 1, 0), Button("Save", ButtonSizes.Medium)]
		private void SaveButton1() 
		{
			EnableSave = false;
		}

		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[ShowIf("EnableSave", true), GUIColor(1, 0, 0), Button("Save", ButtonSizes.Medium)]
		private void SaveButton2() 
		{
			EnableSave = false;
		}

		[ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
		[GUIColor(1, 0, 0), Button("Reset", ButtonSizes.Medium)]
		private void ResetEM() { }

		[OnInspectorGUI]
		private void InitializeGDK()
		{
			BundleIdentifier = Application.identifier;

			if(BannerAdSequences.Count > 0)
			{
				for(int i = 0; i < BannerAdSequences.Count; i++)
				{
					var s = BannerAdSequences[i];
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

		private bool ValidateSignature(string signature, ref string errorMessage)
		{
			if (signature == string.Empty)
			{
				errorMessage = "Please provide your user signature !";
				CanGetIDs = false;
				return false;  // failed validation
			}
			else if (UserSignature.Length < 35 || UserSignature.Length > 55)
			{
				errorMessage = "Please provide a valid user signature !";
				CanGetIDs = false;
				return false;  
			}

			CanGetIDs = true;
			return true; // passed validation
		}

		private void EnableSaveButton()
		{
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
		private const string EMSettingsPath = "Resources/BrireLio/EasyMonetizer";
		private const string EMSettingsAssetExtension = ".asset";

		private static EMSettings instance;

		private static EMSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load("BrireLio/EasyMonetizer/" + EMSettingsAssetName) as EMSettings;
					if (instance == null)
					{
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

            if(SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
            {
                isAmazon = true;
            }

            return isAmazon;
        }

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
			if(IsAmazonDevice())
			{
				return Instance.AdMobAmazonStore;
			}
			else
			{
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

		public static void SetTestMode(bool test)
        {
            Instance.TestMode = test;
        }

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

        public static void OverridBannerNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            BannerAdSequence sBanner;
            sBanner.Alt = alt;
            sBanner.Index = index;
            sBanner.PrimaryNetwork = (BannerAdSequence.AdvertType)primary;
            sBanner.SecondaryNetwork = (BannerAdSequence.AdvertType)secondary;

            sBanner = new BannerAdSequence(
                sBanner.Alt,
                sBanner.Index,
                sBanner.PrimaryNetwork,
                sBanner.SecondaryNetwork
            );

            Instance.BannerAdSequences.Add(sBanner);
        }

        public static void OverrideInterstitialNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            InterstitialAdSequence sInterstitial;
            sInterstitial.Alt = alt;
            sInterstitial.Index = index;
            sInterstitial.PrimaryNetwork = (InterstitialAdSequence.AdvertType)primary;
            sInterstitial.SecondaryNetwork = (InterstitialAdSequence.AdvertType)secondary;

            sInterstitial = new InterstitialAdSequence(
                sInterstitial.Alt,
                sInterstitial.Index,
                sInterstitial.PrimaryNetwork,
                sInterstitial.SecondaryNetwork
            );

            Instance.InterstitialAdSequences.Add(sInterstitial);
        }

        public static void OverrideRewardedVideoNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            RewardedAdSequence sRewarded;
            sRewarded.Alt = alt;
            sRewarded.Index = index;
            sRewarded.PrimaryNetwork = (RewardedAdSequence.AdvertType)primary;
            sRewarded.SecondaryNetwork = (RewardedAdSequence.AdvertType)secondary;

            sRewarded = new RewardedAdSequence(
                sRewarded.Alt,
                sRewarded.Index,
                sRewarded.PrimaryNetwork,
                sRewarded.SecondaryNetwork
            );

            Instance.RewardedAdSequences.Add(sRewarded);
        }

        public static void OverrideNativeAdNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            NativeAdSequence sNative;
            sNative.Alt = alt;
            sNative.Index = index;
            sNative.PrimaryNetwork = (NativeAdSequence.AdvertType)primary;
            sNative.SecondaryNetwork = (NativeAdSequence.AdvertType)secondary;

            sNative = new NativeAdSequence(
                sNative.Alt,
                sNative.Index,
                sNative.PrimaryNetwork,
                sNative.SecondaryNetwork
            );

            Instance.NativeAdSequences.Add(sNative);
        }

        public static int GetBannerSequencesLength()
        {
            int bannerSequenceCount = Instance.BannerAdSequences.Count;
            return bannerSequenceCount;
        }

        public static int GetInterstitialSequencesLength()
        {
            int interstitialSequenceCount = Instance.InterstitialAdSequences.Count;
            return interstitialSequenceCount;
        }

        public static int GetRewardedVideoSequencesLength()
        {
            int rewardedSequenceCount = Instance.RewardedAdSequences.Count;
            return rewardedSequenceCount;
        }

        public static int GetNativeAdSequencesLength()
        {
            int nativeSequenceCount = Instance.NativeAdSequences.Count;
            return nativeSequenceCount;
        }

        public static bool GetBannerSequenceInvertStatus(int index)
        {
            bool invertStatus = Instance.BannerAdSequences[index].Alt;
            return invertStatus;
        }

        public static bool GetInterstitialSequenceInvertStatus(int index)
        {
            bool invertStatus = Instance.InterstitialAdSequences[index].Alt;
            return invertStatus;
        }

        public static bool GetRewardedVideoSequenceInvertStatus(int index)
        {
            bool invertStatus = Instance.RewardedAdSequences[index].Alt;
            return invertStatus;
        }

        public static bool GetNativeAdSequenceInvertStatus(int index)
        {
            bool invertStatus = Instance.NativeAdSequences[index].Alt;
            return invertStatus;
        }

        public static BannerAdSequence.AdvertType GetPrimaryBannerAdSequence(int index)
        {
            var sPrimary = Instance.BannerAdSequences[index].PrimaryNetwork;
            return sPrimary;
        }

        public static BannerAdSequence.AdvertType GetSecondaryBannerAdSequence(int index)
        {
            var sSecondary = Instance.BannerAdSequences[index].SecondaryNetwork;
            return sSecondary;
        }

        public static InterstitialAdSequence.AdvertType GetPrimaryInterstitialAdSequence(int index)
        {
            var sPrimary = Instance.InterstitialAdSequences[index].PrimaryNetwork;
            return sPrimary;
        }

        public static InterstitialAdSequence.AdvertType GetSecondaryInterstitialAdSequence(int index)
        {
            var sSecondary = Instance.InterstitialAdSequences[index].SecondaryNetwork;
            return sSecondary;
        }

        public static RewardedAdSequence.AdvertType GetPrimaryRewardedVideoAdSequence(int index)
        {
            var sPrimary = Instance.RewardedAdSequences[index].PrimaryNetwork;
            return sPrimary;
        }

        public static RewardedAdSequence.AdvertType GetSecondaryRewardedVideoAdSequence(int index)
        {
            var sSecondary = Instance.RewardedAdSequences[index].SecondaryNetwork;
            return sSecondary;
        }

        public static NativeAdSequence.AdvertType GetPrimaryNativeAdSequence(int index)
        {
            var sPrimary = Instance.NativeAdSequences[index].PrimaryNetwork;
            return sPrimary;
        }

        public static NativeAdSequence.AdvertType GetSecondaryNativeAdequence(int index)
        {
            var sSecondary = Instance.NativeAdSequences[index].SecondaryNetwork;
            return sSecondary;
        }

        public static string GetPrimaryBannerAdSequenceName(int index)
        {
            BannerAdSequence sBanner = Instance.BannerAdSequences[index];
            string sPrimary = sBanner.PrimaryNetwork.ToString();
            return sPrimary;
        }

        public static string GetSecondaryBannerAdSequenceName(int index)
        {
            BannerAdSequence sBanner = Instance.BannerAdSequences[index];
            string sSecondary = sBanner.SecondaryNetwork.ToString();
            return sSecondary;
        }

        public static string GetPrimaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sInterstitial = Instance.InterstitialAdSequences[index];
            string sPrimary = sInterstitial.PrimaryNetwork.ToString();
            return sPrimary;
        }

        public static string GetSecondaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sInterstitial = Instance.InterstitialAdSequences[index];
            string sSecondary = sInterstitial.SecondaryNetwork.ToString();
            return sSecondary;
        }

        public static string GetPrimaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sRewarded = Instance.RewardedAdSequences[index];
            string sPrimary = sRewarded.PrimaryNetwork.ToString();
            return sPrimary;
        }

        public static string GetSecondaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sRewarded = Instance.RewardedAdSequences[index];
            string sSecondary = sRewarded.SecondaryNetwork.ToString();
            return sSecondary;
        }

        public static string GetPrimaryNativeAdSequenceName(int index)
        {
            NativeAdSequence sNative = Instance.NativeAdSequences[index];
            string sPrimary = sNative.PrimaryNetwork.ToString();
            return sPrimary;
        }

        public static string GetSecondaryNativeAdequenceName(int index)
        {
            NativeAdSequence sNative = Instance.NativeAdSequences[index];
            string sSecondary = sNative.SecondaryNetwork.ToString();
            return sSecondary;
        }

		//--------------------------------------------
		// EASY MONETIZER API - INTERNAL USE ONLY
		//--------------------------------------------

		private void FetchAdIDs()
		{
		}

		private void SetupAdNetworkIDs()
		{	
			AdMobIDs GooglePlay = new AdMobIDs(
				Instance.GooglePlayStoreIds.admobAppId,
				Instance.GooglePlayStoreIds.admobBanner,
				Instance.GooglePlayStoreIds.admobInterstitial,
				Instance.GooglePlayStoreIds.admobRewardedVideo,
				Instance.GooglePlayStoreIds.admobNativeExpress
			);

			AdMobGooglePlay = GooglePlay;

			AdMobIDs AmazonStore = new AdMobIDs(
				Instance.AmazonStoreIds.admobAppId,
				Instance.AmazonStoreIds.admobBanner,
				Instance.AmazonStoreIds.admobInterstitial,
				Instance.AmazonStoreIds.admobRewardedVideo,
				Instance.AmazonStoreIds.admobNativeExpress
			);

			AdMobAmazonStore = AmazonStore;

			AdMobIDs AppleStore = new AdMobIDs(
				Instance.AppleStoreIds.admobAppId,
				Instance.AppleStoreIds.admobBanner,
				Instance.AppleStoreIds.admobInterstitial,
				Instance.AppleStoreIds.admobRewardedVideo,
				Instance.AppleStoreIds.admobNativeExpress
			);

			AdMobAppleStore = AppleStore;
			AdColonyIDs GPlayIDs = new AdColonyIDs(
			Instance.GooglePlayStoreIds.adColonyAppId,
			Instance.GooglePlayStoreIds.adColonyInterstitalZoneIDZoneId
			);

			AdColonyGooglePlay = GPlayIDs;

			AdColonyIDs AmzStoreIDs = new AdColonyIDs(
				Instance.AmazonStoreIds.adColonyAppId,
				Instance.AmazonStoreIds.adColonyInterstitalZoneIDZoneId
			);

			AdColonyAmazonStore = AmzStoreIDs;

			AdColonyIDs AppleIDs = new AdColonyIDs(
				Instance.AppleStoreIds.adColonyAppId,
				Instance.AppleStoreIds.adColonyInterstitalZoneIDZoneId
			);

			AdColonyAppleStore = AppleIDs;

			AppLovinIDs GPlayIDs1 = new AppLovinIDs(
				Instance.GooglePlayStoreIds.applovinSDKKey
			);

			AppLovinGooglePlay = GPlayIDs1;

			AppLovinIDs AmzStoreIDs1 = new AppLovinIDs(
				Instance.AmazonStoreIds.applovinSDKKey
			);

			AppLovinAmazonStore = AmzStoreIDs1;

			AppLovinIDs AppleIDs1 = new AppLovinIDs(
				Instance.AppleStoreIds.applovinSDKKey
			);

			AppLovinAppleStore = AppleIDs1;

			FacebookIDs GPlayIDs2 = new FacebookIDs(
			Instance.GooglePlayStoreIds.facebookBanner,
			Instance.GooglePlayStoreIds.facebookInterstitial,
			Instance.GooglePlayStoreIds.facebookRewardedVideo,
			Instance.GooglePlayStoreIds.facebookNativeAd
			);

			FacebookAdsGooglePlay = GPlayIDs2;

			FacebookIDs AmzStoreIDs2 = new FacebookIDs(
				Instance.AmazonStoreIds.facebookBanner,
				Instance.AmazonStoreIds.facebookInterstitial,
				Instance.AmazonStoreIds.facebookRewardedVideo,
				Instance.AmazonStoreIds.facebookNativeAd
			);

			FacebookAdsAmazonStore = AmzStoreIDs2;

			FacebookIDs AppleIDs2 = new FacebookIDs(
				Instance.AppleStoreIds.facebookBanner,
				Instance.AppleStoreIds.facebookInterstitial,
				Instance.AppleStoreIds.facebookRewardedVideo,
				Instance.AppleStoreIds.facebookNativeAd
			);

			FacebookAdsAppleStore = AppleIDs2;

			HeyzapIDs GPlayIDs3 = new HeyzapIDs(
			Instance.GooglePlayStoreIds.heyzappublisherID
			);

			HeyzapGooglePlay = GPlayIDs3;

			HeyzapIDs AmzStoreIDs3 = new HeyzapIDs(
				Instance.AmazonStoreIds.heyzappublisherID
			);

			HeyzapAmazonStore = AmzStoreIDs3;

			HeyzapIDs AppleIDs3 = new HeyzapIDs(
				Instance.AppleStoreIds.heyzappublisherID
			);

			HeyzapAppleStore = AppleIDs3;

			LeadboltIDs GPlayIDs4 = new LeadboltIDs(
			Instance.GooglePlayStoreIds.leadboltAPIKey
			);

			LeadboltGooglePlay = GPlayIDs4;

			LeadboltIDs AmzStoreIDs4 = new LeadboltIDs(
				Instance.AmazonStoreIds.leadboltAPIKey
			);

			LeadboltAmazonStore = AmzStoreIDs4;

			LeadboltIDs AppleIDs4 = new LeadboltIDs(
				Instance.AppleStoreIds.leadboltAPIKey
			);

			LeadboltAppleStore = AppleIDs4;

			UnityAdsIDs GPlayIDs5 = new UnityAdsIDs(
			Instance.GooglePlayStoreIds.unityAdsAppId
			);

			UnityAdsGooglePlay = GPlayIDs5;

			UnityAdsIDs AmzStoreIDs5 = new UnityAdsIDs(
				Instance.AmazonStoreIds.unityAdsAppId
			);

			UnityAdsAmazonStore = AmzStoreIDs5;

			UnityAdsIDs AppleIDs5 = new UnityAdsIDs(
				Instance.AppleStoreIds.unityAdsAppId
			);

			UnityAdsAppleStore = AppleIDs5;

			VungleIDs GPlayIDs6 = new VungleIDs(
			Instance.GooglePlayStoreIds.vungleAppId,
			Instance.GooglePlayStoreIds.vungleInterstitialPlacementID,
			Instance.GooglePlayStoreIds.vungleRewardedVideoPlacementID
			);

			VungleGooglePlay = GPlayIDs6;

			VungleIDs AmzStoreIDs6 = new VungleIDs(
				Instance.AmazonStoreIds.vungleAppId,
				Instance.AmazonStoreIds.vungleInterstitialPlacementID,
				Instance.AmazonStoreIds.vungleRewardedVideoPlacementID
			);

			VungleAmazonStore = AmzStoreIDs6;

			VungleIDs AppleIDs6 = new VungleIDs(
				Instance.AppleStoreIds.vungleAppId,
				Instance.AppleStoreIds.vungleInterstitialPlacementID,
				Instance.AppleStoreIds.vungleRewardedVideoPlacementID
			);

			VungleAppleStore = AppleIDs6;
		}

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
