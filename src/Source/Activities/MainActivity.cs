using Android.Runtime;
using Android.Content.PM;
using Android.Content;
using Android.Net;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using System;

namespace WebOLO
{
    // Main Activity. Displays the website. Overrides hardware and physical buttons. 
    [Activity(Label = "WebOLO", MainLauncher = false, Theme = "@android:style/Theme.NoTitleBar.Fullscreen", WindowSoftInputMode = SoftInput.AdjustPan, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Activity
    {
        WebView webView;
	// Website starts at Logoff 
        string url = "https://www.portal.example/webolo/Account/Logoff";
        // Receiver to watch for internet changes
		NetworkChangeReceiver receiver;
		// Boolean to act on internet issues after the app is closed 
        public static bool appRunning = true;

        /// <summary>
        /// The receiver is registered before the page loads, so a connection loss during the first
        /// load still sends the user to the reload screen.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);
			// Register a receiver that is notified each time the connectivity changes 
            if (this.receiver != null)
            {
                // Only a second OnCreate on the same instance gets here; throwing stops a
                // duplicate registration of the receiver.
                throw new InvalidOperationException("Network status monitoring already active.");
            }
            receiver = new NetworkChangeReceiver();
            this.RegisterReceiver(receiver, new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
			// load our webview and load the URL 
            webView = FindViewById<WebView>(Resource.Id.webview);
            // Appends to the platform's default agent string instead of replacing it, so the
            // server sees both.
            webView.Settings.UserAgentString += " " + GetString(Resource.String.user_agent_suffix);
            webView.Settings.JavaScriptEnabled= true;
            // Without this client, links open outside the app; HybridWebViewClient decides which
            // stay in the WebView.
            webView.SetWebViewClient(new HybridWebViewClient());
            webView.LoadUrl(url);
        }

        // When the app pauses we stop reacting to internet changes and unregister our receiver
        protected override void OnPause()
        {
            base.OnPause();
            if (this.receiver != null)
            {
                try
                {
                    // appRunning is static and read by NetworkChangeReceiver; it is cleared before
                    // unregistering so a late broadcast does not open the reload screen while
                    // paused.
                    appRunning = false;
                    this.UnregisterReceiver(this.receiver);
                    // Null tells OnResume to register again. If unregistering throws, the field
                    // keeps the old receiver and OnResume registers none.
                    this.receiver = null;
                }
                catch (Exception e)
                {
                }
            }
        }

        // when the app resumes we check to make sure we are still getting reports of internet changes and running the internet check method
        protected override void OnResume()
        {
            base.OnResume();
            appRunning = true;
            if (this.receiver == null)
            {
                this.receiver = new NetworkChangeReceiver();
                this.RegisterReceiver(this.receiver, new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
            }
            // OnResume also runs right after OnCreate, so the first launch is checked too.
            if (!isOnline(Application.Context))
            {
                StartActivity(typeof(ReloadScreen));
                // Finishing here means the reload button goes back through the splash screen
                // instead of to this page.
                Finish();
            }
        }
		
        // Disable Back button 
        public override void OnBackPressed()
        {
            // block
        }
		
		
        // The back key navigates back in the web history when possible
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            webView = FindViewById<WebView>(Resource.Id.webview);
            // Returning true consumes the key; with no history the base handler runs and reaches
            // the blocked OnBackPressed.
            if ((webView != null) && (keyCode == Keycode.Back) && webView.CanGoBack())
            {
                webView.GoBack();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }
		
		
        // Returns a boolean if the user is connected to the internet
        public bool isOnline(Context context)
        {
            ConnectivityManager conMgr = (ConnectivityManager)context.GetSystemService(Service.ConnectivityService);
            NetworkInfo info = conMgr.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when there is no default network, which counts as offline.
            return (info != null && info.IsConnected);
        }
    }
}
