/*
 * Code-behind for a signature document page that only loads its XAML. Its ViewModel property
 * returns null unless BindingContext is a BaseSignatureDocumentPageViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ExtendedViews;
using Interfaces;
using SignaturePad.Forms;
using DraviRia.ViewModels;

namespace DraviRia.Views
{
    public partial class BaseSignatureDocumentPage : BaseGradientContentPage

    {
        private BaseSignatureDocumentPageViewModel ViewModel => BindingContext as BaseSignatureDocumentPageViewModel;

        public BaseSignatureDocumentPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }
    }
} 
