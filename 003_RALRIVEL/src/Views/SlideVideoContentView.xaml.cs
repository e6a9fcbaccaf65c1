/*
 * Code-behind for a Xamarin.Forms view whose content is declared in XAML.
 */
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    public partial class SlideVideoContentView : ContentView {
        public SlideVideoContentView() {
            // Builds the XAML-declared elements; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
