/*
 * Tests drive the app through the stubs with xUnit: each one sets stored values such as dlink and
 * secopening, then checks the URL the web view shows, the deep link stored at start-up, or how
 * Back walks the page history. Open starts the main-launcher activity the way the host would and
 * waits for its first page.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Provider;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using CalsaVo;
using Com.Adjust.Sdk;
using mypclXam;
using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty preference
    /// store.
    /// </summary>
    public JobTests() => File.Delete(Path.Combine(AppContext.BaseDirectory, "preferences.json"));

    static async Task Until(Func<bool> done)
    {
        // Polls at most 100 times at 50 ms, about 5 seconds. If the condition never holds, it
        // simply returns and leaves the next assert to fail.
        for (int i = 0; i < 100 && !done(); i++) await Task.Delay(50);
    }

    static async Task<(Activity, WebView)> Open()
    {
        var screen = (Activity)Activator.CreateInstance(typeof(Resource).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        screen.Start();
        var web = screen.FindViewById<WebView>(Resource.Id.webView1);
        // Url stays null until the first LoadUrl, so this waits for the activity's first page.
        await Until(() => web.Url != null);
        return (screen, web);
    }

    [Fact]
    public async Task CheckreferralFindsLinkStoredWhilePollingThenAnswersAtOnce()
    {
        var first = new MyClass().checkreferral();
        Preferences.Set("dlink", "x");
        // checkreferral starts before dlink exists, so getting true here shows that it kept
        // polling and saw the later value.
        Assert.True(await first);
        Assert.Equal("yes", Preferences.Get("secopening", ""));
        Preferences.Set("dlink", null);
        var later = new MyClass().checkreferral();
        // With secopening now stored, the second call must already be complete and must give false
        // even though dlink was removed.
        Assert.True(later.IsCompleted);
        Assert.False(await later);
    }

    [Fact]
    public void BuildurlJoinsStoredIdAndLink()
    {
        Preferences.Set("adjid", "a1");
        Preferences.Set("dlink", "l%3A");
        // The stored dlink goes into referringLink unchanged, with no second encoding, and gpsAdid
        // stays empty.
        Assert.Equal("https://h.cloudfront.net/?packageName=p&AdjustId=a1&flowName=xamBA&lang=en&deviceId=d&isPremium=false&gpsAdid=&referringLink=l%3A", new MyClass().buildurl("p", "d", "h"));
    }

    [Fact]
    public async Task AppStartStoresDeferredDeepLinkEncoded()
    {
        var app = new myapp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        Environment.SetEnvironmentVariable("ADJUST_DEEPLINK", "calsavo://promo?c=1");
        app.OnCreate();
        // The variable is cleared right away so that later tests which start the app get no
        // deferred link.
        Environment.SetEnvironmentVariable("ADJUST_DEEPLINK", null);
        // The stub delivers the link only after 500 ms, so this waits instead of reading at once.
        await Until(() => Preferences.Get("dlink", "") != "");
        Assert.Equal("calsavo%3A%2F%2Fpromo%3Fc%3D1", Preferences.Get("dlink", ""));
        Assert.False(app.LaunchReceivedDeeplink(Android.Net.Uri.Parse("calsavo://promo")));
    }

    [Fact]
    public async Task ReferredInstallOpensContentPage()
    {
        new myapp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
        Preferences.Set("dlink", "l");
        var (screen, web) = await Open();
        var id = Settings.Secure.GetString(screen.ContentResolver, Settings.Secure.AndroidId);
        Assert.Equal("https://contenthost.cloudfront.net/?packageName=com.trendy.calsavo&AdjustId=" + Adjust.Adid + "&flowName=xamBA&lang=en&deviceId=" + id + "&isPremium=false&gpsAdid=&referringLink=l", web.Url);
    }

    [Fact]
    public async Task OrganicInstallShowsFallbackAndBanner()
    {
        Preferences.Set("secopening", "yes");
        var (screen, web) = await Open();
        Assert.Equal("https://contenthost.example/m.html", web.Url);
        Assert.IsType<AdView>(screen.FindViewById<LinearLayout>(Resource.Id.banner_container).GetChildAt(0));
    }

    [Fact]
    public async Task BackShowsFirstPageAgain()
    {
        Preferences.Set("secopening", "yes");
        var (screen, web) = await Open();
        web.LoadUrl("https://contenthost.example/next.html");
        screen.OnBackPressed();
        Assert.Equal("https://contenthost.example/m.html", web.Url);
        Assert.False(screen.IsFinishing);
        screen.OnBackPressed();
        Assert.True(screen.IsFinishing);
    }
}
