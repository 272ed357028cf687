/*
 * Picks how the web view handles each navigation: URLs containing the site host are loaded
 * explicitly into the same web view, and any other URL goes to the web view's normal loading.
 */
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
using System.Linq;


namespace WebOLO
{
    public class HybridWebViewClient : WebViewClient
    {
		string baseUrl = "portal.example";
        public override bool ShouldOverrideUrlLoading(WebView webView, string url)
        {
            if (!url.ToLower().Contains(baseUrl))
            {
                // Returning false lets the web view continue the load itself.
                return false;
            }
			
			// Load links to the site inside the webview
			webView.LoadUrl(url);
            return true;
        }
    }
}
