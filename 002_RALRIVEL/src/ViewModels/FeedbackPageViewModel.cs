/*
 * Backs the feedback form. It holds a feedback type and description bound to the page, checks both
 * before submitting, and sends them with the user token as a SUBMITFEEDBACK request, reporting the
 * result in a dialog. An empty type is stored as the localized "select type" placeholder, and
 * validation treats that placeholder as no choice. Messaging-center messages trigger refresh,
 * which relabels the form and raises the static OnUIChange event, and cleanup, which resets both
 * inputs. WCCPush maps menu navigation types to their pages.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using SoldaRex.Models;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Configuration = RALRIVEL.Config.Configuration;
using Enums;
using Interfaces;
using Factories;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Config;

namespace RALRIVEL.ViewModels
{
    public class FeedbackPageViewModel : BaseViewModel, IFeedbackPageViewModel
    {
        public delegate void ForceRefresh(bool OnOff);
        /// <summary>
        /// Starts with an empty handler, so raising it never hits null even when no page has
        /// subscribed. Because it is static, one raise reaches every subscriber, whichever instance
        /// raised it.
        /// </summary>
        public static event ForceRefresh OnUIChange = delegate { };
        private string _saveButtonTitle;
        private string _userName;
        private string _ralrivelFamilyID;
        private string _ebtCardNumber;
        private string _parentProxyBirthDate;
        private string _userToken;
        private string _password;
        private string _confirmPassword;
        private bool _isValid;
        private string _url;

        private string _feedbackType;
        private string _feedbackText;

        private string _feedbackreasonlabel;
        private string _feedbackdescriptionlabel;
        private string _feedbackdescriptioninfolabel;
        private string _feedbackreasonselecttypelabel;

        private Color _editorBackgroundColor;

        public string Feedbackreasonlabel
        {
            get { return _feedbackreasonlabel; }
            set
            {
                _feedbackreasonlabel = value;
                OnPropertyChanged("Feedbackreasonlabel");
            }
        }

        public string Feedbackreasonselecttypelabel
        {
            get { return _feedbackreasonselecttypelabel; }
            set
            {
                _feedbackreasonselecttypelabel = value;
                OnPropertyChanged("Feedbackreasonselecttypelabel");
            }
        }

        public string Feedbackdescriptionlabel
        {
            get { return _feedbackdescriptionlabel; }
            set
            {
                _feedbackdescriptionlabel = value;
                OnPropertyChanged("Feedbackdescriptionlabel");
            }
        }

        public string Feedbackdescriptioninfolabel
        {
            get { return _feedbackdescriptioninfolabel; }
            set
            {
                _feedbackdescriptioninfolabel = value;
                OnPropertyChanged("Feedbackdescriptioninfolabel");
            }
        }

        public string SaveButtonTitle
        {
            get => _saveButtonTitle;
            set
            {
                _saveButtonTitle = value;
                OnPropertyChanged("SaveButtonTitle");
            }
        }

        public string URL
        {
            get => _url;
            set
            {
                _url = value;
                OnPropertyChanged("URL");
            }
        }

        /// <summary>
        /// A null or empty value is replaced by the placeholder in the current language, so after
        /// any set the stored type is never empty. For example, cleanup's "" ends up as
        /// TextFeedbackSelectType[LangNum].
        /// </summary>
        public string FeedbackType
        {
            get { return _feedbackType; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _feedbackType = BaseConfiguration.TextFeedbackSelectType[BaseConfiguration.LangNum];
                }
                else
                {
                    _feedbackType = value;
                }
                OnPropertyChanged("FeedbackType"); ;
            }
        }

        public string FeedbackText
        {
            get { return _feedbackText; }
            set
            {
                _feedbackText = value;
                OnPropertyChanged("FeedbackText");
            }
        }



        public Color EditorBackgroundColor
        {
            get { return _editorBackgroundColor; }
            set
            {
                _editorBackgroundColor = value;
                OnPropertyChanged("EditorBackgroundColor");
            }
        }

        /// <summary>
        /// Setting FeedbackType to "" stores the placeholder through the setter. It matches the
        /// Feedbackreasonselecttypelabel assigned a few lines later, which is the state refresh
        /// relies on to spot an unchosen type.
        /// </summary>
        public FeedbackPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextFeedback[BaseConfiguration.LangNum];

            SaveButtonTitle = BaseConfiguration.TextSave[BaseConfiguration.LangNum];

            EditorBackgroundColor = Color.Transparent;
            FeedbackType = "";
            FeedbackText = "";

            Feedbackreasonlabel = BaseConfiguration.TextFeedbackSelectTypeLabelText[BaseConfiguration.LangNum];

            Feedbackdescriptionlabel = BaseConfiguration.TextFeedbackDescriptionLabelText[BaseConfiguration.LangNum];
            Feedbackdescriptioninfolabel = "( " + BaseConfiguration.TextFeedbackDescriptionMaximumAllowedText[BaseConfiguration.LangNum] + " )";
            SaveButtonTitle = BaseConfiguration.TextSave[BaseConfiguration.LangNum];
            Feedbackreasonselecttypelabel = BaseConfiguration.TextFeedbackSelectType[BaseConfiguration.LangNum];

            // The subscriber key is "Refresh" and the message name is "FeedbackPage"; a string
            // sender with a string argument runs refresh. The cleanup subscription below follows
            // the same pattern with "FeedbackPageCleanup".
            MessagingCenter.Subscribe<string, string>("Refresh", "FeedbackPage", (sender, arg) =>
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "FeedbackPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Both assignments go through the setters, so FeedbackType becomes the placeholder, not an
        /// empty string.
        /// </summary>
        private void cleanup()
        {
            FeedbackType = "";
            FeedbackText = "";
        }

        public FeedbackPageViewModel()
        {
        }

        /// <summary>
        /// Relabels the form for the current LangNum and resets a still-unchosen type to the new
        /// language's placeholder.
        /// </summary>
        private void refresh()
        {
            Title = BaseConfiguration.TextFeedback[BaseConfiguration.LangNum];

            Feedbackreasonlabel = BaseConfiguration.TextFeedbackSelectTypeLabelText[BaseConfiguration.LangNum];
            Feedbackdescriptionlabel = BaseConfiguration.TextFeedbackDescriptionLabelText[BaseConfiguration.LangNum];
            Feedbackdescriptioninfolabel = "( " + BaseConfiguration.TextFeedbackDescriptionMaximumAllowedText[BaseConfiguration.LangNum] + " )";
            // Must run before the label is updated, because it compares against the previous
            // language's placeholder. Example: switching from language 0 to 1 with no type chosen,
            // FeedbackType equals TextFeedbackSelectType[0] and is set to "". The setter then
            // stores TextFeedbackSelectType[1]. A type the user actually picked is left as it is.
            if (FeedbackType == Feedbackreasonselecttypelabel)
            {
                FeedbackType = "";
            }
            Feedbackreasonselecttypelabel = BaseConfiguration.TextFeedbackSelectType[BaseConfiguration.LangNum];

            // SaveButtonTitle is not reassigned here; the notice only makes bindings reread its
            // stored value.
            OnPropertyChanged("SaveButtonTitle");
            OnPropertyChanged("Feedbackreasonlabel");
            OnPropertyChanged("Feedbackdescriptioninfolabel");
            OnPropertyChanged("Feedbackreasonselecttypelabel");

            OnPropertyChanged("Title");

            // Raises the static event for every subscriber; the argument is always true here.
            OnUIChange(true);

        }

        /// <summary>
        /// Fills a payload only for SUBMITFEEDBACK, with the token (null when there is no current
        /// user) and both inputs. Other request types get an empty RequestParams.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var dictionary = new RequestParams();
            if (requestType == WebServiceRequestType.SUBMITFEEDBACK)
            {
                dictionary.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                dictionary.Add("FeedBackType", FeedbackType);
                dictionary.Add("FeedBackText", FeedbackText);
            }
            return dictionary;
        }

        /// <summary>
        /// Success needs a non-null string array whose first entry is non-empty. A null or
        /// non-array response, an empty array, or an empty first entry all show the failure alert.
        /// After success both inputs clear, and the type falls back to the placeholder. IsBusy is
        /// set false on every path.
        /// </summary>
        public override async void SubmitFeedback()
        {
            var serviceResponse = await ProcessWebServiceRequest(WebServiceRequestType.SUBMITFEEDBACK) as string[];
            if (serviceResponse != null && serviceResponse.Length > 0)
            {
                if (string.IsNullOrEmpty(serviceResponse[0]))
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextFailedFeedbackSubmit[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextSavedFeedbackSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    FeedbackText = "";
                    FeedbackType = "";

                }
            }
            else
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextFailedFeedbackSubmit[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Checks the type first, then the text, showing one validation message and stopping at the
        /// first failure. The placeholder comparison catches an unchosen type, since the setter
        /// never stores an empty one. The empty test covers a FeedbackType that was never set.
        /// </summary>
        private void OnFeedbackSubmitButtonPress()
        {
            if (String.IsNullOrEmpty(FeedbackType) || FeedbackType.Equals(BaseConfiguration.TextFeedbackSelectType[BaseConfiguration.LangNum]))
            {
                ShowValidationError(BaseConfiguration.TextFeedbackSelectTypeValidation[BaseConfiguration.LangNum]);
                return;
            }

            if (String.IsNullOrEmpty(FeedbackText))
            {
                // The description label text also serves as the message for a missing description.
                ShowValidationError(BaseConfiguration.TextFeedbackDescriptionLabelText[BaseConfiguration.LangNum]);
                return;
            }

            SubmitFeedback();
        }

        /// <summary>
        /// Builds a new Command on every read; it runs the validation rather than submitting
        /// directly.
        /// </summary>
        public ICommand FeedbackSaveCommand => new Command(() => OnFeedbackSubmitButtonPress());

        /// <summary>
        /// Each matching navigation type pushes its page. An unmatched type navigates nowhere, but
        /// IsBusy still goes true and then back to false.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<MyAppointmentsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<StoresPageViewModel>();

            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<SettingsPageViewModel>();
            }
            else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
            }
            else if (type.Value == NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == NavigationType.SIGNUPNAVIGATION.Value)
            {
                await _navigation.PushAsync<RegisterPageViewModel>();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Returns this instance, so callers holding only the interface can reach the view model
        /// object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
    }

}
