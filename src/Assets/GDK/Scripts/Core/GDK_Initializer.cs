/*
 * Fetches the project's advertising configuration from a remote server in three chained POST
 * requests and writes the results into the static GDKSettings and EMSettings stores. Start keeps
 * the object alive across scene loads and begins the chain. Each coroutine posts the same
 * identifying fields (signature, bundle id and platform, plus version in the first step) and
 * starts the next step only on success. The first two steps retry every FetchDelay seconds after a
 * network error, but the last step does not retry. A server reply containing an error marker stops
 * the chain with a message, and the object destroys itself only after the network sequences are
 * applied.
 */
using System.Collections;
using UnityEngine;
using BrireLio.EasyMonetizer;
using System;

public class GDK_Initializer:MonoBehaviour {

	/// <summary>
	/// Seconds to wait before retrying a request that failed with a network error; the first
	/// attempt of each step runs with zero delay.
	/// </summary>
	private float FetchDelay = 60f;
	private void Start () {
		DontDestroyOnLoad (gameObject);
		StartCoroutine (FetchServerStatus (0f));
	}

	IEnumerator FetchServerStatus (float WaitTime) {
		yield return new WaitForSeconds (WaitTime);
		// These defaults are applied before the request, so if every fetch fails, ads stay on and
		// cross-promotion stays off.
		GDKSettings.SetAdvertisementsEnabled (true);
		GDKSettings.SetCrossPromoEnabled (false);

		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature ());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("version", Application.version);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform ());

		WWW www = new WWW (GetServerURL (), form);
		yield return www;
		// A transport error reschedules this same step after FetchDelay. The retry is a new
		// coroutine, so this one still disposes its request and ends.
		if (!string.IsNullOrEmpty (www.error)) {
			GDKSettings.ShowError ("Fetch Failed! Check internet Connection | ERROR->" + www.error);
			StartCoroutine (FetchServerStatus (FetchDelay));
		} else if (www.text.Contains ("Invalid")) {
			GDKSettings.ShowError ("Project Record Not Found ! Please Sync This Project | ERROR-> " + www.text);
		} else {
			// The server sends 0/1 integers, and Convert.ToBoolean turns any nonzero value into
			// true, so showAds = 1 enables ads and showAds = 0 disables them.
			AdStatus data = JsonUtility.FromJson<AdStatus> (www.text);

			GDKSettings.SetAdvertisementsEnabled (Convert.ToBoolean (data.showAds));
			GDKSettings.SetCrossPromoEnabled (Convert.ToBoolean (data.showCrossPromoAds));
			EMSettings.SetTestMode (Convert.ToBoolean (data.testAds));
			GDKSettings.ShowMessage ("Project Record Fetched From Server.");
			StartCoroutine (FetchSceneAdStatus (0f));
		}
		www.Dispose ();
	}

	IEnumerator FetchSceneAdStatus (float WaitTime) {
		yield return new WaitForSeconds (WaitTime);
		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature ());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform ());

		WWW www = new WWW (GetSceneAdStatusURL (), form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			GDKSettings.ShowError ("Fetch Failed! Check internet Connection | ERROR->" + www.error);
			StartCoroutine (FetchSceneAdStatus (FetchDelay));
		} else {
			if (www.text.Contains ("Invalid") || www.text.Contains ("No Data Synced")) {
				GDKSettings.ShowError ("Scene Record Not Found ! Please Sync Advertismenet Settings of this Project | ERROR-> " + www.text);
			} else if (www.text.Length > 5) {
				SelectiveAdSequenceClass[] Ad = JsonHelper.FromJson<SelectiveAdSequenceClass> (www.text);
				for (int L = 0; L < Ad.Length; L++) {
					// Each entry's integer adType is cast straight to AdTypes, so the server's
					// numbering must match the enum's order.
					GDKSettings.SetAdvertisementSequence (Ad [L].sceneName, Convert.ToBoolean (Ad [L].useIt), (AdTypes)Ad [L].adType);
				}
				GDKSettings.ShowMessage ("Scene Record Fetched From Server.");
				StartCoroutine (FetchNetworkAdSequences (0f));
			} else {
				GDKSettings.ShowError ("Inconsistent Data Returned.");
			}
		}
		www.Dispose ();
	}

	IEnumerator FetchNetworkAdSequences (float WaitTime) {
		yield return new WaitForSeconds (WaitTime);
		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature ());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform ());

		WWW www = new WWW (GetNetworkSequenceURL (), form);
		yield return www;
		// Unlike the first two steps, a transport error here is only reported, so the object stays
		// alive without network sequences applied.
		if (!string.IsNullOrEmpty (www.error)) {
			GDKSettings.ShowError ("Fetch Failed! Check internet Connection | ERROR->" + www.error);
		} else {
			if (www.text.Contains ("No Data") || www.text.Contains ("Invalid")) {
				GDKSettings.ShowError ("Ad Sequence Record Not Found ! Please Sync Ad Network Sequence of this Project | ERROR-> " + www.text);
			} else {
				GDKSettings.ShowMessage ("Ad Sequence Record Fetched From Server.");
				// This is called before any entry is applied, so the overrides below start from a
				// reset sequence state.
				EMSettings.ResetNetworkSequences ();
				NetworkAdData[] netAd = JsonHelper.FromJson<NetworkAdData> (www.text);
				for (int L = 0; L < netAd.Length; L++) {
					// AdType is compared with the enum member names, for example "Banner". An
					// entry whose name matches none of the four types is skipped silently.
					if (netAd [L].AdType.Equals (NetworkAdType.Banner.ToString ()))
						EMSettings.OverridBannerNetworkSequence (Convert.ToBoolean (netAd [L].Alt), netAd [L].AdIndex, netAd [L].PrimaryValue, netAd [L].SecondaryValue);
					if (netAd [L].AdType.Equals (NetworkAdType.Interstitial.ToString ()))
						EMSettings.OverrideInterstitialNetworkSequence (Convert.ToBoolean (netAd [L].Alt), netAd [L].AdIndex, netAd [L].PrimaryValue, netAd [L].SecondaryValue);
					if (netAd [L].AdType.Equals (NetworkAdType.RewardedVideo.ToString ()))
						EMSettings.OverrideRewardedVideoNetworkSequence (Convert.ToBoolean (netAd [L].Alt), netAd [L].AdIndex, netAd [L].PrimaryValue, netAd [L].SecondaryValue);
					if (netAd [L].AdType.Equals (NetworkAdType.NativeAd.ToString ()))
						EMSettings.OverrideNativeAdNetworkSequence (Convert.ToBoolean (netAd [L].Alt), netAd [L].AdIndex, netAd [L].PrimaryValue, netAd [L].SecondaryValue);
				}
				// This is the only self-destruction, so a rejection or failure at any step leaves
				// the object alive for the rest of the session.
				Destroy (this.gameObject);
			}
		}
		www.Dispose ();
	}

	string GetServerURL () {
		return "http://brirelio.io/products/easypromoter/files/gameAdVarStatus.php";
	}

	string GetNetworkSequenceURL () {
		return "http://brirelio.io/products/easypromoter/files/getNetworkData.php";
	}

	string GetSceneAdStatusURL () {
		return "http://brirelio.io/products/easypromoter/files/fetchSelectiveSequenceAdStatus.php";
	}


	/// <summary>
	/// JsonUtility maps these public fields by name, so each field must match a key in the server's
	/// JSON.
	/// </summary>
	[Serializable]
	public class AdStatus {
		public int showAds;
		public int showCrossPromoAds;
		public int testAds;
	}

	[Serializable]
	public class SelectiveAdSequenceClass {
		public int useIt;
		public string sceneName;
		public int adType;
	}

	[Serializable]
	public class NetworkAdData {
		public string AdType;
		public int AdIndex;
		public int PrimaryValue;
		public int SecondaryValue;
		public int Alt;
	}
}
