// Stand-in for the Android host (Mono.Android): what the phone's screen would show is written to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Java.Lang
{
    public class Object { }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) => this.text = text;
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object { }
    public class Context : Java.Lang.Object { public ContentResolver ContentResolver { get; } = new ContentResolver(); }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Both arguments are ignored: every name gives the same value, taken from the machine
            /// name, whereas Android looks up the named secure setting.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)))[..16].ToLowerInvariant();
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object { }
}

namespace Android.Widget
{
    public class LinearLayout : View
    {
        readonly List<View> children = new List<View>();
        public void AddView(View child) => children.Add(child);
        public View GetChildAt(int index) => children[index];
    }
}

namespace Android.Webkit
{
    public interface IValueCallback { }
    public class WebSettings { public bool JavaScriptEnabled { get; set; } }
    public class WebViewClient : Java.Lang.Object { public virtual void OnPageFinished(WebView view, string url) { } }

    public class WebView : View
    {
        readonly Stack<string> history = new Stack<string>();
        WebViewClient client;
        public WebSettings Settings { get; } = new WebSettings();
        public string Url => history.Count > 0 ? history.Peek() : null;
        public void SetWebViewClient(WebViewClient webViewClient) => client = webViewClient;
        /// <summary>
        /// Loading here is synchronous, and OnPageFinished runs before LoadUrl returns. Android
        /// loads in the background and calls OnPageFinished later.
        /// </summary>
        public void LoadUrl(string url) { history.Push(url); Show(); }
        public bool CanGoBack() => history.Count > 1;
        public void GoBack() { if (CanGoBack()) { history.Pop(); Show(); } }

        void Show() { Console.WriteLine("Page loaded: " + Url); client?.OnPageFinished(this, Url); }
    }
}

namespace Android.App
{
    public class ApplicationAttribute : Attribute { public bool AllowBackup { get; set; } }
    public class ActivityAttribute : Attribute { public string Label { get; set; } public bool MainLauncher { get; set; } }
    public enum ProgressDialogStyle { Spinner }

    public class Application : Context
    {
        internal static readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public virtual void OnCreate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Add(callback);

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
        }
    }

    public class Activity : Context
    {
        readonly Dictionary<int, View> views = new Dictionary<int, View>();
        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        public bool IsFinishing { get; private set; }
        public virtual void OnBackPressed() => IsFinishing = true;
        public View FindViewById(int id) => views.GetValueOrDefault(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void Start()
        {
            OnCreate(null);
            Application.Callbacks.ForEach(c => c.OnActivityResumed(this));
        }

        public void Pause() => Application.Callbacks.ForEach(c => c.OnActivityPaused(this));

        public void SetContentView(int layoutResID)
        {
            var resource = GetType().Assembly.GetTypes().Where(t => t.DeclaringType?.Name == "Resource").ToList();
            var layout = resource.Single(t => t.Name == "Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            // Only elements with an android:id are made, each one by its parameterless constructor
            // and none nested in its parent. Android builds the whole view tree from the compiled
            // layout.
            foreach (var element in XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", layout + ".xml")).DescendantsAndSelf())
            {
                var id = (string)element.Attribute(android + "id");
                if (id == null) continue;
                var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
                views[(int)resource.Single(t => t.Name == "Id").GetField(id.Split('/')[1]).GetValue(null)] = (View)Activator.CreateInstance(type);
            }
        }
    }

    public class ProgressDialog : Java.Lang.Object
    {
        string message;
        public ProgressDialog(Context context) { }
        public int Progress { get; set; }
        public int Max { get; set; }
        public void SetCancelable(bool flag) { }
        public void SetMessage(string text) => message = text;
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public void Show() => Console.WriteLine("Dialog shown: " + message);
        public void Dismiss() => Console.WriteLine("Dialog dismissed");
    }
}
