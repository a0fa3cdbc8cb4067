// Stand-in for the Adjust SDK: no server is reached; OnCreate gives the install an adid and hands ADJUST_DEEPLINK on as the deferred deep link.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public interface IOnAttributionChangedListener { }
    public interface IOnSessionTrackingFailedListener { }
    public interface IOnSessionTrackingSucceededListener { }
    public interface IOnEventTrackingFailedListener { }
    public interface IOnEventTrackingSucceededListener { }
    public interface IOnDeeplinkResponseListener { bool LaunchReceivedDeeplink(Android.Net.Uri deeplink); }
    public class AdjustAttribution { }
    public class AdjustSessionFailure { }
    public class AdjustSessionSuccess { }
    public class AdjustEventFailure { }
    public class AdjustEventSuccess { }
    public enum LogLevel { Verbose }

    public class AdjustConfig
    {
        internal IOnDeeplinkResponseListener DeeplinkListener;
        public AdjustConfig(Context context, string appToken, string environment) { }
        public void SetLogLevel(LogLevel logLevel) { }
        public void SetSendInBackground(bool sendInBackground) { }
        public void SetOnDeeplinkResponseListener(IOnDeeplinkResponseListener listener) => DeeplinkListener = listener;
    }

    public static class Adjust
    {
        public static string Adid { get; private set; }
        public static bool Active { get; private set; }

        public static void OnCreate(AdjustConfig config)
        {
            // The real SDK gets the adid from its servers, not at once.
            Adid = Guid.NewGuid().ToString("N");
            var link = Environment.GetEnvironmentVariable("ADJUST_DEEPLINK");
            // The listener's answer is ignored. In the real SDK, returning true lets Adjust open
            // the link itself.
            if (!string.IsNullOrEmpty(link)) Task.Delay(500).ContinueWith(_ => config.DeeplinkListener?.LaunchReceivedDeeplink(Android.Net.Uri.Parse(link)));
        }

        public static void OnResume() => Active = true;
        public static void OnPause() => Active = false;
    }
}
