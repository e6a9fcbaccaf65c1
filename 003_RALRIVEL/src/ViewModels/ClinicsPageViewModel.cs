/*
 * Adapts the shared clinics view model to IClinicsPageViewModel. It adds a language-dependent
 * search prompt and navigation to the clinics, stores and settings pages. Its explicit interface
 * members read and write straight through to the base class's commands, map collection and value,
 * so the interface and the base share one set of state.
 */
using System;
using System.Windows.Input;
using Enums;
using Interfaces;
using Services;
using SoldaRex.Services;
using Xamarin.Forms;
using RALRIVEL;
using Factories;
using DalsaNor.Interfaces;
using System.Collections.ObjectModel;


namespace RALRIVEL.ViewModels
{
    public class ClinicsPageViewModel : DraviRia.ViewModels.BaseClinicsPageViewModel, IClinicsPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Picks the prompt from the per-language table by the current LangNum, so the text follows
        /// whichever language index is set when the property is read.
        /// </summary>
        public string TextEnterAddressZipForSearch { get => RALRIVEL.Config.Configuration.TextAddressZipForSearch[global::Config.BaseConfiguration.LangNum]; }

        public ClinicsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public ClinicsPageViewModel()
        {
        }

        /// <summary>
        /// Any NavigationType not listed here just switches IsBusy on and off again. The pushes
        /// request the base view model types, not the RALRIVEL subclasses.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            // Matches on each NavigationType's Value, so any instance carrying the same Value
            // takes the same branch.
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<DraviRia.ViewModels.BaseClinicsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<DraviRia.ViewModels.BaseStoresPageViewModel>();
            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<DraviRia.ViewModels.BaseSettingsPageViewModel>();
            }
            IsBusy = false;
        }
        // Interface of the class methods
        ICommand IClinicsPageViewModel.ShowDetailCommand => base.ShowDetailCommand;

        /// <summary>
        /// These explicit implementations are reachable only through an IClinicsPageViewModel
        /// reference, and each forwards to the base member of the same name, so a value set through
        /// the interface is the one the base holds.
        /// </summary>
        ICommand IClinicsPageViewModel.BusyCommand { get => base.BusyCommand; }
        ICommand IClinicsPageViewModel.NotBusyCommand { get => base.NotBusyCommand; }
        ObservableCollection<IMapModel> IClinicsPageViewModel.MapClinics { get => base.MapClinics; set => base.MapClinics = value; }
        decimal IClinicsPageViewModel.SomeAccurateValue { get => base.SomeAccurateValue; set => base.SomeAccurateValue = value; }
    }
}
