/*
 * Declares a callback type that receives an integer environment selection.
 */
using Interfaces;
using DraviRia.ViewModels;
using DraviRia.Views;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    public delegate void SetEnvironmentSelection(int value);
}
