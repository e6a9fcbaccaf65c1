/*
 * Sends certain links from web content out to another app and logs most other WebView events to
 * the console. ShouldOverrideUrlLoading looks for a marker in a requested URL and URL-decodes the
 * rest. If the result is an http or https address, it opens it through a view intent and stops the
 * WebView from loading it; any other URL loads as usual. Each remaining override writes a tagged
 * console line and then defers to the base WebViewClient, so the logging does not change how pages
 * load.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Net = System.Net;

namespace RALRIVEL.Droid
{
    class MyWebviewClient: WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            string url = request.Url.ToString();
            // Contains, not StartsWith, so the marker is matched anywhere in the URL.
            if (url.Contains("xamarin://message/"))
            {
                var data = url.Replace("xamarin://message/", "");
                // Need to decode the url otherwise :// is removed,
                var url_data = Net.WebUtility.UrlDecode(data);

                if (url_data.StartsWith("http://") || url_data.StartsWith("https://"))
                {
                    // A view intent on a web URI lets Android choose an installed activity that
                    // handles it, started from the view's Context.
                    Intent i = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url_data));
                    view.Context.StartActivity(i);
                    // Supress the webview attempting to load the url
                    return true;
                }
            }
            // False lets the WebView load the URL itself, covering non-marker URLs and marker URLs
            // that decode to a non-web address.
            return false;
        }

        // New methods are good to know for debugging
        public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
        {
            // Returning the base result leaves the WebView to fetch the resource normally.
            System.Console.WriteLine("MY URL22 " + request.Url);
            return base.ShouldInterceptRequest(view, request);
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            System.Console.WriteLine("MY URL3 " + url);
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnLoadResource(WebView view, string url)
        {
            System.Console.WriteLine("MY URL420 " + url);
            base.OnLoadResource(view, url);
        }

        public override void OnReceivedClientCertRequest(WebView view, ClientCertRequest request)
        {
            System.Console.WriteLine("MY URL49 " + request);
            base.OnReceivedClientCertRequest(view, request);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            System.Console.WriteLine("MY URL48 " + request);
            base.OnReceivedError(view, request, error);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            System.Console.WriteLine("MY URL47 " + request);
            base.OnReceivedHttpError(view, request, errorResponse);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            System.Console.WriteLine("MY URL46 " + url);
            base.OnPageFinished(view, url);
        }

        public override void OnUnhandledKeyEvent(WebView view, Android.Views.KeyEvent e)
        {
            System.Console.WriteLine("MY URL45 " + e);
            base.OnUnhandledKeyEvent(view, e);
        }

        public override void OnUnhandledInputEvent(WebView view, Android.Views.InputEvent e)
        {
            // Logs the view rather than the input event, unlike the key-event override above.
            System.Console.WriteLine("MY URL44 " + view);
            base.OnUnhandledInputEvent(view, e);
        }

        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            System.Console.WriteLine("MY URL43 " + url);
            base.DoUpdateVisitedHistory(view, url, isReload);
        }

        public override void OnPageCommitVisible(WebView view, string url)
        {
            System.Console.WriteLine("MY URL42 " + url);
            base.OnPageCommitVisible(view, url);
        }

        public override void OnSafeBrowsingHit(WebView view, IWebResourceRequest request, SafeBrowsingThreat threatType, SafeBrowsingResponse callback)
        {
            System.Console.WriteLine("MY URL41 " + request);
            base.OnSafeBrowsingHit(view, request, threatType, callback);
        }
    }
}
