/*
 * Application class that starts the Adjust SDK when the process starts and forwards activity
 * resume and pause events to it. OnCreate builds the config, registers this class as the deeplink
 * listener, starts the SDK, then registers lifecycle callbacks that call Adjust.OnResume and
 * Adjust.OnPause. A deferred deeplink delivered by the SDK is URL-encoded and kept in Preferences
 * under "dlink" for later reads.
 */
using System;
using System.Net;

using Android.App;
using Android.Runtime;

using Com.Adjust.Sdk;
using Xamarin.Essentials;

namespace CalsaVo
{
    [Application (AllowBackup = true)]
    public class myapp : Application, IOnAttributionChangedListener, IOnSessionTrackingFailedListener, IOnSessionTrackingSucceededListener, IOnEventTrackingFailedListener, IOnEventTrackingSucceededListener, IOnDeeplinkResponseListener
    {
        /// <summary>
        /// Xamarin needs this JNI constructor to create the managed Application from its Java peer.
        /// </summary>
        public myapp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnCreate()
        {
            base.OnCreate();

            var config = new AdjustConfig(this, "YOUR_ADJUST_APP_TOKEN", "production");
            config.SetLogLevel(LogLevel.Verbose);
            config.SetSendInBackground(true);
            // Only the deeplink listener is set here; the other listener methods this class
            // implements have empty bodies.
            config.SetOnDeeplinkResponseListener(this);

            Adjust.OnCreate(config);

            // Without these callbacks the SDK would not see activities come to the foreground or
            // leave it.
            RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());

        }

        private class ActivityLifecycleCallbacks : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            public void OnActivityPaused(Activity activity)
            {
                Adjust.OnPause();
            }

            public void OnActivityResumed(Activity activity)
            {
                Adjust.OnResume();
            }

            public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
            {
            }

            public void OnActivityDestroyed(Activity activity)
            {
            }

            public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState)
            {
            }

            public void OnActivityStarted(Activity activity)
            {
            }

            public void OnActivityStopped(Activity activity)
            {
            }
        }

        public void OnAttributionChanged(AdjustAttribution attribution)
        {
        }


        public void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure)
        {
        }


        public void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess)
        {
        }


        public void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure)
        {
        }


        public void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess)
        {
        }

        public bool LaunchReceivedDeeplink(Android.Net.Uri deeplink)
        {
            Preferences.Set("dlink", WebUtility.UrlEncode(deeplink.ToString()));
            return false;
        }
    }
}
