using com.amazon.mas.cpt.ads;
using UnityEngine;

public class AmazonAds : MonoBehaviour {

	public string androidKey = "YOUR_AMAZON_APP_KEY";
	public string iosKey;
	private static IAmazonMobileAds mobileAds;

	// Use this for initialization
	void Start () {
		if (GamePlay.version == Version.free && GamePlay.androidversion == AndroidVersion.amazon) {
			SetAppKey();
		}
	}

	// Update is called once per frame
	void Update () {
		#if UNITY_ANDROID
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		#endif
	}

	public void SetAppKey()
	{
		mobileAds = AmazonMobileAdsImpl.Instance; 
		ApplicationKey key = new ApplicationKey(); 
		key.StringValue = androidKey;
		mobileAds.SetApplicationKey(key);
	}

	public void EnableTesting()
	{
		ShouldEnable shouldEnable = new ShouldEnable();
		shouldEnable.BooleanValue = false;
		mobileAds.EnableTesting(shouldEnable);
		mobileAds.EnableLogging(shouldEnable);
	}

	public static void DisplayFloatingAd()
	{
		Placement placement = new Placement();
		placement.Dock = Dock.BOTTOM;
		placement.HorizontalAlign = HorizontalAlign.CENTER;
		placement.AdFit = AdFit.FIT_AD_SIZE;
		Ad bannerad = mobileAds.CreateFloatingBannerAd(placement); 
		mobileAds.LoadAndShowFloatingBannerAd(bannerad);
	}

	public static void CreateInterstitialAd()
	{
		mobileAds.CreateInterstitialAd();
	}
	
	public static bool LoadAd()
	{
		LoadingStarted loading = mobileAds.LoadInterstitialAd();
		return loading.BooleanValue;
	}
	
	public static void ShowAd()
	{
		mobileAds.ShowInterstitialAd();
	}
}
