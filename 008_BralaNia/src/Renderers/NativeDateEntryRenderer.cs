using System.ComponentModel;
using DraviRia.Controls;
using Xamarin.Forms;

namespace BralaNia.Renderers
{
    /// <summary>
    /// Renders a DateEntry as a borderless entry whose typed text is reshaped into month/day/year
    /// by DateEntry.Format; Value follows the reshaped text.
    /// </summary>
    public class NativeDateEntryRenderer : NativeBorderlessEntryRenderer
    {
        private bool formatting;

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // The reshaped text is set back on the entry; the flag keeps that change from being
            // reshaped again.
            if (formatting || e.PropertyName != Entry.TextProperty.PropertyName || !(Element is DateEntry dateEntry) || !dateEntry.ShouldReactToTextChanges)
            {
                return;
            }

            formatting = true;
            try
            {
                var text = dateEntry.Format(dateEntry.Text);
                dateEntry.Text = text;
                dateEntry.Value = text;
                Control?.SetSelection(text.Length);
            }
            finally
            {
                formatting = false;
            }
        }
    }
}
