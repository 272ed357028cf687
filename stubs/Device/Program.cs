// The start of WebOLO here: a stand-in phone (Device in stubs/Android) that sets the network,
// launches the app, then turns each typed line into a network or user event.
using System;
using Android.App;
using Android.Net;

ConnectivityType? Network(string name) => name == "data" ? ConnectivityType.Mobile : name == "offline" ? null : ConnectivityType.Wifi;

Device.SetNetwork(Network(args.Length > 0 ? args[0] : "wifi"));
Device.Launch(typeof(WebOLO.SplashScreen).Assembly);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    Action act = words[0] switch
    {
        "wifi" or "data" or "offline" => () => Device.SetNetwork(Network(words[0])),
        "back" => Device.Back,
        "home" => Device.Home,
        "open" => Device.Open,
        "click" => Device.Click,
        "link" when words.Length > 1 => () => Device.Tap(words[1]),
        _ => () => Console.WriteLine("type wifi, data, offline, back, home, open, click or link URL"),
    };
    act();
}
