// Plays the phone's part: starts the app as Android does, follows a link in the page, presses Back, pauses.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Webkit;

var types = typeof(CalsaVo.Resource).Assembly.GetTypes();
var app = (Application)Activator.CreateInstance(types.Single(t => t.IsDefined(typeof(ApplicationAttribute))), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
app.OnCreate();
var screen = (Activity)Activator.CreateInstance(types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
screen.Start();
var web = screen.FindViewById<WebView>(CalsaVo.Resource.Id.webView1);
while (web.Url == null) await Task.Delay(100);
await Task.Delay(1000);
web.LoadUrl("https://contenthost.example/next.html");
screen.OnBackPressed();
screen.Pause();
