/*
 * Contract for the clinics map view model, which combines the shared view-model,
 * change-notification and navigation interfaces with commands and map data.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using ViewModels;
using Interfaces;

namespace DalsaNor.Interfaces
{
    public interface IClinicsPageViewModel : IWCCViewModel, IViewModel, INotifyPropertyChanged, INavigationAware
    {
        /// <summary>
        /// Three commands: one opens a detail view and two switch the busy state on and off.
        /// </summary>
        ICommand ShowDetailCommand { get; }
        ICommand BusyCommand { get; }
        ICommand NotBusyCommand { get; }
        /// <summary>
        /// ObservableCollection raises CollectionChanged, so bound views see clinics added or
        /// removed without the property being reassigned.
        /// </summary>
        ObservableCollection<IMapModel> MapClinics { get; set; }
        decimal SomeAccurateValue { get; set; }
    }
}
