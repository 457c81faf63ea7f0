// Stand-in for the Google Mobile Ads banner: a plain ad stand-in that fetches nothing and logs that the banner shows.
// AdPosition is declared in src/GoogleMobileAds/Api/AdsHash.cs.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { }

        public void Show()
        {
            Debug.Log("Banner ad " + adUnitId + " (" + size.width + "x" + size.height + ") shows at the " + position);
        }
    }
}
