/*
 * Runs the app's ad and SDK setup. Awake starts OneSignal and the Facebook SDK, then keeps one
 * instance alive across scenes. Start requests a top banner and an interstitial from Google Mobile
 * Ads. The banner is hidden as soon as it loads and appears only when showBanner is called.
 * ShowInterstitial allows at most one attempt every 30 seconds and requests a fresh interstitial
 * after each attempt.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Facebook.Unity;

public class ShowAdmob : MonoBehaviour {
    private static ShowAdmob mInstance = null;
	private BannerView bannerView;
	private string adUnitID ="ADMOB_BANNER_UNIT_ID";
	private string interUnitID = "ADMOB_INTERSTITIAL_UNIT_ID";
    InterstitialAd interstitial;

    /// <summary>
    /// Falls back to finding an instance in the scene, so it can be read before this object's Awake
    /// has run.
    /// </summary>
    public static ShowAdmob Instance {
        get {
            if (mInstance == null) {
                mInstance = FindObjectOfType<ShowAdmob>();
            }
            return mInstance;
        }
    }
	private float timecallshowinter;
	void Awake () {
        OneSignal.StartInit("ONESIGNAL_APP_ID")
       .HandleNotificationOpened(HandleNotificationOpened)
       .EndInit();

        // -1 marks "never attempted", so the first ShowInterstitial call passes the time check.
        timecallshowinter =-1;
		// Initialise the FB SDK
		if (!FB.IsInitialized) {
			FB.Init(OnInitComplete, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
		// The SDK calls above run on every copy, including one that is destroyed here as a
		// duplicate.
		if (mInstance && mInstance != this) {
			Destroy (gameObject);
			return;
		}
        mInstance = this;
		DontDestroyOnLoad (gameObject);
	}
	private void OnInitComplete()
	{

	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("OnHideUnity");
	}
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    { 
    }
    public void SetAdmobGoogle () {
    	RequestBanner ();
    	RequestInterstitial ();
	}
	
	void Start () {
		SetAdmobGoogle ();
	}
	
	void Update () {
		
	}

	#region Show/Hide Admobs
	/* Request Ads */
	private void RequestBanner(){
		bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Top);

		bannerView.OnAdLoaded+=HandleAdLoaded;
		// Load the banner with the request.
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	public void RequestInterstitial()
	{
		// The previous ad is destroyed before it is replaced, so only one interstitial is held at
		// a time.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(interUnitID);
		
		interstitial.OnAdLoaded+=HandleInterstitialLoaded;
		// Load the interstitial with the request.
		interstitial.LoadAd(createAdRequest());
	}

	private AdRequest createAdRequest(){
		return new AdRequest.Builder ().Build ();
	}

	/* Hide / Show Ads */
	public void hideBanner(){
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	public void showBanner(){
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void ShowInterstitial (){
		// Example: an attempt at 100 s blocks further calls until 130 s. A call at 120 s returns
		// at once. The timestamp below is updated even when no ad is ready, so a failed attempt
		// also starts the 30-second wait.
		if (timecallshowinter > 0 && Time.time - timecallshowinter < 30) {
			return;
		}
		timecallshowinter = Time.time ;
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			// An interstitial can be shown only once, so a new one is loaded right after showing
			// it.
			RequestInterstitial();
		} else {
			print ("Interstitial is not ready yet.");
			RequestInterstitial ();
		}
	}
	#endregion

	#region events of Ads
	public void HandleAdLoaded(object sender, System.EventArgs args){
		// Keeps the banner hidden after it loads until showBanner is called.
		hideBanner ();
		print ("HandleAdLoaded event received.");
	}

	public void HandleInterstitialLoaded(object sender, System.EventArgs args){
		print ("HandleInterstitialLoaded event received.");

	}
	#endregion
}
