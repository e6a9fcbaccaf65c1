/*
 * Loads its XAML layout and passes the supplied app context to the base gradient page; it defines
 * no other behavior.
 */
using ExtendedViews;
using DraviRia.Extensions;
using DraviRia.ServiceModels;
using Xamarin.Forms;
using Interfaces;

namespace RALRIVEL.Views
{
    public partial class IBCLCTermsAndConditionsPage : BaseGradientContentPage
    {
        private ToolbarItem item;
        public IBCLCTermsAndConditionsPage( IAppContext iAppContext )
            :base( iAppContext )
        {
            InitializeComponent();
        }
    }
}
