/*
 * Hosts the slide controls; its constructor only loads the view's markup.
 */
using Interfaces;
using static System.Net.Mime.MediaTypeNames;

namespace RALRIVEL.Views
{
    public partial class SlideControlView : Xamarin.Forms.ContentView
    {
        public SlideControlView()
        {
            this.InitializeComponent();
        }
    }
}
