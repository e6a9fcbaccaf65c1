/*
 * A ContentView whose layout is loaded from its XAML markup.
 */
using Xamarin.Forms;

namespace DraviRia.Views
{

    public partial class SlideDescription : ContentView
    {

        public SlideDescription()
        {
            // Named XAML elements are null until this call.
            InitializeComponent();
        }
    }
}
