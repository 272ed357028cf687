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
using System.Threading.Tasks;


namespace WebOLO
{
    // seting up splash screen 
    [Activity(Label = "WebOLO", MainLauncher = true , Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]
    public class SplashScreen : Activity
    {
        /// <summary>
        /// async void lets OnCreate return so the logo is drawn while the delay runs.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);
            // The application context is taken before the await, and the check after the delay
            // uses it.
            Context context = this.ApplicationContext;
            // Delay to showcase the logo 
            await Task.Delay(1000);
            // Launch the app if the user is connected to the internet 
            if (isOnline(context))
            {
                // Unlike the offline branch, the splash screen is not finished here and stays
                // below MainActivity.
                StartActivity(typeof(MainActivity));
            }
            // Otherwise never launch the website and take the user to reload screen
            else
            {
                StartActivity(typeof(ReloadScreen));
                Finish();
            }
        }
		
		
        // Returns a boolean if the user is connected to the internet
        public bool isOnline(Context context)
        {
            ConnectivityManager conMgr = (ConnectivityManager)context.GetSystemService(Service.ConnectivityService);
            NetworkInfo info = conMgr.ActiveNetworkInfo;
            return (info != null && info.IsConnected);
        }
    }
}
