/*
 * WebView with a bindable string Uri that, on iOS only, is also loaded as the view's Source when
 * set through the property.
 */
using System;
using Xamarin.Forms;

namespace DraviRia.Extensions.Views
{
    public class PdfWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(string), typeof(PdfWebView), default(string), BindingMode.OneWay);

        public string Uri
        {
            get
            {
                return (string)GetValue(UriProperty);
            }
            set
            {
                // Bindings call SetValue directly and skip this setter, so Source only follows
                // assignments made in code.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    Source = value;
                }

                SetValue(UriProperty, value);
            }
        }
    }
}
