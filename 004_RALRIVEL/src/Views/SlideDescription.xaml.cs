/*
 * A content view whose constructor only loads the markup defining its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Interfaces;

namespace RALRIVEL.Views
{
    public partial class SlideDescription : Xamarin.Forms.ContentView
    {
        public SlideDescription()
        {
            this.InitializeComponent();
        }
    }
}
