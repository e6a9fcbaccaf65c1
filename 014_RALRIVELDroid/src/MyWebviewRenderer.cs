/*
 * Registers this renderer for every Xamarin.Forms WebView on Android and, whenever a new element
 * is attached, installs a fresh MyWebviewClient on the native control.
 */
using Android.Content;
using Android.Webkit;
using RALRIVEL.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WebView = Xamarin.Forms.WebView;

[assembly: ExportRenderer(typeof(WebView), typeof(MyWebviewRenderer))]
namespace RALRIVEL.Droid
{
    class MyWebviewRenderer: WebViewRenderer
    {
        // Create class constructor
        public MyWebviewRenderer(Context context): base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            // The base call runs first so that Control exists before the client is set on it.
            base.OnElementChanged(e);
            // Checking if the new element exists
            if(e.NewElement != null)
            {
                var customWebViewClient = new MyWebviewClient();
                // Setting the webview client
                Control.SetWebViewClient(customWebViewClient);
            }
        }
    }
}
