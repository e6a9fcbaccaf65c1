/*
 * Declares the base view model: a settable Title, property-change notification and navigation
 * callbacks.
 */
using System.ComponentModel;
using Interfaces;

namespace ViewModels
{
    /// <summary>
    /// View model.
    /// </summary>
    public interface IViewModel : INotifyPropertyChanged, INavigationAware
    {
        string Title { get; set; }
    }
}
