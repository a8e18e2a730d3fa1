using GoogleMobileAds.Api;
using UnityEngine;

public class AdsManager : MonoBehaviour {
    public static bool AdsRemove = false;

    BannerView bannerView;

	// Use this for initialization
	void Start () {
        RequestBanner();
	}

    /// <summary>
    /// Any existing banner is destroyed first, so calling this again after AdsRemove is set clears
    /// the banner without creating a new one.
    /// </summary>
    public void RequestBanner() {
        if(bannerView != null) {
            bannerView.Destroy();
        }

        if (AdsRemove) return;

        string adUnitId = "YOUR_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        bannerView.LoadAd(CreateAdRequest());
    }

    private AdRequest CreateAdRequest() {
        return new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("0123456789ABCDEF0123456789ABCDEF").AddKeyword("game").SetGender(Gender.Unknown).SetBirthday(System.DateTime.Now).TagForChildDirectedTreatment(true).AddExtra("color_bg", "000000FF").Build();
    }

    /// <summary>
    /// Both of these do nothing when there is no banner, as when AdsRemove was already set before
    /// Start.
    /// </summary>
    public void BannerHide() {
        if (bannerView != null)
            bannerView.Hide();
    }

    public void BannerShow() {
        if (bannerView != null)
            bannerView.Show();
    }
}
