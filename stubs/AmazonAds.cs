// A plain stand-in for the Amazon mobile ads plugin, not the plugin: no ad service and no network.
// It keeps what it is told, answers from that, and prints a line for each call so a run shows it.
using System;

namespace com.amazon.mas.cpt.ads {
	public interface IAmazonMobileAds {
		void SetApplicationKey (ApplicationKey applicationKey);
		void EnableTesting (ShouldEnable shouldEnable);
		void EnableLogging (ShouldEnable shouldEnable);
		Ad CreateFloatingBannerAd (Placement placement);
		LoadingStarted LoadAndShowFloatingBannerAd (Ad ad);
		Ad CreateInterstitialAd ();
		LoadingStarted LoadInterstitialAd ();
		void ShowInterstitialAd ();
	}

	public class AmazonMobileAdsImpl : IAmazonMobileAds {
		public static readonly AmazonMobileAdsImpl Instance = new AmazonMobileAdsImpl ();

		public string applicationKey;
		public bool testing, logging;
		public Ad banner;
		public Placement bannerPlacement;
		public bool bannerShown;
		public Ad interstitial;
		public bool interstitialLoaded, interstitialShown;

		public void SetApplicationKey (ApplicationKey applicationKey) {
			this.applicationKey = applicationKey.StringValue;
			Console.WriteLine ("ads: application key " + this.applicationKey);
		}

		public void EnableTesting (ShouldEnable shouldEnable) {
			testing = shouldEnable.BooleanValue;
			Console.WriteLine ("ads: testing " + testing);
		}

		public void EnableLogging (ShouldEnable shouldEnable) {
			logging = shouldEnable.BooleanValue;
			Console.WriteLine ("ads: logging " + logging);
		}

		public Ad CreateFloatingBannerAd (Placement placement) {
			banner = new Ad ();
			bannerPlacement = placement;
			Console.WriteLine ("ads: banner created at " + placement.Dock + " " + placement.HorizontalAlign + " " + placement.AdFit);
			return banner;
		}

		public LoadingStarted LoadAndShowFloatingBannerAd (Ad ad) {
			bannerShown = ad == banner;
			Console.WriteLine ("ads: banner shown " + bannerShown);
			return new LoadingStarted { BooleanValue = bannerShown };
		}

		public Ad CreateInterstitialAd () {
			interstitial = new Ad ();
			interstitialLoaded = interstitialShown = false;
			Console.WriteLine ("ads: interstitial created");
			return interstitial;
		}

		/// <summary>
		/// Loading finishes at once here and depends only on whether an interstitial was created.
		/// The plugin only starts a load with the ad service and reports the outcome later through
		/// its listeners.
		/// </summary>
		public LoadingStarted LoadInterstitialAd () {
			interstitialLoaded = interstitial != null;
			Console.WriteLine ("ads: interstitial loading " + interstitialLoaded);
			return new LoadingStarted { BooleanValue = interstitialLoaded };
		}

		public void ShowInterstitialAd () {
			interstitialShown = interstitialLoaded;
			Console.WriteLine ("ads: interstitial shown " + interstitialShown);
		}
	}

	public class ApplicationKey {
		public string StringValue;
	}

	public class ShouldEnable {
		public bool BooleanValue;
	}

	public class LoadingStarted {
		public bool BooleanValue;
	}

	public class Placement {
		public Dock Dock;
		public HorizontalAlign HorizontalAlign;
		public AdFit AdFit;
	}

	public enum Dock { BOTTOM }

	public enum HorizontalAlign { CENTER }

	public enum AdFit { FIT_AD_SIZE }

	public class Ad {
	}
}
