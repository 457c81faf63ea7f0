/*
 * Creates a 360 by 50 banner at the top of the screen when the object starts, loads it with a
 * default request and shows it.
 */
using UnityEngine;

public class StartAdmob : MonoBehaviour {

	private GoogleMobileAds.Api.BannerView bannerView;

	void Start () {
		
		GoogleMobileAds.Api.AdSize adSize = new GoogleMobileAds.Api.AdSize(360, 50);
		
		
		bannerView = new GoogleMobileAds.Api.BannerView("ca-app-pub-0000000000000000/0000000000", adSize, GoogleMobileAds.Api.AdPosition.Top);
		
		
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		
		
		bannerView.LoadAd(request);
		
		

		bannerView.Show();
	}
}
