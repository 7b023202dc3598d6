// Stand-in for the ad plug-in: its events are fields a host can raise. No ad is ever shown:
// ShowInterstitial raises Impression, then Finished, as an ad closed at once.
using System;

namespace AMEvents {

	public static class Ad {
		public static Action CrossClicked;

		public static class Interstitial {
			public static Action Impression;
			public static Action VideoImpression;
			public static Action VideoFinished;
			public static Action Finished;

			public static void ShowInterstitial () {
				if (Impression != null) Impression();
				if (Finished != null) Finished();
			}
		}
	}
}
