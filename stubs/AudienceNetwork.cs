// Stand-in for Facebook's Audience Network: no ad server is reached; a shown ad is a line on the console.
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;

namespace Xamarin.Facebook.Ads
{
    public static class AudienceNetworkAds { public static void Initialize(Context context) { } }
    public interface IAd { }
    public class AdError { }
    public class AdSize { public static readonly AdSize BannerHeight50 = new AdSize(); }
    /// <summary>
    /// Only OnAdLoaded is declared. The real listener also requires error, click, impression,
    /// display and dismiss callbacks.
    /// </summary>
    public interface IInterstitialAdListener { void OnAdLoaded(IAd ad); }

    public class AdView : View, IAd
    {
        public AdView(Context context, string placementId, AdSize adSize) { }
        public void LoadAd() => Console.WriteLine("Banner shown");
    }

    public class InterstitialAd : IAd
    {
        IInterstitialAdListener listener;
        public InterstitialAd(Context context, string placementId) { }
        public void SetAdListener(IInterstitialAdListener adListener) => listener = adListener;
        public void LoadAd() => Task.Delay(300).ContinueWith(_ => listener?.OnAdLoaded(this));
        public bool Show() { Console.WriteLine("Interstitial shown"); return true; }
    }
}
