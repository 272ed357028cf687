using Android.Runtime;
using Android.Content.PM;
using Android.Content;
using Android.Net;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Views;


namespace WebOLO
{
    // Reload screen is the screen to welcome the user back to the app
    [Activity(Label = "ReloadScreen", MainLauncher = false, Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]
    public class ReloadScreen : Activity
    {
        Button reloadButton;
        /// <summary>
        /// Reached from the splash screen, MainActivity or the receiver whenever there is no
        /// connection.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_reload);
            reloadButton = FindViewById<Button>(Resource.Id.button);
			
			// when the reload button is pushed it launches the splash screen again 
            reloadButton.Click += delegate
            {
                // Going through the splash screen checks the connection again before the website
                // is opened.
                StartActivity(typeof(SplashScreen));
                Finish();
            };
        }
    }
}
