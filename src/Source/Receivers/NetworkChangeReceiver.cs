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
    // BroadcastReceiver that is notified when the network connectivity changes
    [BroadcastReceiver]
    public class NetworkChangeReceiver : BroadcastReceiver
    {
        private NetworkState _state;
        /// <summary>
        /// Runs for every connectivity broadcast while MainActivity has it registered.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            // Reset on each broadcast so the state reflects only the current one.
            _state = NetworkState.Unknown;

            // The current active network is read instead of the broadcast extras.
            NetworkInfo networkInfo = ((ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;
            // When there is a connection change we are checking for internet or wifi, or when your internet goes out.

            if (networkInfo != null && networkInfo.IsConnected)
            {
                // We are on WIFI
                if (networkInfo.Type == ConnectivityType.Wifi)
                    _state = NetworkState.ConnectedWifi;
                else
                {
                    _state = NetworkState.ConnectedData;
                }
                // Both connected cases return here; only a lost connection reaches the redirect
                // below.
                return;
            }
            else
            {
                _state = NetworkState.Disconnected;
            }
            // So if the receiver has detected that internet has been lost and redirects the app to the reload screen 
            try {
                // appRunning is false between OnPause and OnResume, so nothing opens while the app
                // is in the background.
                if (MainActivity.appRunning)
                {
                    Intent i = new Intent(context, typeof(ReloadScreen));
			
					// Flag NEW_TASK is needed to launch an activity from outside an activity
                    i.SetFlags(ActivityFlags.NewTask);

                    // Started from the application context, not an activity, which is why NEW_TASK
                    // is set.
                    Application.Context.StartActivity(i);


                }
            }
            // Failures to launch the reload screen are ignored
            catch (Exception e) {
 
            }
        }
    }
}
