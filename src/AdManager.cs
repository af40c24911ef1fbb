/*
 * Loads and shows AdMob interstitial, banner and rewarded-video ads, and turns the app's pause and
 * resume into completion callbacks. Start wires the reward-video events and requests all three ad
 * types. Each load method returns early unless the running application identifier matches one
 * fixed value. Showing a full-screen ad stores the caller's callbacks and sets request flags, and
 * OnApplicationPause delivers them when the app resumes. A reward counts only if the rewarded
 * event fired before that resume.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdManager : SingletonDontDestroy<AdManager> {

	private InterstitialAd interstitial;
	private BannerView bannerView;
	private RewardBasedVideoAd rewardBasedVideo;

	public string idAdMobInterstitial = "ca-app-pub-3940256099942544/8691691433";
	public string idAdMobBanner = "ca-app-pub-3940256099942544/6300978111";
	public string idAdModReward = "ca-app-pub-3940256099942544/5224354917";

	/// <summary>
	/// Added to every ad request as a test device, next to the fixed SIMULATOR entry.
	/// </summary>
	public string testDeviceId = string.Empty;

	/// <summary>
	/// Cleared the first time ShowAdFullAfterSelectStage runs; nothing in this class sets it back,
	/// so later calls there only run the callback.
	/// </summary>
	public bool isAbleToShowStageAd = true;

	private Action _onWatchedAdCallback;
	private Action _onWatchedAdFailedCallback;
	/// <summary>
	/// Reset before each reward video is shown and set only by the rewarded event; read on resume
	/// to pick the success or the failure callback.
	/// </summary>
	private bool IsShowRewardVideoSuccessfully = false;

	private Action _onDoneLoadInteAds;
	private bool _isBannerLoaded = false;

	/// <summary>
	/// Set when a full-screen ad is shown and read by the next resume, which uses them to decide
	/// which stored callbacks to deliver.
	/// </summary>
	private bool _isRequestInteAds = false;
	private bool _isRequestRewardVideo = false;

	/// <summary>
	/// Set while a full-screen ad is up so the pause it causes does not pause the game; cleared on
	/// resume.
	/// </summary>
	private bool _isShoingAds = false;

	// Use this for initialization
	void Start () {
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

		LoadFullAdmob();
		LoadBannerAdmod();
		LoadRewardAdmob();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoOpened event received"); 
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoRewarded event received");
		IsShowRewardVideoSuccessfully = true;
    }

    /// <summary>
    /// Starts loading the next reward video as soon as one closes.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        LoadRewardAdmob();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleBasedVideoLeftApplication event received");
    }
	
	/// <summary>
	/// Makes a new interstitial for each load, and ShowFullAdmod reloads right after every show. On
	/// any other application identifier the field stays null, which ShowAdfull treats as not
	/// loaded.
	/// </summary>
	public void LoadFullAdmob() {
		if (Application.identifier != "com.velrarix.dunkshot") {
			return;
		}

		interstitial = new InterstitialAd (idAdMobInterstitial);
		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice ("SIMULATOR")
			.AddTestDevice (testDeviceId)
			.Build ();
		interstitial.LoadAd (request);
	}

	/// <summary>
	/// Each call makes a new bottom smart banner and shows it at once; its OnAdLoaded handler sets
	/// the flag that GetBannerHeight and IsBannerShow read.
	/// </summary>
	public void LoadBannerAdmod() {
		if (Application.identifier != "com.velrarix.dunkshot") {
			return;
		}

		bannerView = new BannerView (idAdMobBanner, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += (object sender, EventArgs args) => {
			_isBannerLoaded = true;
		};

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice ("SIMULATOR")
			.AddTestDevice (testDeviceId)
			.Build ();
		bannerView.LoadAd (request);

		ShowBanner ();
	}

	public void LoadRewardAdmob() {
		if (Application.identifier != "com.velrarix.dunkshot") {
			return;
		}

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice ("SIMULATOR")
			.AddTestDevice (testDeviceId)
			.Build ();
		
		this.rewardBasedVideo.LoadAd (request, idAdModReward);
	}

	private void ShowFullAdmod() {
		interstitial.Show ();
		LoadFullAdmob();
	}

	public bool IsBannerShow() {
		return _isBannerLoaded;
	}

	public float GetBannerHeight() {
		if (!_isBannerLoaded) {
			return 0;
		}
		return bannerView.GetHeightInPixels ();
	}

	public void ShowBanner() {
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide ();	
		}
	}

	public void ShowRewardAd() {
		this.rewardBasedVideo.Show ();
	}

	public void ShowAdFullAfterSelectStage(Action callback = null) {
		if (isAbleToShowStageAd) {
			isAbleToShowStageAd = false;
			ShowAdfull (callback);
		} else {
			if (callback != null) {
				callback ();
			}
		}
	}

	public void ShowAdfull(Action callback = null) {
		// With no network or no loaded interstitial (none is made on another build) the callback runs
		// immediately, so the caller never waits on an ad.
		if (Application.internetReachability == NetworkReachability.NotReachable || interstitial == null || !interstitial.IsLoaded()) {
			if (callback != null) {
				callback ();
			}
			_onDoneLoadInteAds = null;
		} else {
			// The callback is kept, not run here; OnApplicationPause runs it when the app resumes
			// after the ad.
			_onDoneLoadInteAds = callback;
			_isRequestInteAds = true;
			_isShoingAds = true;

			ShowFullAdmod ();
		}

	}

	public void RequestRewardVideo(Action callback, Action failedAction) {
		// If no video is loaded, a new load starts and failedAction runs at once; nothing is shown.
		if (!rewardBasedVideo.IsLoaded ()) {
			LoadRewardAdmob ();

			if (failedAction != null) {
				failedAction ();
			}
			return;
		}
		// Cleared so a reward earned in an earlier video cannot count for this one.
		IsShowRewardVideoSuccessfully = false;

		_isShoingAds = true;
		_isRequestRewardVideo = true;
		_onWatchedAdCallback = callback;
		_onWatchedAdFailedCallback = failedAction;
			
		ShowRewardAd ();
	}

	/// <summary>
	/// Full-screen ads pause and resume the app, so this is where shown ads finish. On pause the
	/// game is paused only in GameScene with no ad showing, the banner hides, and the method
	/// returns. On resume the banner shows again and pending callbacks run.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			if (SceneManager.GetActiveScene ().name.Equals ("GameScene") && !_isShoingAds) {
				SingletonDontDestroy<GameManager>.instance.GamePause();
			}
			HideBanner ();
			return;
		} else {
			ShowBanner ();
			_isShoingAds = false;
		}

		if (_isRequestRewardVideo) {
			Debug.Log ("Admanager - On Application unpause - isSuccessfullyWatchedAds = " + IsShowRewardVideoSuccessfully.ToString());
			_isRequestRewardVideo = false;

            // Example: the user closes the video before the rewarded event fires, so the flag is
            // still false and the failure callback runs instead.
            if(IsShowRewardVideoSuccessfully) {
                if (_onWatchedAdCallback != null) {
                    _onWatchedAdCallback();
                }
            } else {
                if (_onWatchedAdFailedCallback != null) {
                    _onWatchedAdFailedCallback();
                }
            }
		}

		if (_isRequestInteAds) {
			// With no stored callback the flag stays set for later resumes.
			if (_onDoneLoadInteAds != null) {
				_isRequestInteAds = false;

				_onDoneLoadInteAds ();
			}
		}
	}
}
