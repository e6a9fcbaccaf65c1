/*
 * Hosts a WebView page that gets a close toolbar button whenever a binding context is set, and
 * shows messages passed through a custom URL scheme. Other URLs the WebView reaches are handed to
 * the device, and the back button is handled by the page itself.
 */
using System;
using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net;
using System.CodeDom.Compiler;
using RALRIVEL.ViewModels;

namespace RALRIVEL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WillowPage : BaseGradientContentPage
    {
        IAppContext _iAppContext = null;

        ToolbarItem item;

        public WillowPage(IAppContext appContext) :base (appContext)
        {
            InitializeComponent();
            _iAppContext = appContext;

            BindingContextChanged += delegate
            {
                if (BindingContext != null)
                {
                    // Clearing first keeps a single close button when the binding context is set
                    // more than once.
                    if (ToolbarItems != null)
                        ToolbarItems.Clear();

                    item = new ToolbarItem()
                    {
                        Name = "Willow"
                    };

                    item.Icon = (FileImageSource)"close_white.png";
                    item.Order = ToolbarItemOrder.Primary;
                    item.Command = new Command(() =>
                    {
                        // The command reads ViewModel at tap time, so it follows the current
                        // BindingContext.
                        ViewModel.CloseCommand.Execute(null);
                    });
                    ToolbarItems.Add(item);
                }
            };
        }

        public async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            var sen = (WebView)sender;
            var urlwe = e.Url;
            var decoderes = WebUtility.UrlDecode(e.Url);


            var message = "xamarin://message/";
            // The prefix is matched against the decoded URL, but the text is taken from the raw
            // URL and decoded separately.
            if (decoderes.StartsWith(message))
            {


                var escapedMessage = WebUtility.UrlDecode(urlwe.Substring(message.Length));

                // Cancelling keeps the WebView from trying to load the custom scheme.
                e.Cancel = true;
              await this.DisplayAlert("Message from JavaScript", escapedMessage, "OK");
            }
        }

        public WillowPageViewModel ViewModel => BindingContext as WillowPageViewModel;

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                DefaultMenuNavigation();
            }

            // Returning true stops the default back handling, so only the navigation above runs.
            return true;
        }

        void webview_Navigated(object sender, WebNavigatedEventArgs args)
        {
            // Bundled asset pages stay in the WebView; any other URL is opened by the device.
            if(args.Url.StartsWith("file:///android_asset/Content/"))
            {
                return;
            }

            Device.OpenUri(new Uri(args.Url));

        }
    }
}
