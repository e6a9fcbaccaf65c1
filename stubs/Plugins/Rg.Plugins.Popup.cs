// Stand-in for the Rg.Plugins.Popup package (not served here): only the members the app calls.
// A popup is pushed modally on the main page's navigation and popped from there.
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        // Android's MainActivity calls Popup.Init(this): nothing to set up here.
        public static void Init(object context = null) { }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> popupStack = new List<PopupPage>();
        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        static INavigation Navigation => Application.Current.MainPage.Navigation;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            popupStack.Add(page);
            await Navigation.PushModalAsync(page, animate);
        }

        public async Task PopAsync(bool animate = true)
        {
            if (popupStack.Count == 0)
                return;
            popupStack.RemoveAt(popupStack.Count - 1);
            await Navigation.PopModalAsync(animate);
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) =>
            PopupNavigation.Instance.PopAsync(animate);
    }
}
