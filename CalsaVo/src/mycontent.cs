/*
 * Launcher activity that shows a WebView whose content depends on a referral check. OnCreate sets
 * the layout, initializes Audience Network and starts loadpageAsync. That method shows a spinner
 * and awaits sclass.checkreferral. If referred, it saves the Adjust device id and loads a URL from
 * sclass.buildurl; otherwise it loads a banner ad, an interstitial ad and a fixed page.
 * CustomWebClient dismisses the spinner when a page finishes, and AdListener shows the
 * interstitial once it loads.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;

using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using Com.Adjust.Sdk;

namespace CalsaVo
{
    [Activity(Label = "mycontent", MainLauncher = true)]
    public class mycontent : Activity
    {
        ProgressDialog Progressbar;
        WebView mywebview;

        mypclXam.MyClass sclass = new mypclXam.MyClass();

        InterstitialAd mInterstitialAd;
        AdView adView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.activity_mycontent);

            AudienceNetworkAds.Initialize(this);

            // The returned task is not awaited, so OnCreate returns at the first await inside and
            // any exception in the task is not seen here.
            this.loadpageAsync();
        }

        public void showdialog()
        {
            Progressbar = new ProgressDialog(this);
            Progressbar.SetCancelable(false);
            Progressbar.SetMessage("Loading");
            Progressbar.SetProgressStyle(ProgressDialogStyle.Spinner);
            Progressbar.Progress = 0;
            Progressbar.Max = 100;
            Progressbar.Show();
        }


        public override void OnBackPressed()
        {
            // mywebview stays null until loadurl runs, so a back press before that closes the
            // activity through the base call.
            if (mywebview?.CanGoBack() == true)
            {
                mywebview.GoBack();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public async Task loadpageAsync()
        {
            showdialog();

            bool referred = await sclass.checkreferral();

            string AID = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);

            if (referred)
            {
                try
                {
                    // The id is written only while the stored value is empty, so the first one
                    // saved is kept on later launches; exceptions here are swallowed so the page
                    // still loads.
                    if (Preferences.Get("adjid", "") == "")
                    {
                        Preferences.Set("adjid", Adjust.Adid);
                    }
                }
                catch { }

                // The Android ID read above goes into the URL built here; the unreferred branch
                // does not use it.
                this.loadurl(sclass.buildurl("com.trendy.calsavo", AID, "contenthost"));
            }
            else
            {
                adView = new AdView(this, "YOUR_BANNER_PLACEMENT_ID", AdSize.BannerHeight50);

                LinearLayout adContainer = (LinearLayout)FindViewById(Resource.Id.banner_container);

                adContainer.AddView(adView);

                adView.LoadAd();

                mInterstitialAd = new InterstitialAd(this, "YOUR_INTERSTITIAL_PLACEMENT_ID");
                mInterstitialAd.LoadAd();

                mInterstitialAd.SetAdListener(new AdListener(this));

                this.loadurl("https://contenthost.example/m.html");
            }

        }

        public void loadurl(string myurl)
        {
            // Each call sets mywebview, which OnBackPressed relies on, and attaches a new client
            // that holds this activity.
            mywebview = FindViewById<Android.Webkit.WebView>(Resource.Id.webView1);

            mywebview.Settings.JavaScriptEnabled = true;

            mywebview.SetWebViewClient(new CustomWebClient(this));

            mywebview.LoadUrl(myurl);
        }

        public class JavascriptResult : Java.Lang.Object, Android.Webkit.IValueCallback
        {
            public string Result;
        }

        public class CustomWebClient : WebViewClient

        {
            private readonly mycontent mainactivity;
            public CustomWebClient(mycontent mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // OnPageFinished runs for each finished page, including later navigations after
                // the spinner is gone; any error from Dismiss is ignored.
                try
                {
                    mainactivity.Progressbar.Dismiss();
                }
                catch { }
            }

        }


        public class AdListener : Activity, IInterstitialAdListener
        {
            private readonly mycontent mainactivity;
            public AdListener(mycontent mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public void OnAdClicked(IAd p0)
            {

            }

            public void OnAdLoaded(IAd p0)
            {
                // The interstitial is shown as soon as it has loaded, on top of the web page, with
                // no user action.
                mainactivity.mInterstitialAd.Show();
            }

            public void OnError(IAd p0, AdError p1)
            {

            }

            public void OnInterstitialDismissed(IAd p0)
            {

            }

            public void OnInterstitialDisplayed(IAd p0)
            {

            }

            public void OnLoggingImpression(IAd p0)
            {

            }
        }
    }
}
