using System.Collections.ObjectModel;
using Config;
using Core;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model of the contact-the-clinic page: the clinic of the next appointments with call and
    /// map actions, and the future appointments list. Loading comes from
    /// BaseMyAppointmentsPageViewModel (GetNextAppointment).
    /// </summary>
    public class ContactRALRIVELClinicPageViewModel : BaseMyAppointmentsPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public ContactRALRIVELClinicPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Items follows the future appointments that GetNextAppointment loads.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "FutureItems")
                {
                    OnPropertyChanged("Items");
                }
            };
        }

        public ContactRALRIVELClinicPageViewModel()
        {
        }

        /// <summary>
        /// The future appointments shown by the page's list.
        /// </summary>
        public ObservableCollection<MobileAppointment> Items => FutureItems?.Items;
    }
}
