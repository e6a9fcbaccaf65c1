/*
 * Adapts the shared clinics map view model to IClinicsPageViewModel and routes navigation from it.
 * WCCPush maps the clinics, stores and settings navigation types to pushes of their base view
 * model types, with IsBusy set around the push. The interface members are implemented explicitly
 * and forward to base members. As a result, code that uses the object through the interface or
 * through the base class sees the same commands, map list and value.
 */
using System;
using System.Collections.ObjectModel;
using Enums;
using Interfaces;
using Services;
using ViewModels;
using Models;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Factories;
using SoldaRex.Services;
using Config;

namespace RALRIVEL.ViewModels
{
    public class ClinicsPageViewModel : BaseClinicsPageViewModel,IClinicsPageViewModel
    {
        #region IWCCViewModel NonImplementation
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        public ClinicsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public ClinicsPageViewModel() : base()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            // IsBusy is set before the type is checked, so an unmatched type sets and clears it
            // without navigating.
            IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<BaseClinicsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<BaseStoresPageViewModel>();
            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<BaseSettingsPageViewModel>();
            }
            IsBusy = false;
        }
        /// <summary>
        /// These explicit implementations are reached only through an IClinicsPageViewModel
        /// reference, and each simply returns the base member.
        /// </summary>
        ICommand IClinicsPageViewModel.ShowDetailCommand { get { return base.ShowDetailCommand; } }
        ICommand IClinicsPageViewModel.BusyCommand { get { return base.BusyCommand; } }
        ICommand IClinicsPageViewModel.NotBusyCommand { get { return base.NotBusyCommand; } }
        /// <summary>
        /// The setters write through to the base properties, so an assignment made through the
        /// interface changes the state the base class uses.
        /// </summary>
        ObservableCollection<IMapModel> IClinicsPageViewModel.MapClinics { get => base.MapClinics; set => base.MapClinics = value; }
        decimal IClinicsPageViewModel.SomeAccurateValue { get => base.SomeAccurateValue; set => base.SomeAccurateValue = value; }
    }
}
