// Stand-in for the ad kit's banner: no ads are served; the ad service is not rebuilt.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>Keeps and logs whether it is loaded, shown and destroyed; a destroyed banner shows nothing again.</summary>
    public class BannerView
    {
        public bool loaded { get; private set; }
        public bool shown { get; private set; }
        public bool destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Debug.Log("Banner: created at " + position);
        }

        /// <summary>A loaded banner shows itself.</summary>
        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            loaded = shown = true;
            Debug.Log("Banner: loaded and shown");
        }

        public void Show()
        {
            if (destroyed || !loaded || shown) return;
            shown = true;
            Debug.Log("Banner: shown");
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Debug.Log("Banner: hidden");
        }

        public void Destroy()
        {
            destroyed = true;
            shown = false;
            Debug.Log("Banner: destroyed");
        }
    }
}
