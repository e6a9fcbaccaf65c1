/*
 * Drives an agree / not-agree choice for a terms page. Two radio-style image names hold the state,
 * and an IsAgree flag mirrors it; both start off and are reset by a cleanup message. The terms
 * content URL is built from the content base path and the current language code. The continue
 * command pushes the client-information page through the WCCPush override.
 */
using System;
using System.Windows.Input;
using DraviRia.Extensions;
using Enums;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL.ViewModels;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class IBCLCTermsAndConditionsPageViewModel : DraviRia.ViewModels.BaseViewModel, IIBCLCTermsAndConditionsPageViewModel
    {
        /// <summary>
        /// The state is encoded in the image names themselves: the handlers compare these strings
        /// with "radio_off.png". Renaming an asset therefore means changing every literal that
        /// mentions it.
        /// </summary>
        string _agreeSourceImage, _notagreeSourceImage;
        /// <summary>
        /// True only after the agree option has been picked; picking not-agree or running cleanup
        /// sets it back to false.
        /// </summary>
        bool _isAgree;
        string _contentURL;
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Looked up on every get from the table entry for the current LangNum.
        /// </summary>
        public string TextAgree
        {
            get
            {
                return global::Config.BaseConfiguration.TextAgree[global::Config.BaseConfiguration.LangNum];
            }
        }
        public string TextNotAgree
        {
            get
            {
                return global::Config.BaseConfiguration.TextNotAgree[global::Config.BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// The agree handler calls Equals on this value, so it must be non-null before
        /// AgreedCommand runs. The full constructor and cleanup both set it.
        /// </summary>
        public string AgreeSourceImage
        {
            get
            {
                return _agreeSourceImage;
            }
            set
            {
                _agreeSourceImage = value;
                OnPropertyChanged("AgreeSourceImage");
            }
        }
        /// <summary>
        /// The not-agree handler calls Equals on this value, so it needs a value first. Only the
        /// full constructor and cleanup provide one.
        /// </summary>
        public string NotAgreeSourceImage
        {
            get
            {
                return _notagreeSourceImage;
            }
            set
            {
                _notagreeSourceImage = value;
                OnPropertyChanged("NotAgreeSourceImage");
            }
        }

        public string TextContinue
        {
            get
            {
                return global::Config.BaseConfiguration.TextContinue[global::Config.BaseConfiguration.LangNum];
            }
        }

        public bool IsAgree
        {
            get { return _isAgree; }
            set { _isAgree = value; OnPropertyChanged("IsAgree"); }
        }

        public string ContentURL
        {
            get { return _contentURL; }
            set { _contentURL = value; OnPropertyChanged("ContentURL"); }
        }

        public IBCLCTermsAndConditionsPageViewModel(Services.INavigator navigator,
                                                IService service, global::Interfaces.IDialogProvider dialogProvider,
                                                Factories.IViewFactory viewFactory,
                                                global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport,
                                                global::Interfaces.IAppContext appContext)
                                                : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Sets the starting state: neither radio is selected and IsAgree is false.
            IsAgree = false;
            AgreeSourceImage = "radio_off.png";
            NotAgreeSourceImage = "radio_off.png";
            Title = global::Config.BaseConfiguration.TextTermsAndConditions[global::Config.BaseConfiguration.LangNum];
            ContentURL = (Device.RuntimePlatform == "iOS" ? "file://" : "") + global::Config.BaseConfiguration.Content_Base + "IBCLC/" + String.Format("IBCLCAgreement_{0}.html", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            // Runs the base refresh when a string sender sends "IBCLCTermsAndConditionsPage".
            MessagingCenter.Subscribe<string, string>("Refresh", "IBCLCTermsAndConditionsPage", (sender, arg) =>
            {
                refresh();
            });

            // On "IBCLCTermsAndConditionsPageCleanup", the choice goes back to its starting state.
            MessagingCenter.Subscribe<string, string>("Cleanup", "IBCLCTermsAndConditionsPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }
        /// <summary>
        /// Leaves both image names null and skips the subscriptions.
        /// </summary>
        public IBCLCTermsAndConditionsPageViewModel() { }

        /// <summary>
        /// Restores exactly the state the constructor sets.
        /// </summary>
        void cleanup()
        {
            IsAgree = false;
            AgreeSourceImage = "radio_off.png";
            NotAgreeSourceImage = "radio_off.png";
        }
        /// <summary>
        /// Acts only while agree is off, so pressing it again is a no-op rather than a toggle.
        /// Starting from off/off, one press gives on/off with IsAgree true.
        /// </summary>
        void OnAgreedCommandPress()
        {
            if (AgreeSourceImage.Equals("radio_off.png"))
            {
                AgreeSourceImage = "radio_on.png";
                NotAgreeSourceImage = "radio_off.png";
                IsAgree = true;
            }
        }

        /// <summary>
        /// Mirrors the agree handler. Starting from on/off, a press gives off/on and sets IsAgree
        /// to false.
        /// </summary>
        void OnNotAgreedCommandPress()
        {
            if (NotAgreeSourceImage.Equals("radio_off.png"))
            {
                NotAgreeSourceImage = "radio_on.png";
                AgreeSourceImage = "radio_off.png";
                IsAgree = false;
            }
        }

        /// <summary>
        /// Navigates without reading IsAgree.
        /// </summary>
        void OnContinueCommandPress()
        {
            WCCPush(NavigationType.IBCLCCLIENTINFORMATIONNAVIGATION);
        }

        /// <summary>
        /// IsBusy stays true while the push is awaited. Any other navigation type only flips IsBusy
        /// on and off.
        /// </summary>
        public async override void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            // Compares the Value members rather than the NavigationType references, so two
            // instances carrying the same value match.
            if (type.Value == NavigationType.IBCLCCLIENTINFORMATIONNAVIGATION.Value)
            {
                await _navigation.PushAsync<IBCLCClientInformationPageViewModel>();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Each read creates a new Command around the handler.
        /// </summary>
        public ICommand AgreedCommand
        {
            get { return new Command(() => { OnAgreedCommandPress(); }); }
        }

        public ICommand NotAgreedCommand
        {
            get { return new Command(() => { OnNotAgreedCommandPress(); }); }
        }

        public ICommand ContinueCommand
        {
            get { return new Command(() => { OnContinueCommandPress(); }); }
        }
    }
}
