/*
 * Defines a ContentPage, a class rather than an interface, whose content is a stack layout holding
 * one fixed label.
 */
using Xamarin.Forms;

namespace Interfaces
{
    public class IMenuItem : ContentPage
    {
        public IMenuItem()
        {
            Content = new StackLayout
            {
                Children = {
                    new Label { Text = "Hello ContentPage" }
                }
            };
        }
    }
}
