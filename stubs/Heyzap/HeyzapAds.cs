// Stand-in for the Heyzap ads SDK: a plain ad service with interstitials, rewarded videos and a banner, no network.
using UnityEngine;

namespace Heyzap {

	public static class HeyzapAds {

		public delegate void NetworkCallbackListener (string network, string callback);

		const int flagDisableAutomaticFetching = 1;

		static NetworkCallbackListener networkListener;

		/// <summary>
		/// The listener is stored but never called, so no network callbacks are ever raised here.
		/// </summary>
		public static void SetNetworkCallbackListener (NetworkCallbackListener listener) {
			networkListener = listener;
		}

		/// <summary>
		/// Fetches an interstitial and a rewarded video unless the options disable automatic
		/// fetching.
		/// </summary>
		public static void Start (string publisherId, int options) {
			Debug.Log("Heyzap started with publisher id " + publisherId);
			if ((options & flagDisableAutomaticFetching) == 0) {
				HZInterstitialAd.Fetch();
				HZIncentivizedAd.Fetch();
			}
		}

		/// <summary>
		/// These debug switches and the test suite only write a log line here.
		/// </summary>
		public static void ShowDebugLogs () {
			Debug.Log("Heyzap: debug logs on");
		}

		public static void HideDebugLogs () {
			Debug.Log("Heyzap: debug logs off");
		}

		public static void ShowThirdPartyDebugLogs () {
			Debug.Log("Heyzap: third party debug logs on");
		}

		public static void HideThirdPartyDebugLogs () {
			Debug.Log("Heyzap: third party debug logs off");
		}

		public static void ShowMediationTestSuite () {
			Debug.Log("Heyzap: mediation test suite");
		}

		/// <summary>
		/// The remote settings: "{}" unless a test sets them.
		/// </summary>
		public static string GetRemoteData () {
			return StandIn.Player.adsRemoteData;
		}
	}

	public class HZShowOptions {
		public string Tag;
	}

	public class HZIncentivizedShowOptions : HZShowOptions {
	}

	public class HZBannerShowOptions {
		public string Position;
		public string Tag;
	}

	public static class HZInterstitialAd {

		public delegate void AdDisplayListener (string state, string tag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener (AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static void Fetch () {
			available = true;
			Report("available", null);
		}

		public static bool IsAvailable () {
			return available;
		}

		public static void Show () {
			ShowTagged(null);
		}

		public static void ShowWithOptions (HZShowOptions options) {
			ShowTagged(options.Tag);
		}

		static void ShowTagged (string tag) {
			if (!available) {
				Report("failed", tag);
				return;
			}
			available = false;
			// Show and hide are reported back to back within this call, while in the SDK hide
			// comes only when the player closes the ad.
			Report("show", tag);
			Report("hide", tag);
		}

		static void Report (string state, string tag) {
			if (listener != null) {
				listener(state, tag);
			}
		}
	}

	public static class HZIncentivizedAd {

		public delegate void AdDisplayListener (string state, string tag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener (AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static void Fetch () {
			available = true;
			Report("available", null);
		}

		public static bool IsAvailable () {
			return available;
		}

		public static void Show () {
			ShowTagged(null);
		}

		public static void ShowWithOptions (HZIncentivizedShowOptions options) {
			ShowTagged(options.Tag);
		}

		/// <summary>
		/// The video is always watched to the end.
		/// </summary>
		static void ShowTagged (string tag) {
			if (!available) {
				Report("failed", tag);
				return;
			}
			available = false;
			Report("show", tag);
			Report("incentivized_result_complete", tag);
			Report("hide", tag);
		}

		static void Report (string state, string tag) {
			if (listener != null) {
				listener(state, tag);
			}
		}
	}

	public static class HZBannerAd {

		public delegate void AdDisplayListener (string state, string tag);

		/// <summary>
		/// The height is a fixed 50 pixels here, while the SDK reports the banner's real size on
		/// the device.
		/// </summary>
		const float bannerHeight = 50;

		static AdDisplayListener listener;
		static HZBannerShowOptions banner;

		public static void SetDisplayListener (AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static void ShowWithOptions (HZBannerShowOptions options) {
			banner = options;
			StandIn.Player.bannerShowing = true;
			if (listener != null) {
				listener("loaded", options.Tag);
			}
		}

		public static void Hide () {
			StandIn.Player.bannerShowing = false;
		}

		public static void Destroy () {
			StandIn.Player.bannerShowing = false;
			banner = null;
		}

		/// <summary>
		/// A full-width strip at the banner's edge of the screen, in pixels; empty with no banner.
		/// </summary>
		public static void GetCurrentBannerDimensions (ref Rect rect) {
			if (banner == null) {
				rect = new Rect(0, 0, 0, 0);
			} else if (banner.Position == "top") {
				rect = new Rect(0, Screen.height - bannerHeight, Screen.width, bannerHeight);
			} else {
				rect = new Rect(0, 0, Screen.width, bannerHeight);
			}
		}
	}
}
