namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Screen edge that a banner is anchored to.
	/// </summary>
	public enum AdPosition {
		Top,
		Bottom
	}
}
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Unknown is listed first, so it is the default value.
	/// </summary>
	public enum Gender {
		Unknown,
		Male,
		Female
	}
}
namespace GoogleMobileAds.Common
  {
    /// <summary>
    /// Callbacks a platform ad client raises for load, failure, open, close and leave-app events.
    /// </summary>
    internal interface IAdListener {
      void FireAdLoaded();
      void FireAdFailedToLoad(string message);
      void FireAdOpened();
      void FireAdClosing();
      void FireAdClosed();
      void FireAdLeftApplication();
    }
  }
namespace GoogleMobileAds.Common
{
  internal interface IGoogleMobileAdsBannerClient {
    // Creates a BannerView.
    void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
			  GoogleMobileAds.Api.AdPosition position);

    // Loads an ad.
    void LoadAd(GoogleMobileAds.Api.AdRequest request);

    // Shows the banner view on the screen.
    void ShowBannerView();

    // Hides the banner view from the screen.
    void HideBannerView();

    // Destroys the BannerView.
    void DestroyBannerView();
  }
}
namespace GoogleMobileAds.Common
{
  
  internal interface IGoogleMobileAdsInterstitialClient {
    // Creates an interstitial.
    void CreateInterstitialAd(string adUnitId);

    // Loads an ad.
    void LoadAd(GoogleMobileAds.Api.AdRequest request);

    // Returns true if the ad has been loaded and is ready to be displayed.
    bool IsLoaded();

    // Shows the interstitial on the screen.
    void ShowInterstitial();

    // Destroys the interstitial.
    void DestroyInterstitial();
  }
}
namespace AnimationOrTween
{
	/// <summary>
	/// Reverse and Forward are -1 and 1 so the value can act as a play-direction sign. Toggle is 0.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
namespace AnimationOrTween
{
	/// <summary>
	/// Input event that starts a tween or animation. The True and False variants match only that
	/// state of the event.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the target object is disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// If the target object is disabled, enable it and carry on.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Ignore the target object's disabled state. This is generally NOT what you want to do.
		/// </summary>

		IgnoreDisabledState = 2,
	}
}
namespace AnimationOrTween
{
	/// <summary>
	/// The signs follow Direction: -1 acts after a reverse play, 1 after a forward play.
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Disable the object after this action is finished playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not actively disable the object after this action.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the object after this action is finished playing forward.
		/// </summary>

		DisableAfterForward = 1,
	}
}
