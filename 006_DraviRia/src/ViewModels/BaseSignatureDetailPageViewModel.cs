/*
 * A view model for a page that shows a signing document, records agreement and submits a pending
 * signature upload. The constructor subscribes to two MessagingCenter messages:
 * "SignatureDetailPage" runs refresh, which re-reads the current user and calls GetSignature, and
 * "SignatureDetailPageCleanup" resets the page. GetSignature and the save path both go through
 * ProcessWebServiceRequest, which takes its request body from the AppendPayLoad override. The
 * pending upload and the selected document live in shared static state (Config.BaseConfiguration
 * and CurrentUserSingleton), not in this instance. IsSignatureAvailable and IsAccepted drive the
 * computed IsSignaturePadAvailable and AgreeCheckBox, so their setters also raise change events
 * for those properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Core;
using Flurry.Analytics;
using DraviRia.Extensions;
using Factories;
using Services;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// The signature-change callback type. In the shown code it is only raised with true, after a
    /// submit returns a non-null result.
    /// </summary>
    public delegate void OnSignatureUpdateHandler (bool success);

    public class BaseSignatureDetailPageViewModel : BaseViewModel
    {
        private Core.MobileUser _currentUser;
        private string _issuedQuantity;
        private string _remainingQuantity;
        private WebViewSource _contentURL;
        private string _signeeID;
        private string _base64string;
        private ImageSource _signatureImageSource;
        private bool isSignatureAvailable;
        private bool isSignaturePadAvailable;
        private bool isAccepted;
        private ImageSource agreeCheckBox;
        private bool _isRefreshing;
        private SignatureOptionItemList _items;
        private bool showContinue;
        private double listHeight;

        /// <summary>
        /// Localized captions are looked up by indexing each text array with the current LangNum.
        /// </summary>
        public string TextCaption => Config.BaseConfiguration.TextCaption[Config.BaseConfiguration.LangNum];
        public string TextContinue => Config.BaseConfiguration.TextContinue[Config.BaseConfiguration.LangNum];

        public Color BGColor
        {
            get
            {
                return _themeManager.GradientTopColor;
            }
        }

        public WebViewSource ContentURL
        {
            get
            {
                return _contentURL;
            }
            set
            {
                _contentURL = value;
                OnPropertyChanged("ContentURL");
            }
        }

        public Core.MobileUser CurrentUser
        {
            get
            {
                return _currentUser;
            }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        public string IssuedQuantity
        {
            get
            {
                return _issuedQuantity;
            }
            set
            {
                _issuedQuantity = value;
                OnPropertyChanged("IssuedQuantity");
            }
        }

        public string SigneeID
        {
            get
            {
                return _signeeID;
            }
            set
            {
                _signeeID = value;
                OnPropertyChanged("SigneeID");
            }
        }

        public string RemainingQuantity
        {
            get
            {
                return _remainingQuantity;
            }
            set
            {
                _remainingQuantity = value;
                OnPropertyChanged("RemainingQuantity");
            }
        }

        /// <summary>
        /// Reads the document name of the selected detail signature and returns null when none is
        /// selected. It has no backing field, so refresh raises its change event by hand.
        /// </summary>
        public string FoodDescription
        {
            get
            {
                return CurrentUserSingleton.selectedDetailSignature?.DocName.ToString();
            }
        }

        /// <summary>
        /// An auto-property with no change notification, so refresh and GetSignature raise
        /// "OtherInformation" explicitly after it changes.
        /// </summary>
        public string OtherInformation { get; set; }

        public string TextSignatureAgree => Config.BaseConfiguration.TextSignatureAgrement[Config.BaseConfiguration.LangNum];

        public string TextSave => Config.BaseConfiguration.TextSave[Config.BaseConfiguration.LangNum];

        public string TextClear => Config.BaseConfiguration.TextClear[Config.BaseConfiguration.LangNum];

        public string Base64String
        {
            get { return _base64string; }
            set
            {
                _base64string = value;
                OnPropertyChanged("Base64String");
            }
        }

        public ImageSource SignatureImageSource
        {
            get
            {
                return _signatureImageSource;
            }
            set
            {
                _signatureImageSource = value;
                OnPropertyChanged("SignatureImageSource");
            }
        }

        /// <summary>
        /// IsSignaturePadAvailable is computed from this flag, so its change event is raised here
        /// as well.
        /// </summary>
        public bool IsSignatureAvailable
        {
            get { return isSignatureAvailable; }
            set
            {
                isSignatureAvailable = value;
                OnPropertyChanged(nameof(IsSignatureAvailable));
                OnPropertyChanged(nameof(IsSignaturePadAvailable));
            }
        }

        /// <summary>
        /// The pad is shown only when the document is accepted and no stored signature exists. For
        /// example, IsAccepted true with IsSignatureAvailable false gives true, and a completed
        /// signature gives false.
        /// </summary>
        public bool IsSignaturePadAvailable
        {
            get
            {
                return !IsSignatureAvailable &&  IsAccepted;
            }
            set
            {
                isSignaturePadAvailable = value;
                OnPropertyChanged(nameof(IsSignaturePadAvailable));
            }
        }

        /// <summary>
        /// Accepting changes both the radio image and the pad visibility, so all three bindings are
        /// notified.
        /// </summary>
        public bool IsAccepted
        {
            get { return isAccepted; }
            set
            {
                isAccepted = value;
                OnPropertyChanged(nameof(IsAccepted));
                OnPropertyChanged(nameof(AgreeCheckBox));
                OnPropertyChanged(nameof(IsSignaturePadAvailable));
            }
        }

        public ImageSource AgreeCheckBox
        {
            // The radio image is picked from the accepted flag each time it is read.
            get { return    isAccepted ? "radio_on.png" : "radio_off.png"; }
            set
            {
                agreeCheckBox = value;
                OnPropertyChanged(nameof(AgreeCheckBox));
            }

        }

        /// <summary>
        /// Every change is mirrored into IsBusy, so clearing this flag also clears the busy state.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
                IsBusy = value;
            }
        }

        public SignatureOptionItemList Items2
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items2));
            }
        }

        /// <summary>
        /// Re-evaluated when ShowContinue changes, because that setter raises
        /// "ContinueButtonColor".
        /// </summary>
        public Color ContinueButtonColor
        {
            get
            {
                if (!showContinue)
                {
                    return LightButtonBackgroundColor;
                }
                return DarkButtonBackgroundColor;
            }
        }

        public bool ShowContinue
        {
            get { return showContinue; }
            set
            {
                showContinue = value;
                OnPropertyChanged("ShowContinue");
                OnPropertyChanged("ContinueButtonColor");
            }
        }

        public double ListHeight
        {
            get { return listHeight; }
            set
            {
                listHeight = value;
                OnPropertyChanged(nameof(ListHeight));
            }
        }

        /// <summary>
        /// The list starts one row tall; 70 is the same per-row height that GetSignature multiplies
        /// by the signee count. The subscriptions use the literals "Refresh" and "Cleanup" as
        /// subscriber keys, with a string sender and a string argument.
        /// </summary>
        public BaseSignatureDetailPageViewModel (INavigator navigator, SoldaRex.Services.IService service, Interfaces.IDialogProvider dialogProvider, IViewFactory viewFactory, Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            this._navigation = navigator;
            this._viewFactory = viewFactory;
            this._webservice = service;
            this._dialogProvider = dialogProvider;

            CurrentUser = DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser;
            ListHeight = 70;
            Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];

            MessagingCenter.Subscribe<string, string>("Refresh", "SignatureDetailPage", (sender, arg) => {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "SignatureDetailPageCleanup", (sender, arg) => {
                cleanup();
            });
        }

        /// <summary>
        /// Returns the page to a blank state between documents. It also empties the shared pending
        /// upload, so an earlier drawing cannot be submitted for the next document.
        /// </summary>
        private void cleanup()
        {

            IsSignatureAvailable = false;
            Config.BaseConfiguration.UploadDocumentsBase64 = string.Empty;
            Config.BaseConfiguration.UploadDocumentsFileType = string.Empty;
            IsAccepted = false;
            IsSignatureAvailable = false;
            // This leaves IsRefreshing, and so IsBusy, set to true; it is only cleared when a
            // later GetSignature or save finishes.
            IsRefreshing = true;
            OtherInformation = string.Empty;
            SignatureImageSource = "<html></html>";
            OnPropertyChanged("TextClear");
            OnPropertyChanged("TextCaption");

            // The guard avoids calling Clear on a list that was never built, which happens when
            // the last document loaded was already completed.
            if (Items2 != null && Items2.Items != null && Items2.Items.Count() > 0)
                Items2.Items.Clear();

            ShowContinue = false;

            ContentURL = (Device.RuntimePlatform == "iOS" ? "file://" : "") + Config.BaseConfiguration.Content_Base + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum] + "/content_00.html?image=loading.png";
        }
        /// <summary>
        /// This constructor assigns no services and registers no MessagingCenter subscriptions.
        /// </summary>
        public BaseSignatureDetailPageViewModel()
        {
        }

        /// <summary>
        /// Static, so one subscription list is shared by every instance. The empty delegate lets it
        /// be invoked without a null check.
        /// </summary>
        public static event OnSignatureUpdateHandler OnSignatureChange = delegate { };

        /// <summary>
        /// FaTitle takes the runtime type name, so derived pages report their own class name. When
        /// no user is logged in, the method returns with IsRefreshing still true.
        /// </summary>
        public override void refresh()
        {
            FaTitle = this.GetType().Name;
            base.refresh();
            IsRefreshing = true;
            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser == null)
            {
                return;
            }
            CurrentUser = DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser;
            Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];
            OnPropertyChanged("OtherInformation");
            OnPropertyChanged("FoodDescription");
            OnPropertyChanged("TextSignatureAgree");
            OnPropertyChanged("TextSave");
            OnPropertyChanged("TextClear");
            // GetSignature is async void, so refresh returns before the document has loaded.
            GetSignature();
        }

        private async void OnSubmitDocumentCommandPress()
        {
            IsRefreshing = true;
            // An empty pending upload means nothing was drawn, so the request is not sent;
            // IsRefreshing is reset on this path.
            if (String.IsNullOrEmpty(Config.BaseConfiguration.UploadDocumentsBase64))
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Please sign the document before saving", "Ok");
                IsRefreshing = false;
                return;
            }

            // IsRefreshing already set IsBusy; it is set again just before the request.
            IsBusy = true;

            // A null result is treated as a failed save.
            string[] submitSignatureResult = (string[])await this.ProcessWebServiceRequest(Enums.WebServiceRequestType.SUBMITSIGNATURE);
            if (submitSignatureResult != null)
            {
                // The shared upload is cleared only on success, so a failed save keeps the drawing
                // for a retry.
                Config.BaseConfiguration.UploadDocumentsBase64 = "";
                OnSignatureChange(true);
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextSuccess[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextSavedSuccessfully[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                // The page is popped only after the user dismisses the success alert.
                await _navigation.PopAsync();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Failed", "Failed to save signature", "OK");
            }

            // Reached after both success and failure, so the busy state is always released on
            // these paths.
            IsRefreshing = false;
        }

        /// <summary>
        /// Builds the request body for the two request types this page sends; any other type gets
        /// an empty payload. Both branches read selectedDetailSignature without a null check, so a
        /// document must be selected before either request.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            if (requestType == Enums.WebServiceRequestType.SUBMITSIGNATURE)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("SignDoc", Config.BaseConfiguration.UploadDocumentsBase64);
                payload.Add("FileType", Config.BaseConfiguration.UploadDocumentsFileType);
                payload.Add("SignDocID", CurrentUserSingleton.selectedDetailSignature.SignDocID);
                payload.Add("SigneeID", SigneeID);
                payload.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            }
            if (requestType == Enums.WebServiceRequestType.GETSIGNATURE)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("SignDocID", CurrentUserSingleton.selectedDetailSignature.SignDocID);
                payload.Add("CLDDocID", CurrentUserSingleton.selectedDetailSignature.CLDDocID);
                payload.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            }
            return payload;
        }

        /// <summary>
        /// Loads the document HTML and its signature state, then sets the page up either as
        /// completed or as awaiting a signature.
        /// </summary>
        public async override void GetSignature()
        {
            MobileSignature[] receiveSignatureResult = (MobileSignature[])await this.ProcessWebServiceRequest(Enums.WebServiceRequestType.GETSIGNATURE);
            // The shared flag and the clearing of the previous selectedSignature list happen even
            // when the request fails.
            CurrentUserSingleton.isRefreshMessages = true;

            if (CurrentUserSingleton.selectedSignature != null)
            {
                CurrentUserSingleton.selectedSignature.Clear();
            }

            if (receiveSignatureResult != null && receiveSignatureResult.Length > 0)
            {
                // OfType drops null elements, so this list can be shorter than the array; that is
                // why its Count is checked again below.
                CurrentUserSingleton.selectedSignature = receiveSignatureResult.OfType<MobileSignature>().ToList();

                var html = new HtmlWebViewSource();
                // Element 0 is read before the Count check below; an empty result array does not
                // reach this branch.
                html.Html = receiveSignatureResult[0].Document;
                ContentURL = html;


                if (CurrentUserSingleton.selectedSignature.Count > 0)
                {
                    // A status of "0" shows the not-completed text. Any other status shows
                    // SigneeInfo.
                    OtherInformation = CurrentUserSingleton.selectedSignature[0].CompletedStatus.Equals("0") ?
                        Config.BaseConfiguration.TextSignatureIsNotCompleted[Config.BaseConfiguration.LangNum] :
                        CurrentUserSingleton.selectedSignature[0].SigneeInfo;
                }

                OnPropertyChanged("OtherInformation");
    
                // Only status "1" counts as completed. Any other value, including "0", takes the
                // else branch.
                if (receiveSignatureResult[0].CompletedStatus.Equals("1"))
                {
                    byte[] signBytes  = Convert.FromBase64String(receiveSignatureResult[0].SignatureDoc);
                    // The decoded bytes are captured once, and each stream request gets a new
                    // MemoryStream over them.
                    SignatureImageSource = ImageSource.FromStream(() => new MemoryStream(signBytes));
                    
                    IsSignatureAvailable = true;
                    IsAccepted = true;
                    // Each signee option takes 70 units, so three options give a height of 210.
                    ListHeight = receiveSignatureResult[0].Signee.ToList<MobileSigneeOption>().Count() * 70;
                }
                else
                {
                    IsSignatureAvailable = false;
                    IsAccepted = false;

                    ListHeight = receiveSignatureResult[0].Signee.ToList<MobileSigneeOption>().Count() * 70;
                    // Continue is offered when at least one signee option is already selected.
                    ShowContinue = receiveSignatureResult[0].Signee.ToList<MobileSigneeOption>().Where(x=>x.IsSelected).Count() > 0 ? true : false;

                    // The option list is rebuilt only for an incomplete document; a completed one
                    // keeps whatever Items2 held before.
                    Items2 = new SignatureOptionItemList(receiveSignatureResult[0].Signee.ToList<MobileSigneeOption>());

                }

            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Failed", "Failed to get document information", "Ok");
            }

            // Reached after both success and failure, unless an exception escapes earlier.
            IsRefreshing = false;
        }


        /// <summary>
        /// Starts the submit without awaiting it, so any exception surfaces from the async void
        /// method.
        /// </summary>
        async void OnSaveCommand()
        {
            OnSubmitDocumentCommandPress();
        }

        /// <summary>
        /// Each read of this property, and of the other commands, creates a new Command instance.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                return new Command(() => OnClearCommand());
            }
        }

        void OnClearCommand()
        {
        }

        public ICommand ContinueCommand
        {
            get
            {
                // Marking the document accepted also shows the signature pad, unless a stored
                // signature already exists.
                return new Command(() => IsAccepted = true);
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(() => OnSaveCommand());
            }
        }
    }
}
