/*
 * Facebook page view model contract that holds an access token and a command that requests the
 * profile.
 */
using System.ComponentModel;
using System.Windows.Input;
using ViewModels;
using Interfaces;

namespace DalsaNor.Interfaces
{
    public interface IFacebookNonAuthPageViewModel : IWCCViewModel, IViewModel, INotifyPropertyChanged, INavigationAware
    {
        /// <summary>
        /// The token is read and written through this property, so the profile command can use
        /// whatever value is current when it runs.
        /// </summary>
        string AccessToken { get; set; }
        ICommand FacebookProfileRequestCommand { get; }

    }
}
