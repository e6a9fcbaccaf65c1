/*
 * Implements Android's value callback by holding a WebView and discarding each value passed to
 * OnReceiveValue.
 */
using Android.Webkit;
using Java.Lang;

namespace RALRIVEL.Droid
{
    public partial class MyValueCallback : Java.Lang.Object, IValueCallback
    {
        private WebView webView;

        public MyValueCallback(WebView webView)
        {
            this.webView = webView;
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
        }
    }
}
