// Stand-in for the Tapdaq ads SDK: a plain ad service whose interstitials load at once and close when shown.
using System;
using System.Collections.Generic;

namespace Tapdaq {

	public class TDAdEvent {
		public string adType;
		public string tag;

		internal TDAdEvent (string adType, string tag) {
			this.adType = adType;
			this.tag = tag;
		}
	}

	public static class TDCallbacks {

		public static event Action TapdaqConfigLoaded;
		public static event Action<TDAdEvent> AdAvailable;
		public static event Action<TDAdEvent> AdClosed;

		internal static void RaiseConfigLoaded () {
			if (TapdaqConfigLoaded != null) {
				TapdaqConfigLoaded();
			}
		}

		internal static void RaiseAdAvailable (TDAdEvent e) {
			if (AdAvailable != null) {
				AdAvailable(e);
			}
		}

		internal static void RaiseAdClosed (TDAdEvent e) {
			if (AdClosed != null) {
				AdClosed(e);
			}
		}
	}

	public static class AdManager {

		static List<string> readyTags = new List<string>();

		public static void Init () {
			TDCallbacks.RaiseConfigLoaded();
		}

		public static void LoadInterstitial (string tag) {
			if (!readyTags.Contains(tag)) {
				readyTags.Add(tag);
			}
			TDCallbacks.RaiseAdAvailable(new TDAdEvent("INTERSTITIAL", tag));
		}

		public static bool IsInterstitialReady (string tag) {
			return readyTags.Contains(tag);
		}

		/// <summary>
		/// A ready interstitial is shown and closed at once; it must be loaded again to show again.
		/// </summary>
		public static void ShowInterstitial (string tag) {
			if (readyTags.Remove(tag)) {
				TDCallbacks.RaiseAdClosed(new TDAdEvent("INTERSTITIAL", tag));
			}
		}
	}
}
