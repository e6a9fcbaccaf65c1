/*
 * Appointments page view model that adds localized missed-appointment strings, and two grid
 * lengths for laying them out, on top of the base appointments view model. The string getters
 * index app configuration tables by LangNum on every read. The refresh override extends the base
 * refresh by announcing all five added properties.
 */
using DalsaNor.Interfaces;
using SelviNo = RALRIVEL.Config;

using Xamarin.Forms;
using Config;

namespace RALRIVEL.ViewModels
{
    using Interfaces = global::Interfaces;

    public class MyAppointmentsPageViewModel : DraviRia.ViewModels.BaseMyAppointmentsPageViewModel, IMyAppointmentsPageViewModel
    {
        public MyAppointmentsPageViewModel(Services.INavigator navigator,
        SoldaRex.Services.IService service,
        global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
        global::Interfaces.IThemeManager themeManager,
        IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public MyAppointmentsPageViewModel()
        {

        }

        #region Overrides
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        /// <summary>
        /// Auto height lets the missed-appointment row size to its content. The setter raises no
        /// notification, so changes reach the view only through refresh.
        /// </summary>
        public GridLength MissedAptGridLength { get; set; } = new GridLength(0.0, GridUnitType.Auto);

        /// <summary>
        /// A single-argument GridLength is an absolute size of 1 unit.
        /// </summary>
        public GridLength MissedAptSpacer { get; set; } = new GridLength(1.0);

        public override void refresh()
        {
            // The base refresh runs first, then the added properties are announced so bindings
            // re-read the strings for the current LangNum.
            base.refresh();
            OnPropertyChanged("MissedAppointmentText");
            OnPropertyChanged("MissedAppointmentDesc");
            OnPropertyChanged("SeeDetails");
            OnPropertyChanged("MissedAptGridLength");
            OnPropertyChanged("MissedAptSpacer");
        }
        public string MissedAppointmentText
        {
            get { return SelviNo.Configuration.MissedApt[BaseConfiguration.LangNum]; }
        }

        public string MissedAppointmentDesc
        {
            get { return SelviNo.Configuration.MissedAptText[BaseConfiguration.LangNum]; }
        }


        public string SeeDetails
        {
            get { return SelviNo.Configuration.SeeDetails[BaseConfiguration.LangNum]; }
        }
    }
}
