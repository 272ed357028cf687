// One test for each job of WebOLO, run on the stand-in phone, whose state they share
using System.Threading.Tasks;
using Android.App;
using Android.Net;
using Android.Webkit;
using Xunit;

namespace WebOLO.Tests
{
    public class JobTests
    {
        /// <summary>
        /// The page the main screen's WebView is expected to show right after launch, and the one a
        /// back step returns to.
        /// </summary>
        const string Start = "https://www.portal.example/webolo/Account/Logoff";

        // Waits out the splash's delay
        static async Task<Activity> Shows<T>()
        {
            // At most 100 tries 50 ms apart, so about 5 seconds; if the screen never appears, the
            // IsType check below fails the test.
            for (int i = 0; i < 100 && !(Device.Top is T); i++)
            {
                await Task.Delay(50);
            }
            Assert.IsType<T>(Device.Top);
            return Device.Top;
        }

        static async Task<WebView> Launch(ConnectivityType? network)
        {
            Device.SetNetwork(network);
            // Launch clears the shared stack and receivers, so each test starts fresh; the network
            // is set first so the splash already sees it.
            Device.Launch(typeof(SplashScreen).Assembly);
            return (await Shows<MainActivity>()).FindViewById<WebView>(Resource.Id.webview);
        }

        [Fact]
        public async Task LaunchOnlineShowsThePortal()
        {
            WebView web = await Launch(ConnectivityType.Wifi);
            Assert.Equal(Start, web.Url);
            Assert.True(web.Settings.JavaScriptEnabled);
            // The default user agent is expected to keep its text and gain a space plus the
            // user_agent_suffix string.
            Assert.EndsWith(" " + Device.Top.GetString(Resource.String.user_agent_suffix), web.Settings.UserAgentString);
        }

        [Fact]
        public async Task LaunchOfflineShowsReloadUntilOnline()
        {
            Device.SetNetwork(null);
            Device.Launch(typeof(SplashScreen).Assembly);
            await Shows<ReloadScreen>();
            // A reload click while still offline must not push a second screen onto the stack.
            Assert.Single(Device.Stack);
            Device.Click();
            await Shows<ReloadScreen>();
            Assert.Single(Device.Stack);
            Device.SetNetwork(ConnectivityType.Wifi);
            Device.Click();
            await Shows<MainActivity>();
        }

        [Fact]
        public async Task OnlyPortalLinksAreLoadedByTheClient()
        {
            WebView web = await Launch(ConnectivityType.Wifi);
            HybridWebViewClient client = new HybridWebViewClient();
            // The mixed case shows that the portal host is matched regardless of case; the client
            // loads such a link itself and returns true.
            string link = "HTTPS://WWW.Portal.Example/webolo/Home";
            Assert.True(client.ShouldOverrideUrlLoading(web, link));
            Assert.False(client.ShouldOverrideUrlLoading(web, "https://other.example/"));
            Assert.Equal(link, web.Url);
        }

        [Fact]
        public async Task BackWalksTheWebHistoryThenIsBlocked()
        {
            WebView web = await Launch(ConnectivityType.Wifi);
            Device.Tap("https://www.portal.example/webolo/Home");
            Device.Back();
            Assert.Equal(Start, web.Url);
            // At the first page, back is swallowed rather than finishing the main screen.
            Device.Back();
            Assert.IsType<MainActivity>(Device.Top);
        }

        [Fact]
        public async Task NetworkLossShowsReloadWhileTheAppRuns()
        {
            await Launch(ConnectivityType.Wifi);
            Device.SetNetwork(ConnectivityType.Mobile);
            Assert.IsType<MainActivity>(Device.Top);
            Device.SetNetwork(null);
            Assert.IsType<ReloadScreen>(Device.Top);
            Device.SetNetwork(ConnectivityType.Wifi);
            Device.Click();
            await Shows<MainActivity>();
            // Reconnecting must leave exactly one connectivity receiver, not one more per loss.
            Assert.Single(Device.Receivers);

            await Launch(ConnectivityType.Wifi);
            // While paused by Home, a network loss changes nothing until the screen is opened
            // again; then the main screen leaves the stack.
            Device.Home();
            Device.SetNetwork(null);
            Assert.IsType<MainActivity>(Device.Top);
            Device.Open();
            Assert.IsType<ReloadScreen>(Device.Top);
            Assert.DoesNotContain(Device.Stack, activity => activity is MainActivity);
        }
    }
}
