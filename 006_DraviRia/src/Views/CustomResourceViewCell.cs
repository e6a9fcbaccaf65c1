/*
 * List cell that sets its row height from the first character of the bound item's Description.
 */
using Xamarin.Forms;
using Extensions;
using RALRIVEL.Models.Core;

namespace DraviRia.Views
{
    class CustomResourceViewCell : ViewCell
    {
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            string BindingText = ((ResourceLinkViewModel)this.BindingContext)?.Description?.ToString();
            if (!string.IsNullOrEmpty(BindingText))
                Height = 10 + (BindingText[0] - '#');
        }

    }
}
