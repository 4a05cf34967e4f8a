/*
 * Keeps one AdMob controller alive across scenes. At startup it loads a banner, an interstitial
 * and a rewarded video, and it reloads each one after use. Interstitials are limited to one per 30
 * seconds. Whether the interstitial is shown or skipped, the flow ends in ProcessWhenCloseFullAds,
 * which loads the first scene or reloads the current one depending on
 * currentTypeActionWhenCloseFullAds. The rewarded-video payout depends on currentRewardVideoMode,
 * which callers set before showing the video.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    public string appPackage;
    
    public string bannerId = "ca-app-pub-3940256099942544/6300978111";
    public string fullAdsId = "ca-app-pub-3940256099942544/1033173712";
    public string rewardAdsId = "ca-app-pub-3940256099942544/5224354917";
    
    public enum TypeActionWhenCloseFullAds { QUIT, REPLAY };
    /// <summary>
    /// Callers set this before CheckTimeToShowFullBanner. It picks which scene loads after an
    /// interstitial closes or is skipped.
    /// </summary>
    public TypeActionWhenCloseFullAds currentTypeActionWhenCloseFullAds;
    
    public static AdmobManager Instance;

    /// <summary>
    /// Time of the last interstitial shown. It starts at creation, so even the first interstitial
    /// waits 30 seconds.
    /// </summary>
    private DateTime lastTime;
    
    private InterstitialAd interstitial;
    private BannerView bannerView;
    public RewardBasedVideoAd rewardBasedVideo;
    public bool hasLoadBanner;

    /// <summary>
    /// Only ShowRewardVideoResetTime sets this, so until then it stays DateTime.MinValue and the
    /// reward-button check passes as soon as a video is loaded.
    /// </summary>
    private DateTime lastVideoTime;

    public int rewardValue;

    public bool isRemoveAds;

    /// <summary>
    /// Stops a second BannerView being created while a request is pending. Only a load failure
    /// clears it; hasLoadBanner then stays false, so ShowBanner can request again.
    /// </summary>
    private bool isRequestingBanner;

    private bool rewardVideoHandlerSet;
    
    /// <summary>
    /// Compared with the MODE_ fields when a reward is granted.
    /// </summary>
    public int currentRewardVideoMode;

    public int MODE_ADDCOIN = 1;

    public int MODE_TRY_CHAR = 2;

    public int MODE_DOUBLE_COIN = 3;
    
    void Awake()
    {
        lastTime = DateTime.UtcNow;
        // The first instance keeps itself and starts all three ad loads. A later copy from a
        // reloaded scene destroys itself, and its OnDestroy returns early because its ad objects
        // were never created.
        if (Instance == null)
        {
            Instance = this;

            // Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);
            RequestBanner();
            RequestInterstitial();
            RequestRewardBasedVideo();
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    public void CheckTimeToShowFullBanner()
    {
        // With no interstitial ready, start a new load and run the scene action at once so the
        // flow does not stall.
        if (!interstitial.IsLoaded())
        {
            RequestInterstitial();
            ProcessWhenCloseFullAds();
            return;
        }
        
        DateTime currentTime = DateTime.UtcNow;
 
        double millisSinceLastAds = (currentTime - lastTime).TotalMilliseconds;
        // Example: 12,000 ms since the last ad skips it and runs the scene action now. 31,000 ms
        // shows the ad, and the scene action then runs from HandleOnFullAdsClose.
        if (millisSinceLastAds > 30000) // Wait 30000 ms
        {
            // Reset before showing, so the next 30-second window starts now.
            lastTime = currentTime;
 
            ShowFullBanner();
        }
        else
        {
            ProcessWhenCloseFullAds();
        }
    }

    public void ProcessWhenCloseFullAds()
    {
        // QUIT loads scene index 0; REPLAY reloads the index of the scene currently loaded.
        switch (currentTypeActionWhenCloseFullAds)
        {
            case TypeActionWhenCloseFullAds.QUIT:
                Application.LoadLevel(0);
                break;
            case TypeActionWhenCloseFullAds.REPLAY:
                Application.LoadLevel(Application.loadedLevel);
                break;
        }
    }

    public void ShowFullBanner()
    {
        if (interstitial.IsLoaded())
        {
            // Then show the ad.
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    private void RequestBanner()
    {
        if (!isRequestingBanner && !hasLoadBanner)
        {
            isRequestingBanner = true;

            // Create a 320x50 banner at the bottom of the screen.
            bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);

            // Register for ad events.
            bannerView.OnAdLoaded += HandleOnBannerLoaded;
            bannerView.OnAdFailedToLoad += HandleOnBannerLoadFailed;

            // Load a banner ad.
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    public void HandleOnBannerLoaded(object sender, EventArgs args)
    {
        // Marking the banner loaded first makes ShowBanner show it rather than request it again.
        hasLoadBanner = true;
        ShowBanner();
    }

    public void HandleOnBannerLoadFailed(object sender, EventArgs args)
    {
        isRequestingBanner = false;
    }

    public void ShowBanner()
    {
        if (!hasLoadBanner)
        {
            RequestBanner();
        }
        else if (GameController.Instance != null)
        {
            // While the game state is Playing the banner is left as is. In any other state, or
            // with no GameController, the banner is shown.
            if (GameController.Instance.GSM.gameState != GameState.Playing)
            {
                bannerView.Show();
            }
        }
        else
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
    }

    private void RequestInterstitial()
    {
        // The old ad's close handler is removed before the ad is destroyed, so one close cannot
        // run the scene action twice. A new ad object is built for each load.
        if (interstitial != null)
        {
            interstitial.OnAdClosed -= HandleOnFullAdsClose;
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(fullAdsId);
        interstitial.OnAdClosed += HandleOnFullAdsClose;

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void HandleOnFullAdsClose(object sender, EventArgs args)
    {
        // Run the scene action first, then preload the next interstitial.
        ProcessWhenCloseFullAds();
        RequestInterstitial();
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // RewardBasedVideoAd.Instance is one shared object, so the handlers are attached once.
        // Later calls only issue a new load.
        if (!rewardVideoHandlerSet)
        {
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardVideoHandlerSet = true;
        }


        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardAdsId);
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Example: with rewardValue 50 in add-coin mode, the saved coin total rises by 50. In
        // double-coin mode a current coin count of 120 becomes 240 and the coin display refreshes.
        if (currentRewardVideoMode == MODE_ADDCOIN)
        {
            DataScript.Instance.AddCoin(rewardValue);
        }
        else if (currentRewardVideoMode == MODE_DOUBLE_COIN)
        {
            GameController.Instance.currentCoin = GameController.Instance.currentCoin * 2;
            UI_Coin.instance.UpdateCoin();
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Reload at once so the next video can be ready.
        RequestRewardBasedVideo();
    }

    public void ShowRewardVideo()
    {
        // Show the ad, when it's loaded.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    public void ShowRewardVideoResetTime()
    {
        ShowRewardVideo();
        lastVideoTime = DateTime.UtcNow;
    }
    
    void OnDestroy()
    {
        if (bannerView == null && interstitial == null)
        {
            return;
        }
        DestroyBanner();
        interstitial.Destroy();
    }

    public bool HasLoadVideo()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public bool CheckTimeToShowRewardButton()
    {
        if (!HasLoadVideo())
        {
            return false;
        }

        DateTime currentTime = DateTime.UtcNow;

        double millisSinceLastAds = (currentTime - lastVideoTime).TotalMilliseconds;
        // Example: a video shown 20 s ago gives false; after 31 s the check gives true, provided a
        // video is loaded.
        if (millisSinceLastAds > 30000) // Wait 30000 ms
        {
            return true;
        }

        return false;
    }

}
