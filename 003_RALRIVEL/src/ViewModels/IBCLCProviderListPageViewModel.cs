/*
 * Holds the same set of headings, field texts and placeholders as the client-information form,
 * again filled at construction from BaseConfiguration tables for the current LangNum. Two
 * MessagingCenter subscriptions, keyed to the provider-list page, either call the base refresh or
 * blank the three input fields. The tutorial and continue labels are computed on each read rather
 * than stored.
 */
using System;
using System.Windows.Input;
using DraviRia.Extensions;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL.ViewModels;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class IBCLCProviderListPageViewModel : DraviRia.ViewModels.BaseViewModel, IIBCLCProviderListPageViewModel
    {
        /// <summary>
        /// These fields back bindable properties. Every setter stores the value and then raises
        /// OnPropertyChanged with the matching property name.
        /// </summary>
        string _textHeading;
        string _textClientName;
        string _textPhoneNumber;
        string _textReasonToContactIBCLC;

        /// <summary>
        /// Hold hint text that is composed once from the language table plus a fixed suffix.
        /// </summary>
        string _textPlaceholderClientName;
        string _textPlaceholderPhoneNumber;
        string _textPlaceholderReasonToContactIBCLC;
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// The getter reindexes the config table with LangNum on each read, so its value follows
        /// the current language, but this class never announces a change for it.
        /// </summary>
        public string TextViewTutorial
        {
            get
            {
                return global::Config.BaseConfiguration.TextViewTutorial[global::Config.BaseConfiguration.LangNum];
            }
        }
        public string TextContinueToConnectToAProvider
        {
            get
            {
                return global::Config.BaseConfiguration.TextContinueToConnectToAProvider[global::Config.BaseConfiguration.LangNum];
            }
        }

        public string TextHeading
        {
            get { return _textHeading; }
            set { _textHeading = value; OnPropertyChanged("TextHeading"); }
        }

        /// <summary>
        /// Starts as the participant-name label from the config table. The cleanup handler replaces
        /// it with an empty string.
        /// </summary>
        public string TextClientName
        {
            get { return _textClientName; }
            set { _textClientName = value; OnPropertyChanged("TextClientName"); }
        }

        public string TextPhoneNumber
        {
            get { return _textPhoneNumber; }
            set { _textPhoneNumber = value; OnPropertyChanged("TextPhoneNumber"); }
        }

        public string TextReasonToContactIBCLC
        {
            get { return _textReasonToContactIBCLC; }
            set { _textReasonToContactIBCLC = value; OnPropertyChanged("TextReasonToContactIBCLC"); }
        }


        public string TextPlaceholderClientName
        {
            get { return _textPlaceholderClientName; }
            set { _textPlaceholderClientName = value; OnPropertyChanged("TextPlaceholderClientName"); }
        }

        public string TextPlaceholderPhoneNumber
        {
            get { return _textPlaceholderPhoneNumber; }
            set { _textPlaceholderPhoneNumber = value; OnPropertyChanged("TextPlaceholderPhoneNumber"); }
        }

        public string TextPlaceholderReasonToContactIBCLC
        {
            get { return _textPlaceholderReasonToContactIBCLC; }
            set { _textPlaceholderReasonToContactIBCLC = value; OnPropertyChanged("TextPlaceholderReasonToContactIBCLC"); }
        }
        /// <summary>
        /// The texts are assigned before subscribing, so a refresh or cleanup message can never
        /// arrive while they are still null.
        /// </summary>
        public IBCLCProviderListPageViewModel(Services.INavigator navigator,
                                                IService service, global::Interfaces.IDialogProvider dialogProvider,
                                                Factories.IViewFactory viewFactory,
                                                global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport,
                                                global::Interfaces.IAppContext appContext)
                                                : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            TextHeading = global::Config.BaseConfiguration.TextHeading[global::Config.BaseConfiguration.LangNum];
            TextClientName = global::Config.BaseConfiguration.TextNameOfTheParticipantTheCallsIsFor[global::Config.BaseConfiguration.LangNum];
            TextPhoneNumber = global::Config.BaseConfiguration.TextPhoneNumber[global::Config.BaseConfiguration.LangNum];
            TextReasonToContactIBCLC = global::Config.BaseConfiguration.TextReasonToConnectWithAnIBCLC[global::Config.BaseConfiguration.LangNum];

            // Only the TextEnter part is localized; the suffix stays English. For example, a
            // TextEnter value of "Enter" yields "Enter name of participant".
            TextPlaceholderClientName = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " name of participant";
            // Two entries looked up with the same LangNum are joined by a single space.
            TextPlaceholderPhoneNumber = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextPhoneNumber[global::Config.BaseConfiguration.LangNum];
            TextPlaceholderReasonToContactIBCLC = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " reason";
            // Reads the TextClientName config table, which is separate from the property with the
            // same name.
            Title = global::Config.BaseConfiguration.TextClientName[global::Config.BaseConfiguration.LangNum];
            // The subscriber key here is the string "Refresh" and the message name is
            // "IBCLCProviderListPage". A send of that message with a string sender and argument
            // runs the base refresh.
            MessagingCenter.Subscribe<string, string>("Refresh", "IBCLCProviderListPage", (sender, arg) =>
            {
                refresh();
            });

            // Listens for "IBCLCProviderListPageCleanup" and blanks the input-bound fields when it
            // arrives.
            MessagingCenter.Subscribe<string, string>("Cleanup", "IBCLCProviderListPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }
        /// <summary>
        /// Nothing is initialized and nothing is subscribed, so all texts stay null.
        /// </summary>
        public IBCLCProviderListPageViewModel() { }

        /// <summary>
        /// Resets just the three bound input properties to empty strings. The heading and
        /// placeholder hints are left as they are.
        /// </summary>
        void cleanup()
        {
            TextClientName = "";
            TextPhoneNumber = "";
            TextReasonToContactIBCLC = "";
        }
        void OnViewProviderCommandPress()
        {

        }
        void OnViewTutorialCommandPress()
        {

        }

        /// <summary>
        /// Each read returns a fresh Command that wraps the handler.
        /// </summary>
        public ICommand ViewProviderCommand
        {
            get { return new Command(() => { OnViewProviderCommandPress(); }); }
        }

        public ICommand ViewTutorialCommand
        {
            get { return new Command(() => { OnViewTutorialCommandPress(); }); }
        }
    }
}
