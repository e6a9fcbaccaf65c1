/*
 * Drives a two-step document upload screen: the user picks a document type from a list fetched
 * from a web service, then supplies a file by camera, photo gallery or device file picker. Refresh
 * and Cleanup messages sent through MessagingCenter trigger refresh and cleanup. refresh reads
 * one-shot flags in BaseConfiguration to decide which step to show and raises the static toggle
 * event to switch views. Each upload path turns the chosen file into a base64 string and stores
 * it, with its name, type and size, in static BaseConfiguration fields. DelayMenuHide then moves
 * to the submit page and sets the flag that the next refresh consumes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Services;
using System.Collections.ObjectModel;
using SoldaRex.Models;
using Xamarin.Forms;
using System.Windows.Input;
using Core;
using System.ComponentModel;
using Services;
using System.Linq;
using Interfaces;
using Extensions;
using DraviRia.Extensions;
using Config;
using Xamarin.Essentials;
using Plugin.FilePicker.Abstractions;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    public class BaseUploadDocumentsPage2ViewModel : BaseViewModel
    {
        /// <summary>
        /// Like the other localized text properties here, this looks the string up by the global
        /// BaseConfiguration.LangNum, not by this view model's own LangNum or LNum.
        /// </summary>
        public string TextUploadDocTypeTitle { get { return BaseConfiguration.TextUploadDocTypeTitle[BaseConfiguration.LangNum]; } }

        public string TextDocumentType { get { return BaseConfiguration.TextDocumentType[BaseConfiguration.LangNum]; } }

        public string TextBack { get { return BaseConfiguration.TextBack[BaseConfiguration.LangNum]; } }

        /// <summary>
        /// Language index kept as a string. LNum parses it and falls back to a default when it is
        /// out of range.
        /// </summary>
        protected string _langNum;
        string _textSelectLanguage;

        /// <summary>
        /// Static and set to an empty delegate, so it can be invoked without a null check even with
        /// no subscribers. Subscribers receive 0 for the option page and 1 for the instruction/info
        /// view.
        /// </summary>
        public static event ToggleValueChangeEventHandler OnToggleValueChange = delegate { };

        public string TextSelectLanguage
        {
            get { return this._textSelectLanguage; }
            set
            {
                this._textSelectLanguage = value;
                OnPropertyChanged("TextSelectLanguage");
            }
        }

        /// <summary>
        /// Setting this also refreshes TextSelectLanguage through LNum, so the value must parse as
        /// an integer or LNum throws.
        /// </summary>
        public string LangNum
        {
            get { return this._langNum; }
            set
            {
                this._langNum = value;
                this.TextSelectLanguage = BaseConfiguration.TextSelectLanguage[this.LNum];
                OnPropertyChanged("LangNum");
            }
        }

        /// <summary>
        /// Convert.ToInt16 turns a null string into 0 and throws on text that isn't a number. Any
        /// result outside 0 to 2 is replaced by BaseConfiguration.DevLangNum.
        /// </summary>
        public int LNum
        {
            get
            {
                int i = Convert.ToInt16(_langNum);
                return ((i < 0) || (i > 2)) ? BaseConfiguration.DevLangNum : i;
            }
        }

        int _selectedLangIndex;
        /// <summary>
        /// The picker index is one higher than the language index. Index 1 gives LangNum "0" and
        /// language 0. Index 0 gives "-1", which LNum replaces with DevLangNum.
        /// </summary>
        public int SelectedLangIndex
        {
            get
            {
                return _selectedLangIndex;
            }
            set
            {
                _selectedLangIndex = value;
                LangNum = string.Format("{0}", _selectedLangIndex - 1);
                OnPropertyChanged("SelectedLangIndex");
            }
        }

        ObservableCollection<MobileUploadDocType> _categoryCodes;
        public ObservableCollection<MobileUploadDocType> CategoryCodes
        {
            get { return _categoryCodes; }
            set
            {
                _categoryCodes = value;
                OnPropertyChanged("CategoryCodes");
            }
        }

        /// <summary>
        /// Reads the theme manager from DependencyService on each get. The button shows the
        /// disabled colour while DocID is null or empty, so it follows the selected category.
        /// </summary>
        public Color IsEnabledContinueColor
        {
            get
            {
                return string.IsNullOrEmpty(DocID) ? DependencyService.Get<Interfaces.IThemeManager>().ButtonDisabledBackgroundColor : DependencyService.Get<Interfaces.IThemeManager>().DarkButtonEnabledBackgroundColor;
            }
        }

        MobileUploadDocType _category;
        /// <summary>
        /// The getter has side effects: on each read it copies Description and DocID from the
        /// current category, or clears them when there is none, and raises change notifications.
        /// Raising "SelectedCategory" elsewhere is enough to resync the dependent fields.
        /// </summary>
        public MobileUploadDocType SelectedCategory
        {
            get
            {
                if (_category == null)
                {
                    Description = string.Empty;
                    DocID = string.Empty;
                }
                else
                {
                    Description = _category.Description;
                    DocID = _category.DocID;

                }
                OnPropertyChanged("Description");
                OnPropertyChanged("TextAlert");
                OnPropertyChanged("IsEnabledContinueColor");
                return _category;
            }
            set
            {
                // Fields are reassigned only when the reference changes, but the notifications
                // below are raised on every set, including setting the same value again.
                if (_category != value)
                {
                    _category = value;
                    Description = _category?.Description;
                    DocID = _category?.DocID;
                }
                OnPropertyChanged("SelectedCategory");
                OnPropertyChanged("Description");
                OnPropertyChanged("TextAlert");
                OnPropertyChanged("IsEnabledContinueColor");

            }
        }

        /// <summary>
        /// These instruction and option labels are raised again in refresh, so a language change
        /// shows up once the page refreshes.
        /// </summary>
        public string Instruction { get { return BaseConfiguration.TextUploadDocumentInstr[BaseConfiguration.LangNum]; } }

        public string InstructionStep1 { get { return BaseConfiguration.TextUploadDocumentFLStep1[BaseConfiguration.LangNum]; } }

        public string InstructionStep2 { get { return BaseConfiguration.TextUploadDocumentFLStep2[BaseConfiguration.LangNum]; } }

        public string InstructionStep3 { get { return BaseConfiguration.TextUploadDocumentFLStep3[BaseConfiguration.LangNum]; } }

        public string Check { get { return BaseConfiguration.TextUploadDocumentCheck[BaseConfiguration.LangNum]; } }

        public string TextUploadOption { get { return BaseConfiguration.SelectUploadDocumentOption[BaseConfiguration.LangNum]; } }

        public string TextUploadTakeApicture { get { return BaseConfiguration.TextUploadTakeApicture[BaseConfiguration.LangNum]; } }

        public string TextUploadGalleryPicture { get { return BaseConfiguration.TextUploadGalleryPicture[BaseConfiguration.LangNum]; } }

        public string TextUploadMyDevice { get { return BaseConfiguration.TextUploadMyDevice[BaseConfiguration.LangNum]; } }

        public string TextContinue { get { return BaseConfiguration.TextContinue[BaseConfiguration.LangNum]; } }

        public string TextSelect { get { return BaseConfiguration.TextSelect[BaseConfiguration.LangNum]; } }

        public string TextOR { get { return BaseConfiguration.TextOrSignInWith[BaseConfiguration.LangNum]; } }

        public string TextAlert { get { return BaseConfiguration.TextAlertDocType[BaseConfiguration.LangNum]; } }

        bool _InstructionVisible;
        public bool InstructionVisible
        {
            get { return _InstructionVisible; }
            set
            {
                _InstructionVisible = value;
                OnPropertyChanged("InstructionVisible");
            }
        }

        bool _isStep1;
        public bool IsStep1
        {
            get { return _isStep1; }
            set
            {
                _isStep1 = value;
                OnPropertyChanged("IsStep1");
            }
        }

        bool _isStep2;
        public bool IsStep2
        {
            get { return _isStep2; }
            set
            {
                _isStep2 = value;
                OnPropertyChanged("IsStep2");
            }
        }

        string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        string _docID;
        public string DocID
        {
            get
            {
                return _docID;
            }
            set
            {
                _docID = value;
                OnPropertyChanged("DocID");
            }
        }

        /// <summary>
        /// Copied from IConfiguration on every refresh. When it is false, refresh leaves the page
        /// and goes to the menu.
        /// </summary>
        bool _isEnableUploadDocumentSubmit;
        public bool IsEnableUploadDocumentSubmit
        {
            get
            {
                return _isEnableUploadDocumentSubmit;
            }

            set
            {
                _isEnableUploadDocumentSubmit = value;
                OnPropertyChanged("IsEnableUploadDocumentSubmit");
            }
        }

        bool _ischange;
        /// <summary>
        /// Set to true by the camera, gallery and device paths. refresh reads it to choose between
        /// returning to the option page and showing the info view, then resets it to false.
        /// </summary>
        public bool IsChange
        {
            get
            {
                return _ischange;
            }

            set
            {
                _ischange = value;
                OnPropertyChanged("IsChange");
            }
        }

        /// <summary>
        /// File name of the last captured photo. TakePicture uses a non-empty value as the sign
        /// that a capture succeeded.
        /// </summary>
        string PhotoName;

        public BaseUploadDocumentsPage2ViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            // MessagingCenter subscriptions keyed on a string sender type. Senders must publish
            // with a string sender and a string argument for these callbacks to run.
            MessagingCenter.Subscribe<string, string>("Refresh", "UploadDocumentPage2", (sender, arg) =>
            {
                this.refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "UploadDocumentPage2Cleanup", (sender, arg) =>
            {
                this.cleanup();
            });
        }

        public BaseUploadDocumentsPage2ViewModel()
        {

        }

        /// <summary>
        /// Decides which step to show from the static flags IsStep1Show, IsStep2Show and
        /// IsinstructionCache, plus IsChange. Each one-shot flag is cleared as soon as it is read.
        /// After that it always reloads the document type list.
        /// </summary>
        public override void refresh()
        {
            var config = DependencyService.Get<IConfiguration>();
            IsEnableUploadDocumentSubmit = config.EnableUploadDocumentSubmit;
            OnPropertyChanged("TextUploadDocTypeTitle");
            OnPropertyChanged("TextDocumentType");
            OnPropertyChanged("TextBack");
            if (IsEnableUploadDocumentSubmit)
            {
                // FaTitle takes the entry at index 0 whatever the current language, while Title
                // below uses the current language.
                base.FaTitle = BaseConfiguration.TextUploadDocument[0];
                base.refresh();
                Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
                OnPropertyChanged("Instruction");
                OnPropertyChanged("InstructionStep1");
                OnPropertyChanged("InstructionStep2");
                OnPropertyChanged("InstructionStep3");
                OnPropertyChanged("Check");
                OnPropertyChanged("TextUploadOption");
                OnPropertyChanged("TextUploadTakeApicture");
                OnPropertyChanged("TextUploadGalleryPicture");
                OnPropertyChanged("TextUploadMyDevice");
                OnPropertyChanged("TextContinue");
                OnPropertyChanged("TextSelect");
                OnPropertyChanged("TextOR");
                OnPropertyChanged("TextAlert");
                OnPropertyChanged("IsEnabledContinueColor");
                InstructionVisible = BaseConfiguration.IsinstructionCache;
                // Writes the _isStep1 field directly, so no IsStep1 notification goes out from
                // this branch.
                if (BaseConfiguration.IsStep1Show)
                {
                    BaseConfiguration.IsStep1Show = false;
                    _isStep1 = true;
                    IsChange = false;
                }
                // IsStep2Show is set by DelayMenuHide. Coming back after a file was chosen, the
                // page returns to step one's opposite state (IsStep1 false) instead of re-running
                // the option and info logic.
                if (BaseConfiguration.IsStep2Show)
                {
                    BaseConfiguration.IsStep2Show = false;
                    IsStep1 = false;
                    OnPropertyChanged("InstructionVisible");
                    IsBusy = false;
                    IsChange = false;
                }
                else
                {
                    // With no one-shot flag, the cached instruction flag goes to the option page.
                    // A pending change on step one does the same. With no change, the info view is
                    // shown.
                    if (InstructionVisible == true)
                    {
                        OnSelectOptionPage();
                        _isStep1 = true;
                    }
                    else
                    {
                        if (IsChange == true)
                        {
                            if (IsStep1 == true)
                            {
                                OnSelectOptionPage();
                            }
                            else
                            {
                                IsStep1 = false;
                            }
                        }
                        else
                        {
                            OnuploadDocumentInfo();
                        }
                    }
                    OnPropertyChanged("InstructionVisible");
                    IsBusy = false;
                    IsChange = false;
                }
            }
            else
            {
                UnableUploadDocumentSubmit();
            }


            // The collection is emptied first, so the branches below always end in a new
            // GetUploadDocType call when the collection is null or was just cleared.
            if (CategoryCodes != null && CategoryCodes.Count > 0)
            {
                CategoryCodes.Clear();
            }

            if (CategoryCodes != null)
            {
                if (CategoryCodes.Count > 0)
                {
                    OnPropertyChanged("SelectedCategory");
                    OnPropertyChanged("Description");
                    OnPropertyChanged("TextAlert");
                    OnPropertyChanged("IsEnabledContinueColor");
                }
                else
                {
                    GetUploadDocType();
                }
            }
            else
            {
                GetUploadDocType();
            }

            OnPropertyChanged("TextAlert");
            OnPropertyChanged("IsEnabledContinueColor");
        }

        /// <summary>
        /// Runs only when a list has been loaded. Setting SelectedCategory to null also clears
        /// Description and DocID through the setter, and the two lines after it set them explicitly
        /// again.
        /// </summary>
        public void cleanup()
        {
            if (CategoryCodes != null)
            {
                SelectedCategory = null;
                Description = null;
                DocID = string.Empty;
            }
        }
        /// <summary>
        /// Builds the request for the document type list only. Any other request type gets null.
        /// Token is null when no current user is set.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            RequestParams requestParameters = new RequestParams();

            if (requestType == Enums.WebServiceRequestType.GETUPLOADDOCTYPE)
            {
                requestParameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParameters.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);

                return requestParameters;
            }

            return null;
        }
        /// <summary>
        /// async void, so callers such as refresh don't wait for it. A null result keeps any
        /// existing collection, and the notifications still run so the selection-dependent fields
        /// are read again.
        /// </summary>
        public async override void GetUploadDocType()
        {
            var uploaddoctype = (MobileUploadDocType[])await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETUPLOADDOCTYPE);

            if (uploaddoctype != null)
            {
                CategoryCodes = new ObservableCollection<MobileUploadDocType>(uploaddoctype);
            }
            OnPropertyChanged("SelectedCategory");
            OnPropertyChanged("Description");
            OnPropertyChanged("TextAlert");
            OnPropertyChanged("IsEnabledContinueColor");
        }
        /// <summary>
        /// Switches the view to the info view by raising the toggle event with 1.
        /// </summary>
        async void OnuploadDocumentInfo()
        {
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            OnToggleValueChange(1);
        }

        /// <summary>
        /// Saves InstructionVisible into BaseConfiguration.Isinstruction before switching to the
        /// option page with 0.
        /// </summary>
        async void OnSelectOptionPage()
        {
            BaseConfiguration.Isinstruction = InstructionVisible;
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            OnToggleValueChange(0);
        }

        /// <summary>
        /// Order matters: IsNextPage takes the previous Isinstruction value before it is replaced
        /// with the current InstructionVisible. After navigating, IsStep2Show is set so the next
        /// refresh takes the step-two branch.
        /// </summary>
        protected async void DelayMenuHide()
        {
            BaseConfiguration.IsNextPage = BaseConfiguration.Isinstruction == true ? true : false;
            BaseConfiguration.Isinstruction = InstructionVisible;
            WCCPush(Enums.NavigationType.NAVIGATEToSubmitDocPage);
            IsChange = false;
            BaseConfiguration.IsStep2Show = true;
        }

        /// <summary>
        /// Sends the user back to the default menu page when submitting uploads is turned off in
        /// configuration.
        /// </summary>
        protected async void UnableUploadDocumentSubmit()
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
        }

        /// <summary>
        /// Marks the source as camera, then follows a different flow on each platform. On iOS, a
        /// status that is neither granted nor denied leads to a permission request and returns
        /// without capturing, so the user has to tap again. On Android, the request result is used
        /// straight away.
        /// </summary>
        async void ImageFromCameraOptions()
        {
            IsChange = true;
            BaseConfiguration.IsDevice = false;
            BaseConfiguration.IsCamera = true;
            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                var permission = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (permission != PermissionStatus.Granted)
                {
                    if (permission == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextCameraPermission[BaseConfiguration.LangNum], BaseConfiguration.TextCameraPermissionDenied[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                        return;
                    }

                    permission = await Permissions.RequestAsync<Permissions.Camera>();
                    return;
                }
                else
                {
                    // On iOS the capture is delegated to BaseCameraViewModel, and success is read
                    // from BaseConfiguration.IsCancel, not from PhotoName.
                    BaseCameraViewModel cameravm = new BaseCameraViewModel();
                    await cameravm.TakePicture();
                }
                if (!BaseConfiguration.IsCancel)
                {
                    DelayMenuHide();
                }
            }

            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
            {
                var permission = await Permissions.CheckStatusAsync<Permissions.Camera>();

                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.Camera>();
                    if (permission == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextCameraPermission[BaseConfiguration.LangNum], BaseConfiguration.TextCameraPermissionDenied[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    }
                }

                // Covers both a denial and any other status left after the request, such as
                // restricted.
                if (permission != PermissionStatus.Granted)
                {
                    return;
                }
                await TakePicture();
            }
        }

        /// <summary>
        /// Asks for storage write permission first and abandons the capture if the permission calls
        /// throw. It then captures with MediaPicker and moves to the submit page only when
        /// LoadPhotoAsync recorded a file name.
        /// </summary>
        async Task TakePicture()
        {
            try
            {
                // The permission result is not checked after the request, so capture is still
                // attempted when storage access is refused.
                var permission = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                await DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().CheckPermission(Enums.PermissionType.STORAGE);
                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }
            }
            catch (Exception ex1)
            {
                await Application.Current.MainPage.DisplayAlert("Exception-Permission", "THREW: " + ex1.Message, "OK");
                return;
            }
            try
            {
                // A null result, as when capture is cancelled, reaches LoadPhotoAsync, which
                // clears PhotoName, so no navigation happens.
                var photo = await MediaPicker.CapturePhotoAsync(null);
                await LoadPhotoAsync(photo);
                Console.WriteLine($"CapturePhotoAsync COMPLETED: {PhotoName}");
                if (!string.IsNullOrEmpty(PhotoName))
                {
                    DelayMenuHide();
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: FeatureNotSupportedException: {fnsEx.Message}");
                await Application.Current.MainPage.DisplayAlert("FeatureNotSupportedException", "THREW: " + fnsEx.Message, "OK");
            }
            catch (PermissionException pEx)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: PermissionException: {pEx.Message}");
                await Application.Current.MainPage.DisplayAlert("PermissionException", "THREW: " + pEx.Message, "OK");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: Exception: {ex.Message}");
                await Application.Current.MainPage.DisplayAlert("Exception", "THREW: " + ex.Message, "OK");
            }
        }
        /// <summary>
        /// Opens the photo stream twice: once only to reject an empty file, then again to pass a
        /// fresh stream to the platform JPEG converter with argument 1. On success it stores the
        /// base64 data, file name and extension in BaseConfiguration.
        /// </summary>
        async Task LoadPhotoAsync(FileResult photo)
        {
            if (photo == null)
            {
                PhotoName = null;
                return;
            }

            if ((await photo.OpenReadAsync()).Length == 0)
            {
                Console.WriteLine("stream1.Length == 0!!");
                await Application.Current.MainPage.DisplayAlert("Failed", "stream1.Length == 0", "OK");
                return;
            }

            var jpegStream = await DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().ConvertToJpegAsync(1, await photo.OpenReadAsync());

            if (jpegStream.Length == 0)
            {
                await Application.Current.MainPage.DisplayAlert("Failed", "No photo data - stream.Length == 0", "OK");
                return;
            }

            // The buffer is filled with a single Read call sized to the whole stream length. The
            // length must fit in an int for Convert.ToInt32.
            byte[] imagebase64 = new byte[jpegStream.Length];

            jpegStream.Read(imagebase64, 0, Convert.ToInt32(jpegStream.Length));
            string getimage = Convert.ToBase64String(imagebase64);


            if (!string.IsNullOrEmpty(getimage))
            {
                BaseConfiguration.UploadDocumentsBase64 = getimage;
                PhotoName = photo.FileName;
                // The type is the text after the last dot. "IMG_01.jpg" gives "jpg", and a name
                // with no dot, such as "photo", gives the whole name.
                string[] namesList = photo.FileName.Split('.');
                BaseConfiguration.UploadDocumentsFileName = photo.FileName;
                BaseConfiguration.UploadDocumentsFileType = (namesList.Length > 0) ? namesList[(namesList.Length) - 1] : "???";
            }
        }

        /// <summary>
        /// Maps the first five characters of a base64 string, uppercased, to a file extension, and
        /// returns an empty string for anything unlisted. Input shorter than five characters makes
        /// Substring throw ArgumentOutOfRangeException, and a null input throws as well.
        /// </summary>
        public static string GetFileExtension(string base64String)
        {
            var data = base64String.Substring(0, 5);

            switch (data.ToUpper())
            {
                case "IVBOR":
                    return "png";
                case "/9J/4":
                    return "jpg";
                case "AAAAF":
                    return "mp4";
                case "0M8R4":
                    return "doc";
                case "UEsDB":
                    return "docx";
                case "JVBER":
                    return "pdf";
                case "AAABA":
                    return "ico";
                case "UMFYI":
                    return "rar";
                case "E1XYD":
                    return "rtf";
                case "U1PKC":
                    return "txt";
                case "MQOWM":
                case "77U/M":
                    return "srt";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns true when a usable file was stored in BaseConfiguration and false on rejection,
        /// cancellation or any exception. The exception message is read but not shown. Android
        /// accepts only .doc, .docx and .pdf, while other platforms also accept .jpg, .jpeg and
        /// .png images without a size limit.
        /// </summary>
        public async Task<bool> UploadFromDevice()
        {
            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
            {
                try
                {
                    var permission = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                    await DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().CheckPermission(Enums.PermissionType.STORAGE);
                    if (permission != PermissionStatus.Granted)
                    {
                        permission = await Permissions.RequestAsync<Permissions.StorageWrite>();
                    }
                    IsChange = true;
                    BaseConfiguration.IsDevice = true;
                    BaseConfiguration.IsCamera = false;

                    // On Android the file type is judged by the file name's extension, checked
                    // below, not by this MIME list.
                    var customFileType = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                              {
                                   { DevicePlatform.Android, new[]{ "application/pdf", "application/docx", "application/doc" } },
                              });
                    FileResult pickedFile = await FilePicker.PickAsync(new PickOptions
                    {
                        PickerTitle = BaseConfiguration.TextUploadMyDevice[BaseConfiguration.LangNum],
                    });

                    // The extension comes from FileInfo, so "Report.PDF" becomes ".pdf" after
                    // ToLower. If the pick is cancelled, a null result throws here and the catch
                    // below returns false.
                    string filename = pickedFile.FileName;
                    var name = new FileInfo(filename);
                    var FileExtension = name.Extension.ToLower();

                    if ((FileExtension == ".doc" || FileExtension == ".docx" || FileExtension == ".pdf"))
                    {
                        if (pickedFile != null)
                        {
                            var myfile = await pickedFile.OpenReadAsync();
                            byte[] bytearrayimg = new byte[myfile.Length];
                            FileHelper.ReadFully(myfile, bytearrayimg);
                            string getimage = Convert.ToBase64String(bytearrayimg);
                            if (!string.IsNullOrEmpty(getimage))
                            {
                                BaseConfiguration.UploadDocumentsBase64 = getimage;
                                BaseConfiguration.UploadDocumentsFileType = customFileType.ToString();
                            }
                            var bytearraylength = myfile.Length;
                            var datafilesize = FileSizeFormatter.FormatSize(myfile.Length);
                            // Size rules, in decimal bytes: zero is rejected, and so is anything
                            // over 5,000,000. A 4,800,000-byte PDF passes, and 5,000,001 bytes
                            // fails.
                            if (bytearraylength == 0 || string.IsNullOrEmpty(bytearraylength.ToString()))
                            {
                                await Application.Current.MainPage.DisplayAlert("Failed", "File must contains ", "OK");
                                return false;
                            }
                            else
                            {
                                if (bytearraylength > 5000000)
                                {
                                    await Application.Current.MainPage.DisplayAlert("Failed", "Max Document File Size 5 MB", "OK");
                                    return false;
                                }
                                else
                                {
                                    // The placeholder type set above is replaced here by "DOC",
                                    // "DOCX" or "PDF" from the extension. Any other accepted
                                    // extension falls to "PDF".
                                    BaseConfiguration.UploadDocumentsFileName = filename;
                                    if (FileExtension == ".doc")
                                    {
                                        BaseConfiguration.UploadDocumentsFileType = ("DOC");
                                    }
                                    else if (FileExtension == ".docx")
                                    {
                                        BaseConfiguration.UploadDocumentsFileType = ("DOCX");
                                    }
                                    else
                                    {
                                        BaseConfiguration.UploadDocumentsFileType = ("PDF");
                                    }
                                    // FileSizeFormatter output with a fixed English suffix
                                    // appended.
                                    BaseConfiguration.UploadDocumentsFileSize = datafilesize + "(Max Allowed 5 MB)";
                                    return true;
                                }
                            }
                        }
                        return true;
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Failed", "Document format should be PDF or DOCX or DOC only", "OK");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    var message = ex.Message;
                    return false;
                }
            }
            else
            {
                try
                {
                    IsChange = true;
                    BaseConfiguration.IsDevice = true;
                    BaseConfiguration.IsCamera = false;

                    // Non-Android platforms use the Plugin.FilePicker picker. A null result, which
                    // is what a cancelled pick returns here, gives false.
                    FileData file = await Plugin.FilePicker.CrossFilePicker.Current.PickFile();
                    if (file != null)
                    {
                        var filename = file.FileName;
                        var name = new FileInfo(filename);
                        var FileExtension = name.Extension.ToLower();

                        if (FileExtension == ".jpg" || FileExtension == ".png" || FileExtension == ".jpeg")
                        {
                            var stream = file.GetStream();

                            var bytearrayimg = new byte[stream.Length];

                            FileHelper.ReadFully(stream, bytearrayimg);

                            string getimage = Convert.ToBase64String(bytearrayimg);


                            if (!string.IsNullOrEmpty(getimage))
                            {
                                BaseConfiguration.UploadDocumentsBase64 = getimage;
                                // For images the stored type keeps the leading dot and stays
                                // lowercase, such as ".png". The file name is not updated on this
                                // path.
                                BaseConfiguration.UploadDocumentsFileType = FileExtension;
                            }
                            return true;
                        }
                        else if (FileExtension == ".doc" || FileExtension == ".pdf" || FileExtension == ".docx")
                        {
                            var stream = file.GetStream();
                            var bytearraydoc = new byte[stream.Length];
                            var bytearraylength = stream.Length;
                            var datafilesize = FileSizeFormatter.FormatSize(stream.Length);
                            // Same 5,000,000-byte limit as Android, but an empty document is not
                            // rejected here.
                            if (bytearraylength > 5000000)
                            {
                                await Application.Current.MainPage.DisplayAlert("Failed", "Max Document File Size 5 MB", "OK");
                                return false;
                            }
                            else
                            {
                                // The length was read without consuming the stream, so
                                // ConvertBase64 still copies it from the start.
                                BaseConfiguration.UploadDocumentsBase64 = ConvertBase64(stream);
                                BaseConfiguration.UploadDocumentsFileName = filename;
                                if (FileExtension == ".doc")
                                {
                                    BaseConfiguration.UploadDocumentsFileType = ("DOC");
                                }
                                else if (FileExtension == ".docx")
                                {
                                    BaseConfiguration.UploadDocumentsFileType = ("DOCX");
                                }
                                else
                                {
                                    BaseConfiguration.UploadDocumentsFileType = ("PDF");
                                }

                                BaseConfiguration.UploadDocumentsFileSize = datafilesize + "(Max Allowed 5 MB)";
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }

                catch (Exception ex)
                {
                    var message = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Copies from the stream's current position to its end into memory and returns the base64
        /// text. Data before the current position is not included.
        /// </summary>
        public string ConvertBase64(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                var data = ms.ToArray();
                var base64String = Convert.ToBase64String(data);
                return base64String;
            }
        }

        /// <summary>
        /// Passes through the success flag from BaseCameraViewModel. Android asks for media and
        /// photos permissions first but continues whatever the outcome. On platforms other than iOS
        /// and Android it returns false.
        /// </summary>
        public async Task<bool> SelectPhotoFromGallery()
        {
            IsChange = true;
            BaseConfiguration.IsDevice = false;
            BaseConfiguration.IsCamera = false;
            bool isCode = false;

            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                BaseCameraViewModel cameravm = new BaseCameraViewModel();
                isCode = await cameravm.SelectPicture();
            }


            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
            {
                var permission = await Permissions.CheckStatusAsync<Permissions.Media>();
                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.Media>();
                    if (permission == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextPhotosPermission[BaseConfiguration.LangNum], BaseConfiguration.TextPhotosPermissionDenied[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    }
                }
                permission = await Permissions.CheckStatusAsync<Permissions.Photos>();
                await DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().CheckPermission(Enums.PermissionType.PHOTOS);
                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.Photos>();
                }
                BaseCameraViewModel cameravm = new BaseCameraViewModel();
                isCode = await cameravm.SelectImage();
            }

            if (isCode)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each of these command getters builds a new Command on every read. Saves the instruction
        /// flag to the cache that refresh reads.
        /// </summary>
        public ICommand ContinueCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    OnSelectOptionPage();
                    BaseConfiguration.IsinstructionCache = InstructionVisible;
                });
            }
        }
        public ICommand BackStep1Command
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    IsStep1 = true;
                });
            }
        }

        /// <summary>
        /// Without a selected type (empty DocID) the command does nothing. Otherwise the chosen
        /// document ID is stored on CurrentUserSingleton for later steps.
        /// </summary>
        public ICommand ContinueStep1Command
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    if (!string.IsNullOrEmpty(DocID))
                    {
                        CurrentUserSingleton.SelectedUploadDocumentID = SelectedCategory?.DocID;
                        IsStep1 = false;
                    }
                });
            }
        }
        /// <summary>
        /// Starts the camera flow without awaiting it. Navigation happens inside the flow once a
        /// capture succeeds.
        /// </summary>
        public ICommand CameraOption // Camera option command binding
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    ImageFromCameraOptions();
                });
            }
        }
        /// <summary>
        /// IsChange is already set inside SelectPhotoFromGallery. It is set again before going to
        /// the submit page.
        /// </summary>
        public ICommand GalleryOption // Photo option command binding
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    if (await SelectPhotoFromGallery() == true)
                    {
                        IsChange = true;
                        DelayMenuHide();
                    }
                });
            }
        }
        /// <summary>
        /// Goes to the submit page only when UploadFromDevice stored an accepted file.
        /// </summary>
        public ICommand DeviceOption // Device option command binding
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    if (await UploadFromDevice() == true)
                    {
                        DelayMenuHide();
                    }
                });
            }
        }
        public ICommand InstructionPage
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    OnuploadDocumentInfo();
                });
            }
        }
    }

    /// <summary>
    /// Simple value holder pairing a category code with its description, both set only through the
    /// constructor or the public setters.
    /// </summary>
    public class CategoryModel
    {
        public string CategoryCode { get; set; }
        public string CategoryDescription { get; set; }
        public CategoryModel(string code, string desc)
        {
            CategoryCode = code;
            CategoryDescription = desc;
        }

    }
}
