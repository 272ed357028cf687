// A plain stand-in for the Android host (Mono.Android), so that WebOLO builds and runs on net10.0:
// only the types and members that src/Source calls, and Device, which plays the phone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Runtime
{
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Views
{
    public enum SoftInput { AdjustPan }

    public enum Keycode { Back }

    public class KeyEvent { }

    public class View
    {
        public int Id { get; set; }
    }
}

namespace Android.Widget
{
    public class Button : View
    {
        public event EventHandler Click;

        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android; wv)";
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    public class WebView : View
    {
        readonly List<string> history = new();
        WebViewClient client;

        public WebSettings Settings { get; } = new();

        public string Url => history.LastOrDefault();

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public bool CanGoBack() => history.Count > 1;

        public void LoadUrl(string url)
        {
            history.Add(url);
            Show();
        }

        public void GoBack()
        {
            // Drops the current page outright, unlike Android's WebView, which keeps it as a
            // forward entry.
            history.RemoveAt(history.Count - 1);
            Show();
        }

        internal void Tap(string url)
        {
            if (!client.ShouldOverrideUrlLoading(this, url))
            {
                LoadUrl(url);
            }
        }

        void Show() => Console.WriteLine($"web: {Url} ({Settings.UserAgentString})");
    }
}

namespace Android.Net
{
    public enum ConnectivityType { Mobile, Wifi }

    public class NetworkInfo(ConnectivityType type)
    {
        /// <summary>
        /// Always true in this stub, unlike Android, where it reports whether the network is
        /// actually connected.
        /// </summary>
        public bool IsConnected => true;
        public ConnectivityType Type => type;
    }

    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Device.Network is ConnectivityType type ? new NetworkInfo(type) : null;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent(Context context, Type type)
    {
        internal Type Type = type;
        internal ActivityFlags Flags;

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }

    public class IntentFilter(string action)
    {
        internal string Action = action;
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public abstract class Context
    {
        public const string ConnectivityService = "connectivity";

        public Context ApplicationContext => Application.Context;

        /// <summary>
        /// Ignores the name and returns a new ConnectivityManager for any service, unlike Android,
        /// which returns the service named and null for a name it does not know.
        /// </summary>
        public object GetSystemService(string name) => new ConnectivityManager();

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public void StartActivity(Intent intent)
        {
            if (!(this is Activity) && !intent.Flags.HasFlag(ActivityFlags.NewTask))
            {
                throw new InvalidOperationException("A start from outside an activity needs NewTask");
            }
            Device.Start(intent.Type);
        }

        // Kept per context, as on Android
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Device.Receivers.Add((this, receiver, filter.Action));

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (Device.Receivers.RemoveAll(r => r.Context == this && r.Receiver == receiver) == 0)
            {
                throw new ArgumentException("Receiver not registered");
            }
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class BroadcastReceiverAttribute : Attribute { }

    public abstract class Service : Context { }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        internal readonly List<View> Views = new();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        protected internal virtual void OnResume() { }

        protected internal virtual void OnPause() { }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back)
            {
                return false;
            }
            OnBackPressed();
            return true;
        }

        public void Finish() => Device.Finish(this);

        public void SetContentView(int layoutResID)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (XElement element in Xml("layout/" + Name("Layout", layoutResID)).Root.DescendantsAndSelf())
            {
                // Views go into one flat list in document order, unlike Android, which inflates
                // them into a tree; an element other than WebView or Button becomes a plain View
                // here, where Android would create the class it names.
                View view = element.Name == "WebView" ? new WebView() : element.Name == "Button" ? new Button() : new View();
                string id = (string)element.Attribute(android + "id");
                if (id != null)
                {
                    view.Id = (int)ResourceType("Id").GetField(id.Split('/')[1]).GetValue(null);
                }
                Views.Add(view);
            }
        }

        public T FindViewById<T>(int id) where T : View => (T)Views.Find(view => view.Id == id);

        public string GetString(int resId) => Xml("values/Strings").Root.Elements().First(e => (string)e.Attribute("name") == Name("String", resId)).Value;

        Type ResourceType(string kind) => GetType().Assembly.GetType(GetType().Namespace + ".Resource+" + kind);

        string Name(string kind, int id) => ResourceType(kind).GetFields().First(field => (int)field.GetValue(null) == id).Name;

        XDocument Xml(string name) => XDocument.Load(GetType().Assembly.GetManifestResourceStream(name + ".xml"));
    }

    // The phone: its network, activity stack and receivers, and what the user does
    public static class Device
    {
        public static readonly List<Activity> Stack = new();
        public static readonly List<(Context Context, BroadcastReceiver Receiver, string Action)> Receivers = new();
        internal static ConnectivityType? Network;

        public static Activity Top => Stack.LastOrDefault();

        public static void Launch(Assembly app)
        {
            Stack.Clear();
            Receivers.Clear();
            Start(app.GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        public static void SetNetwork(ConnectivityType? network)
        {
            Network = network;
            foreach (var (context, receiver, action) in Receivers.ToList())
            {
                if (action == "android.net.conn.CONNECTIVITY_CHANGE")
                {
                    // Passes a null intent, unlike Android, which delivers an Intent carrying the
                    // broadcast's action.
                    receiver.OnReceive(context, null);
                }
            }
        }

        public static void Back() => Top?.OnKeyDown(Keycode.Back, null);

        public static void Home() => Top?.OnPause();

        public static void Open()
        {
            Console.WriteLine("screen: " + Top?.GetType().Name);
            Top?.OnResume();
        }

        public static void Click() => Top?.Views.OfType<Button>().FirstOrDefault()?.PerformClick();

        public static void Tap(string url) => Top?.Views.OfType<WebView>().FirstOrDefault()?.Tap(url);

        internal static void Start(Type type)
        {
            Top?.OnPause();
            Activity activity = (Activity)Activator.CreateInstance(type);
            Stack.Add(activity);
            Console.WriteLine("screen: " + type.Name);
            activity.OnCreate(null);
            activity.OnResume();
        }

        internal static void Finish(Activity activity)
        {
            bool onTop = activity == Top;
            Stack.Remove(activity);
            if (onTop)
            {
                Open();
            }
        }
    }
}
