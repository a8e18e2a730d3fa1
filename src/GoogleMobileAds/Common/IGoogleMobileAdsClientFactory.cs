using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Each ad client pairs a create call with LoadAd and a destroy call. Banner and native express
    /// views take either an AdPosition or x,y screen coordinates. Only the interstitial client
    /// offers IsLoaded for checking readiness before showing; the banner and native express clients
    /// report readiness through OnAdLoaded.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads client using the specified Google AdMob App ID.
        void Initialize(string appId);
    }

    // Represents a client interface that can be implemented by native platform clients.
    public interface IBannerClient
    {
        // Event fired when an ad request received an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Event fired when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when the user is about to return to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdOpening;

        // Event fired when the banner ad has completely left the screen.    
        event EventHandler<EventArgs> OnAdClosed;

        // Event fired when the user has left the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner view and positions it at (x,y) on screen.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an advertisement.
        void LoadAd(AdRequest request);

        // Shows the ad on the screen.
        void ShowBannerView();

        // Hides the ad on the screen.  
        void HideBannerView();

        // Destroys the banner and releases UI resources consumed by it. 
        void DestroyBannerView();
    }

    // Represents a client interface that can be implemented by native platform clients.
    public interface IAdLoaderClient
    {
        // Event fired when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when a new ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an advertisement.
        void LoadAd(AdRequest request);
    }

    // Represents a client interface that can be implemented by native platform clients.
    public interface ICustomNativeTemplateClient
    {
        // Returns this native response's template id.
        string GetTemplateId();

        // Returns byte[] represention of the image for the corresponding key
        byte[] GetImageByteArray(string key);

        // Returns the list of asset keys associated with this native ad.
        List<String> GetAvailableAssetNames();

        // Returns the string associated with this assetName.
        string GetText(string key);

        // Function performs clickout action for specified assetName.
        void PerformClick(string assetName);

        // Records the impression for this ad.
        void RecordImpression();
    }

    // Represents a client interface that can be implemented by native platform clients.    
    public interface INativeExpressAdClient
    {
        // Event fired when an ad request received an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Event fired when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when the user is about to return to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdOpening;

        // Event fired when the native express ad has completely left the screen.
        event EventHandler<EventArgs> OnAdClosed;

        // Event fired when the user has left the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view and positions it at (x,y) on screen.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an advertisement.
        void LoadAd(AdRequest request);

        // Shows the ad on the screen.
        void ShowNativeExpressAdView();

        // Hides the ad on the screen.  
        void HideNativeExpressAdView();

        // Destroys the native express ad and releases UI resources consumed by it. 
        void DestroyNativeExpressAdView();
    }

    // Represents a client interface that can be implemented by native platform clients.
    public interface IInterstitialClient
    {
        // Event fired when an ad request received an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Event fired when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when the user is about to return to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdOpening;

        // Event fired when the interstitial ad has completely left the screen.          
        event EventHandler<EventArgs> OnAdClosed;

        // Event fired when the user has left the app.               
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an advertisement.
        void LoadAd(AdRequest request);

        // Checks if an interstitial ad is loaded and ready to be displayed.
        bool IsLoaded();

        // Displays an interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial and releases UI resources consumed by it. 
        void DestroyInterstitial();
    }
}
