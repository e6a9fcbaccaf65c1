/*
 * Backs a client-information form. At construction it fills headings, field texts and placeholder
 * hints from BaseConfiguration's string tables, indexed by the current LangNum. It listens on
 * MessagingCenter for two page-specific messages: one runs the base refresh, the other blanks the
 * three input fields. The labels and placeholders are set once, in the constructor, and are never
 * reset by either message.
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
    public class IBCLCClientInformationPageViewModel : DraviRia.ViewModels.BaseViewModel, IIBCLCTermsAndConditionsPageViewModel
    {
        /// <summary>
        /// Each of these fields backs a bindable property whose setter raises OnPropertyChanged
        /// with the property's name, so a bound view picks up every change.
        /// </summary>
        string _textHeading;
        string _textClientName;
        string _textPhoneNumber;
        string _textReasonToContactIBCLC;

        /// <summary>
        /// Placeholder hints are built once, in the constructor, by joining the current language's
        /// TextEnter entry with a suffix.
        /// </summary>
        string _textPlaceholderClientName;
        string _textPlaceholderPhoneNumber;
        string _textPlaceholderReasonToContactIBCLC;
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Read-only and unstored: each get looks up the table entry for the current LangNum. No
        /// change notification is raised from this class, so a bound view rereads it only when it
        /// is told the property changed.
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
        /// The constructor seeds this with the participant label from the config table, and cleanup
        /// later sets it to an empty string.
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
        /// The order is labels, then placeholders, then Title, then the message subscriptions. The
        /// subscriptions therefore only start after every text is in place.
        /// </summary>
        public IBCLCClientInformationPageViewModel(Services.INavigator navigator,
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

            // Only the TextEnter part follows the language. For example, a TextEnter entry of
            // "Enter" gives "Enter name of participant", and the suffix stays English for every
            // LangNum.
            TextPlaceholderClientName = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " name of participant";
            // Joins two table entries for the same LangNum with a space between them.
            TextPlaceholderPhoneNumber = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextPhoneNumber[global::Config.BaseConfiguration.LangNum];
            TextPlaceholderReasonToContactIBCLC = global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + " reason";
            // Title comes from the config table named TextClientName, not from this class's
            // TextClientName property.
            Title = global::Config.BaseConfiguration.TextClientName[global::Config.BaseConfiguration.LangNum];
            // In Xamarin.Forms' Subscribe, the first argument is the subscriber key and the second
            // is the message name. This callback therefore runs when a string sender sends
            // "IBCLCClientInformationPage" with a string argument.
            MessagingCenter.Subscribe<string, string>("Refresh", "IBCLCClientInformationPage", (sender, arg) =>
            {
                refresh();
            });

            // Fires on the "IBCLCClientInformationPageCleanup" message, which is sent with a
            // string sender and a string argument.
            MessagingCenter.Subscribe<string, string>("Cleanup", "IBCLCClientInformationPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }
        /// <summary>
        /// This constructor sets no texts and registers no subscriptions. Every property stays null
        /// and neither message reaches the instance.
        /// </summary>
        public IBCLCClientInformationPageViewModel() { }

        /// <summary>
        /// Clears only the three input-bound properties. The heading, the placeholders and Title
        /// keep their values, and no code in this class refills the cleared ones.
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
        /// The getter builds a new Command on every read, so each binding gets its own instance.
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
