/*
 * Sets up a page whose binding context is a new BaseDocumentSubmitPageViewModel and whose title
 * comes from the localized text table at the current language index. The view model is assigned
 * after InitializeComponent, so the XAML bindings resolve against it from then on.
 */
using ExtendedViews;
using Interfaces;
using Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.ViewModels;
using Config;
using DraviRia.Extensions;

using ZXing.Net.Mobile.Forms;
using SignaturePad.Forms;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Rg.Plugins.Popup.Extensions;
using ZXing;
using Xamarin.Essentials;
using Enums;

namespace DraviRia.Views
{
    /// <summary>
    /// This class is for submiting the dolument on server through scan the image
    /// </summary>
    public partial class BaseDocumentsubmitPage : ContentPage
    {
        public BaseDocumentsubmitPage()
        {
            InitializeComponent();
            BindingContext = new BaseDocumentSubmitPageViewModel();
            Title = BaseConfiguration.TextSubmitDoument[BaseConfiguration.LangNum];
           
        }
    }
}
