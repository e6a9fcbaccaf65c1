/*
 * Code-behind for a content view whose layout comes from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
	public partial class SlideImageContentView : ContentView
	{
		public SlideImageContentView()
		{
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
		}
	}
}
