/*
 * Backs the page where the user picks an upload document type and a source: camera, gallery or a
 * file on the device. The chosen file is encoded as base64 into static BaseConfiguration fields,
 * and then the submit-document page is pushed. refresh drives the page. It reloads the document
 * types from the web service and uses the static OnToggleValueChange event to switch between the
 * instruction view (1) and the option view (0). State is shared across pages through
 * BaseConfiguration flags and CurrentUserSingleton.SelectedUploadDocumentID. DelayMenuHide sets
 * IsStep2Show so that the next refresh after returning from the submit page takes a separate
 * return path.
 */
using Autofac;
using Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Config;
using Enums;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using Services;
using DraviRia.Views;
using DalsaNor;
using Xamarin.Forms;
using static Config.BaseConfiguration;
using DalsaNor.Interfaces;
using Plugin.FilePicker.Abstractions;
using Plugin.FilePicker;
using Xamarin.Essentials;
using DevicePlatform = Xamarin.Essentials.DevicePlatform;
using MediaPickerOptions = Xamarin.Essentials.MediaPickerOptions;
using Command = Xamarin.Forms.Command;

namespace DraviRia.ViewModels
{
    public class BaseUploadDocumentsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Raw language index held as text and parsed by LNum. It is protected, so derived classes
        /// can write it directly, which skips the LangNum setter and its TextSelectLanguage update.
        /// </summary>
        protected string _langNum;
        string _textSelectLanguage;
        int _selectedLangIndex;
        private ObservableCollection<MobileUploadDocType> _categoryCodes;
        private MobileUploadDocType _category;
        private bool _InstructionVisible;
        private bool _isStep1;
        private bool _isStep2;
        private string _description;
        private string _docID;
        private bool _isEnableUploadDocumentSubmit;
        private bool _ischange;
        /// <summary>
        /// These text properties index the app-wide BaseConfiguration.LangNum, not this instance's
        /// LangNum. Bound views see a new language only when refresh raises their change
        /// notifications.
        /// </summary>
        public string TextUploadDocTypeTitle { get { return BaseConfiguration.TextUploadDocTypeTitle[BaseConfiguration.LangNum]; } }
        public string TextDocumentType { get { return BaseConfiguration.TextDocumentType[BaseConfiguration.LangNum]; } }
        public string TextBack { get { return BaseConfiguration.TextBack[BaseConfiguration.LangNum]; } }
        public string TextSelectLanguage
        {
            get { return _textSelectLanguage; }
            set
            {
                _textSelectLanguage = value;
                OnPropertyChanged(nameof(TextSelectLanguage));
            }
        }

        /// <summary>
        /// The value is stored before TextSelectLanguage is looked up, so LNum already parses the
        /// new text when it picks the index.
        /// </summary>
        public string LangNum
        {
            get { return _langNum; }
            set
            {
                _langNum = value;
                TextSelectLanguage = BaseConfiguration.TextSelectLanguage[LNum];
                OnPropertyChanged(nameof(LangNum));
            }
        }

        /// <summary>
        /// Parses _langNum and falls back to BaseConfiguration.DevLangNum outside 0..2. For
        /// example, "1" gives 1 and "-1" gives DevLangNum. A null string converts to 0, while
        /// non-numeric text makes Convert.ToInt16 throw a FormatException.
        /// </summary>
        public int LNum
        {
            get
            {
                int result = Convert.ToInt16(_langNum);
                if (!(result >= 0 && result <= 2))
                    result = BaseConfiguration.DevLangNum;
                return result;
            }
        }

        /// <summary>
        /// The picker index is shifted down by one before it becomes LangNum. Index 2 gives "1" and
        /// language 1. Index 0 gives "-1", which LNum turns into DevLangNum.
        /// </summary>
        public int SelectedLangIndex
        {
            get { return _selectedLangIndex; }
            set
            {
                _selectedLangIndex = value;
                LangNum = String.Format("{0}", _selectedLangIndex - 1);
                OnPropertyChanged(nameof(SelectedLangIndex));
            }
        }


        #region Properties

        public ObservableCollection<MobileUploadDocType> CategoryCodes
        {
            get { return _categoryCodes; }
            set
            {
                _categoryCodes = value;
                OnPropertyChanged(nameof(CategoryCodes));
            }
        }
        /// <summary>
        /// Computed on each read from the IThemeManager service and depends only on whether DocID
        /// is empty. The DocID setter does not raise this property, so every caller that changes
        /// the selection raises IsEnabledContinueColor itself.
        /// </summary>
        public Color IsEnabledContinueColor
        {
            get
            {
                if (!string.IsNullOrEmpty(DocID))
                {
                    return DependencyService.Get<IThemeManager>().DarkButtonEnabledBackgroundColor;
                }
                else
                {
                    return DependencyService.Get<IThemeManager>().ButtonDisabledBackgroundColor;
                }

            }
        }
        /// <summary>
        /// Each read copies Description and DocID from the current category, or empties them when
        /// none is selected, and raises notifications. Raising SelectedCategory elsewhere therefore
        /// also resyncs these dependent values when the binding re-reads it.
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
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(TextAlert));
                OnPropertyChanged(nameof(IsEnabledContinueColor));

                return _category;
            }
            // The fields are updated only when a different category is assigned. Assigning null
            // leaves Description and DocID null through the ?. operator. The notifications are
            // raised even when the value is unchanged.
            set
            {
                if (_category != value)
                {
                    _category = value;
                    Description = _category?.Description;
                    DocID = _category?.DocID;
                }
                OnPropertyChanged(nameof(SelectedCategory));
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(TextAlert));
                OnPropertyChanged(nameof(IsEnabledContinueColor));
            }
        }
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
        public bool InstructionVisible
        {
            get { return _InstructionVisible; }
            set
            {
                _InstructionVisible = value;
                OnPropertyChanged(nameof(InstructionVisible));
            }
        }

        public bool IsStep1
        {
            get { return _isStep1; }
            set
            {
                _isStep1 = value;
                OnPropertyChanged(nameof(IsStep1));
            }
        }
        public bool IsStep2
        {
            get { return _isStep2; }
            set
            {
                _isStep2 = value;
                OnPropertyChanged(nameof(IsStep2));
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        public string DocID
        {
            get { return _docID; }
            set
            {
                _docID = value;
                OnPropertyChanged(nameof(DocID));
            }
        }

        /// <summary>
        /// Copied from IConfiguration on each refresh. When it is false, refresh sends the user to
        /// the default menu instead of showing this page.
        /// </summary>
        public bool IsEnableUploadDocumentSubmit
        {
            get { return _isEnableUploadDocumentSubmit; }
            set
            {
                _isEnableUploadDocumentSubmit = value;
                OnPropertyChanged(nameof(IsEnableUploadDocumentSubmit));
            }
        }

        /// <summary>
        /// Set true when a source (camera, gallery or device) is started. It is cleared after
        /// navigation and at the end of refresh, which reads it to choose which view to show.
        /// </summary>
        public bool IsChange
        {
            get { return _ischange; }
            set
            {
                _ischange = value;
                OnPropertyChanged(nameof(IsChange));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Shows the option view first and then caches InstructionVisible in IsinstructionCache,
        /// which refresh copies back into InstructionVisible the next time the page appears.
        /// </summary>
        public ICommand ContinueCommand
        {
            get
            {
                // Each read of a command property builds a new Command instance.
                return new Command(() =>
                {
                    OnSelectOptionPage();
                    BaseConfiguration.IsinstructionCache = this.InstructionVisible;
                });
            }
        }

        public ICommand BackStep1Command
        {
            get
            {
                return new Command(() =>
                {
                    IsStep1 = true;
                });
            }
        }



        public ICommand ContinueStep1Command
        {
            get
            {
                return new Command(() =>
                {
                    // With no category selected, DocID is empty and the command does nothing.
                    if (string.IsNullOrEmpty(DocID))
                        return;
                    // The ID is stored before navigation, so the submit page finds it in place
                    // when it opens.
                    CurrentUserSingleton.SelectedUploadDocumentID = SelectedCategory?.DocID;
                    WCCPush(NavigationType.NAVIGATEToSubmitDocPage);
                });
            }
        }

        public ICommand CameraOption
        {
            get
            {
                // ImageFromCameraOptions is async void and is not awaited, so the command returns
                // before the camera flow ends.
                return new Command(async () =>
                {
                    ImageFromCameraOptions();
                });
            }
        }

        public ICommand GalleryOption
        {
            get
            {
                return new Command(async () =>
                {
                    // Only a successful pick marks a change and moves on to the submit page. A
                    // failed or cancelled pick leaves the page as it is.
                    bool result = await SelectPhotoFromGallery();
                    if (result)
                    {
                        IsChange = true;
                        DelayMenuHide();
                    }
                });
            }
        }

        public ICommand DeviceOption
        {
            get
            {
                return new Command(async () =>
                {
                    // UploadFromDevice has already set IsChange, so only navigation remains here.
                    bool result = await UploadFromDevice();
                    if (result)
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
                return new Command(async () =>
                {
                    // Switches the page to the instruction view.
                    OnuploadDocumentInfo();
                });
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the title in the current app language and registers the MessagingCenter handlers
        /// that let other pages trigger refresh and cleanup on this view model.
        /// </summary>
        public BaseUploadDocumentsPageViewModel(Services.INavigator navigator,
                                  IService service,
                                  IDialogProvider dialogProvider,
                                  IViewFactory viewFactory,
                                  IThemeManager themeManager,
                                  IAnalyticsReport analyticsreport,
                                  IAppContext appContext) :
                                base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            IsStep1 = false;



            #region Subscriptions
            // The subscriber key is the literal string "Refresh". A string-typed send of the
            // message "UploadDocumentPage" runs refresh, and "UploadDocumentPageCleanup" runs
            // cleanup.
            MessagingCenter.Subscribe<string, string>("Refresh", "UploadDocumentPage", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "UploadDocumentPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
            #endregion
        }
        /// <summary>
        /// This constructor registers no message handlers and passes no services to the base class.
        /// </summary>
        public BaseUploadDocumentsPageViewModel() { }
        /// <summary>
        /// Rebuilds the page state each time it is triggered. It checks that submission is enabled,
        /// re-raises all localized text, chooses between the return path, the option view and the
        /// instruction view, and reloads the document types.
        /// </summary>
        public override void refresh()
        {
            var settings = DependencyService.Get<IConfiguration>();
            IsEnableUploadDocumentSubmit = settings.EnableUploadDocumentSubmit;
            OnPropertyChanged(nameof(TextUploadDocTypeTitle));
            OnPropertyChanged(nameof(TextDocumentType));
            OnPropertyChanged(nameof(TextBack));
            if (IsEnableUploadDocumentSubmit == true)
            {
                // FaTitle always takes language 0, whatever the current language is. It is set
                // before base.refresh runs.
                this.FaTitle = BaseConfiguration.TextUploadDocument[0];
                base.refresh();
                Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
                OnPropertyChanged(nameof(Instruction));
                OnPropertyChanged(nameof(InstructionStep1));
                OnPropertyChanged(nameof(InstructionStep2));
                OnPropertyChanged(nameof(InstructionStep3));
                OnPropertyChanged(nameof(Check));
                OnPropertyChanged(nameof(TextUploadOption));
                OnPropertyChanged(nameof(TextUploadTakeApicture));
                OnPropertyChanged(nameof(TextUploadGalleryPicture));
                OnPropertyChanged(nameof(TextUploadMyDevice));
                OnPropertyChanged(nameof(TextContinue));
                OnPropertyChanged(nameof(TextSelect));
                OnPropertyChanged(nameof(TextOR));
                OnPropertyChanged(nameof(TextAlert));
                OnPropertyChanged(nameof(IsEnabledContinueColor));

                // The cached choice from ContinueCommand is restored, and IsStep1 is reset before
                // the branches below read it.
                InstructionVisible = BaseConfiguration.IsinstructionCache;
                IsStep1 = false;
                // IsStep2Show is set by DelayMenuHide when the submit page is pushed, so this
                // branch runs once on the way back. It clears the flag and leaves the current view
                // without raising a toggle.
                if (BaseConfiguration.IsStep2Show == true)
                {
                    BaseConfiguration.IsStep2Show = false;
                    IsStep1 = false;
                    OnPropertyChanged(nameof(InstructionVisible));
                    IsBusy = false;
                    IsChange = false;

                }
                else
                {
                    if (InstructionVisible)
                    {
                        // The backing field is written directly here, so IsStep1 becomes true
                        // without a change notification.
                        OnSelectOptionPage();
                        _isStep1 = true;
                    }
                    else if (IsChange)
                    {
                        if (IsStep1)
                        {
                            OnSelectOptionPage();
                        }
                        else
                        {
                            IsStep1 = false;
                        }
                    }
                    else if (!IsChange)
                    {
                        // When no source has been picked yet, the page opens on the instruction
                        // view.
                        OnuploadDocumentInfo();
                    }
                    OnPropertyChanged(nameof(InstructionVisible));
                    IsBusy = false;
                    IsChange = false;
                }
            }
            else
                this.UnableUploadDocumentSubmit();

            // Any loaded types are removed first, so the checks below reach GetUploadDocType and
            // the list is fetched again on every refresh.
            if (CategoryCodes != null && CategoryCodes.Count > 0)
            {
                CategoryCodes.Clear();
            }

            if (CategoryCodes != null)
            {
                if (CategoryCodes.Count > 0)
                {
                    OnPropertyChanged(nameof(SelectedCategory));
                    OnPropertyChanged(nameof(Description));
                    OnPropertyChanged(nameof(TextAlert));
                    OnPropertyChanged(nameof(IsEnabledContinueColor));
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
            // GetUploadDocType is async void, so these notifications fire before the list arrives.
            // GetUploadDocType raises its own notifications once the request completes.
            OnPropertyChanged(nameof(TextAlert));
            OnPropertyChanged(nameof(IsEnabledContinueColor));
        }

        /// <summary>
        /// Does nothing until the document types have been loaded at least once. Otherwise it drops
        /// the selection and step state, and the setters raise their notifications.
        /// </summary>
        public void cleanup()
        {
            if (CategoryCodes != null)
            {
                SelectedCategory = null;
                Description = null;
                DocID = string.Empty;
                IsStep1 = false;
            }
        }
        /// <summary>
        /// Only GETUPLOADDOCTYPE gets parameters. Every other request type returns null.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var pay = new RequestParams();
            switch (requestType)
            {
                case var _ when requestType == WebServiceRequestType.GETUPLOADDOCTYPE:
                    // The token is null when no user is signed in, because of the ?. operator.
                    pay.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                    // The language code follows the app-wide BaseConfiguration.LangNum, not this
                    // instance's LNum.
                    pay.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
                    return pay;
            }
            return null;
        }

        /// <summary>
        /// Requests the document types and replaces CategoryCodes with a fresh collection built
        /// from the returned array.
        /// </summary>
        public override async void GetUploadDocType()
        {
            var temp = (MobileUploadDocType[])await ProcessWebServiceRequest(WebServiceRequestType.GETUPLOADDOCTYPE);
            // A null response keeps the existing collection, which refresh has just emptied.
            if (temp != null)
            {

                CategoryCodes = new ObservableCollection<MobileUploadDocType>(temp);
            }
            OnPropertyChanged(nameof(SelectedCategory));
            OnPropertyChanged(nameof(Description));
            OnPropertyChanged(nameof(TextAlert));
            OnPropertyChanged(nameof(IsEnabledContinueColor));
        }
        /// <summary>
        /// Raises the shared toggle event with 1. Because the event is static, handlers added by
        /// any view receive it.
        /// </summary>
        private async void OnuploadDocumentInfo()
        {
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            OnToggleValueChange?.Invoke(1);
        }
        private async void OnSelectOptionPage()
        {
            // Records whether the instructions were visible before the toggle. DelayMenuHide later
            // reads this value.
            BaseConfiguration.Isinstruction = InstructionVisible;
            Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
            OnToggleValueChange?.Invoke(0);
        }

        /// <summary>
        /// Moves on to the submit page after a file has been captured or picked.
        /// </summary>
        protected async void DelayMenuHide()
        {
            // Copies the previous Isinstruction into IsNextPage before the next line overwrites
            // it, so the order of these two steps matters.
            BaseConfiguration.IsNextPage = BaseConfiguration.Isinstruction ? true : false;
            BaseConfiguration.Isinstruction = InstructionVisible;
            // The submit page sends the document type stored here, as ContinueStep1Command does.
            CurrentUserSingleton.SelectedUploadDocumentID = SelectedCategory?.DocID;

            WCCPush(NavigationType.NAVIGATEToSubmitDocPage);
            IsChange = false;
            // Set after the push so that refresh takes its return path when this page shows again.
            BaseConfiguration.IsStep2Show = true;
        }


        /// <summary>
        /// Used when submission is disabled in configuration. It replaces this page with the
        /// default menu page.
        /// </summary>
        protected async void UnableUploadDocumentSubmit()
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
        }

        /// <summary>
        /// Marks the camera as the source in BaseConfiguration and then runs a platform-specific
        /// capture. iOS uses BaseCameraViewModel, and Android uses this class's TakePicture.
        /// </summary>
        private async void ImageFromCameraOptions()
        {
            IsChange = true;
            BaseConfiguration.IsDevice = false;
            BaseConfiguration.IsCamera = true;
            if (Device.RuntimePlatform == Device.iOS)
            {
                var cameraPermissionstatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

                // On iOS, a denied permission only shows an alert. Any other status that is not
                // granted requests permission and returns without taking a picture, so the user
                // has to tap the option again.
                if (cameraPermissionstatus != PermissionStatus.Granted)
                {
                    if (cameraPermissionstatus == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextCameraPermission[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextCameraPermissionDenied[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                        return;
                    }
                    cameraPermissionstatus = await Permissions.RequestAsync<Permissions.Camera>();
                    return;
                }
                else
                {
                    var basecamera = new BaseCameraViewModel();
                    await basecamera.TakePicture();
                }

                // On iOS, BaseConfiguration.IsCancel decides whether the captured picture leads on
                // to the submit page.
                if (!BaseConfiguration.IsCancel)
                {
                    DelayMenuHide();
                }
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android, permission is requested when it is missing, and an alert is shown on
                // Denied. Any status other than Granted ends the flow before the camera opens.
                var permission = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.Camera>();
                    if (permission == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextCameraPermission[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextCameraPermissionDenied[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    }
                }

                if (permission != PermissionStatus.Granted)
                    return;

                await TakePicture();
            }
        }
        /// <summary>
        /// Requests storage permission, captures a photo with MediaPicker, hands it to
        /// LoadPhotoAsync, and navigates only when a photo name was recorded.
        /// </summary>
        private async Task TakePicture()
        {

            try
            {
                // Any exception while checking or requesting storage permission is shown in an
                // alert and stops the capture.
                var permissionstorage = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                await DependencyService.Get<IAppHelper>().CheckPermission(PermissionType.STORAGE);
                if (permissionstorage != PermissionStatus.Granted)
                {
                    permissionstorage = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Exception-Permission", "THREW: " + ex.Message, "OK");
                return;
            }

            try
            {
                // A cancelled capture can return null, which LoadPhotoAsync turns into a null
                // PhotoName, so no navigation follows.
                var photo = await MediaPicker.CapturePhotoAsync();

                await LoadPhotoAsync(photo);
                Console.WriteLine("CapturePhotoAsync COMPLETED: " + PhotoName);

                if (!string.IsNullOrEmpty(PhotoName))
                {
                    DelayMenuHide();
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                Console.WriteLine("CapturePhotoAsync THREW: FeatureNotSupportedException: " + fnsEx.Message);
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("FeatureNotSupportedException", "THREW: " + fnsEx.Message, "OK");
            }
            catch (PermissionException pEx)
            {
                Console.WriteLine("CapturePhotoAsync THREW: PermissionException: " + pEx.Message);
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("PermissionException", "THREW: " + pEx.Message, "OK");
            }
            catch (Exception ex)
            {
                Console.WriteLine("CapturePhotoAsync THREW: Exception: " + ex.Message);
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Exception", "THREW: " + ex.Message, "OK");
            }

        }

        /// <summary>
        /// Name of the last photo loaded by LoadPhotoAsync. TakePicture checks it to decide whether
        /// to navigate.
        /// </summary>
        string PhotoName;
        /// <summary>
        /// Converts a captured photo to JPEG, then stores its base64 data, file name and type in
        /// BaseConfiguration.
        /// </summary>
        private async Task LoadPhotoAsync(FileResult photo)
        {


            if (photo == null)
            {
                PhotoName = null;
                return;
            }
            var stream1 = await photo.OpenReadAsync();

            // An empty source stream shows an alert and stops before any conversion.
            if (stream1.Length == 0)
            {
                Console.WriteLine("stream1.Length == 0!!");
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "stream1.Length == 0", "OK");
                return;
            }

            var helper = DependencyService.Get<IAppHelper>();
            // have to convert the new image to jpeg stream


            var stream = default(Stream);
            // The file is opened a second time so that the converter reads from the start of a
            // fresh stream. The quality factor passed is 1.00.
            stream = await helper.ConvertToJpegAsync(1.00F, await photo.OpenReadAsync());

            if (stream.Length == 0)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "No photo data - stream.Length == 0", "OK");
                return;
            }

            // The array is sized to the full stream length, so a single Read call is expected to
            // fill it.
            byte[] byteArray = new byte[stream.Length];
            stream.Read(byteArray, 0, Convert.ToInt32(stream.Length));

            string result = System.Convert.ToBase64String(byteArray);
            if (!String.IsNullOrEmpty(result))
            {
                BaseConfiguration.UploadDocumentsBase64 = result;
                PhotoName = photo.FileName;
                // The type is the text after the last dot of the original file name. For example,
                // "IMG_01.jpg" gives "jpg", and a name with no dot gives the whole name.
                string[] parseddoctype = photo.FileName.Split('.');
                BaseConfiguration.UploadDocumentsFileName = photo.FileName;
                BaseConfiguration.UploadDocumentsFileType = parseddoctype.Length != 0 ? parseddoctype[parseddoctype.Length - 1] : "???";
            }


        }


        /// <summary>
        /// Guesses an extension from the first five characters of base64 data. Upper-casing the
        /// prefix makes the match case-insensitive. Input shorter than five characters makes
        /// Substring throw, and null throws as well.
        /// </summary>
        public static string GetFileExtension(string base64String)
        {
            switch (base64String.Substring(0, 5).ToUpper())
            {

                case "IVBOR":
                    return "png";
                case "/9J/4":
                    return "jpg";
                case "AAAAF":
                    return "mp4";
                case "0M8R4":
                    return "doc";
                case "UESDB":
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
                // Two different prefixes both map to "srt".
                case "MQOWM":
                case "77U/M":
                    return "srt";
                // Unknown prefixes give an empty string rather than an error.
                default:
                    return string.Empty;
            }

        }
        /// <summary>
        /// Lets the user pick a file and stores its base64 data, type, name and formatted size in
        /// BaseConfiguration. It returns true when the file is accepted. Android accepts only PDF,
        /// DOC and DOCX files. Other platforms also accept JPG, PNG and JPEG images.
        /// </summary>
        public async Task<bool> UploadFromDevice()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                try
                {
                    var permission = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                    await DependencyService.Get<IAppHelper>().CheckPermission(PermissionType.STORAGE);
                    if (permission != PermissionStatus.Granted)
                    {
                        permission = await Permissions.RequestAsync<Permissions.StorageWrite>();
                    }
                    // The source flags are set before picking, so they stay set even when the pick
                    // later fails.
                    IsChange = true;
                    BaseConfiguration.IsDevice = true;
                    BaseConfiguration.IsCamera = false;
                    var importfiles = new Dictionary<DevicePlatform, IEnumerable<string>>{
                       { DevicePlatform.Android, new[] {
                            "application/pdf","application/docx","application/doc",
                        } },
                   };
                    FilePickerFileType customFileType = new FilePickerFileType(importfiles);

                    var pickerOptions = new PickOptions()
                    {
                        PickerTitle = BaseConfiguration.TextUploadMyDevice[BaseConfiguration.LangNum]
                    };

                    var result = await Xamarin.Essentials.FilePicker.PickAsync(pickerOptions);


                    var filename = result.FileName;

                    // FileInfo is used only to split off the extension, which is lower-cased. For
                    // example, "Report.PDF" gives ".pdf".
                    FileInfo fileInfo = new FileInfo(filename);
                    string FileExtension = fileInfo.Extension.ToLower();



                    // Any other extension shows an alert and returns false.
                    if (FileExtension == ".doc" || FileExtension == ".docx" || FileExtension == ".pdf")
                    {
                        if (result != null)
                        {
                            var stream = await result.OpenReadAsync();
                            byte[] byteArray = new byte[stream.Length];
                            FileHelper.ReadFully(stream, byteArray);

                            string convert = System.Convert.ToBase64String(byteArray);
                            if (!String.IsNullOrEmpty(convert))
                            {
                                BaseConfiguration.UploadDocumentsBase64 = convert;
                                BaseConfiguration.UploadDocumentsFileType = customFileType.ToString();
                            }

                            Int64 fileSize = stream.Length;

                            var formattedSize = FileSizeFormatter.FormatSize(stream.Length);


                            if (fileSize == 0 || String.IsNullOrEmpty(fileSize.ToString()))
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "File must contains ", "OK");
                                return false;
                            }
                            // The limit is measured in bytes. 5,000,000 bytes passes and 5,000,001
                            // bytes is rejected.
                            if (fileSize > 5000000)
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "Max Document File Size 5 MB", "OK");
                                return false;
                            }

                            BaseConfiguration.UploadDocumentsFileName = filename;
                            // Maps the extension to an upper-case tag, for example ".docx" to
                            // "DOCX". Anything else that reached this point is ".pdf" and becomes
                            // "PDF".
                            BaseConfiguration.UploadDocumentsFileType = FileExtension == ".doc" ? "DOC" : FileExtension == ".docx" ? "DOCX" : "PDF";
                            // Stored as a display string, for example the formatted size followed
                            // by "(Max Allowed 5 MB)".
                            BaseConfiguration.UploadDocumentsFileSize = formattedSize + "(Max Allowed 5 MB)";

                            return true;
                        }
                        return true;
                    }

                    else
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "Document format should be PDF or DOCX or DOC only", "OK");
                        return false;
                    }
                }
                catch (Exception ffeException)
                {
                    // Any exception during the Android pick, including permission failures,
                    // returns false without an alert.
                    string msg = ffeException.Message;
                    return false;
                }

            }

            else
            {
                // This branch handles every platform other than Android and uses the
                // CrossFilePicker plugin instead of Xamarin.Essentials.
                try
                {
                    IsChange = true;
                    BaseConfiguration.IsDevice = true;
                    BaseConfiguration.IsCamera = false;
                    var result = await CrossFilePicker.Current.PickFile();

                    // A cancelled pick yields null and returns false.
                    if (result != null)
                    {
                        var filename = result.FileName;

                        FileInfo fileInfo = new FileInfo(filename);
                        string FileExtension = fileInfo.Extension.ToLower();
                        if (FileExtension == ".jpg" || FileExtension == ".png" || FileExtension == ".jpeg")
                        {
                            var stream = result.GetStream();
                            byte[] byteArray = new byte[stream.Length];
                            FileHelper.ReadFully(stream, byteArray);

                            string convert = System.Convert.ToBase64String(byteArray);
                            if (!String.IsNullOrEmpty(convert))
                            {
                                BaseConfiguration.UploadDocumentsBase64 = convert;
                                // Images keep the lower-case extension with its dot, for example
                                // ".png". No file name or size is stored, and no size limit
                                // applies.
                                BaseConfiguration.UploadDocumentsFileType = FileExtension;
                            }

                            return true;
                        }
                        else if (FileExtension == ".doc" || FileExtension == ".pdf" || FileExtension == ".docx")
                        {
                            var stream = result.GetStream();
                            byte[] byteArray = new byte[stream.Length];
                            var filesize = stream.Length;

                            var formattedSize = FileSizeFormatter.FormatSize(stream.Length);


                            // Only documents are checked against the 5,000,000-byte limit. The
                            // stream is still unread at this point, so ConvertBase64 copies it
                            // from the start.
                            if (filesize > 5000000)
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed", "Max Document File Size 5 MB", "OK");
                                return false;
                            }
                            BaseConfiguration.UploadDocumentsBase64 = ConvertBase64(stream);
                            BaseConfiguration.UploadDocumentsFileName = filename;
                            BaseConfiguration.UploadDocumentsFileType = FileExtension == ".doc" ? "DOC" : FileExtension == ".docx" ? "DOCX" : "PDF";
                            BaseConfiguration.UploadDocumentsFileSize = formattedSize + "(Max Allowed 5 MB)";
                            return true;
                        }

                        // A file with an extension outside both lists returns false without an
                        // alert.
                        return false;
                    }


                    return false;


                }
                catch (Exception ffeException)
                {
                    string msg = ffeException.Message;
                    return false;
                }

            }
        }

        /// <summary>
        /// Copies everything from the stream's current position into memory and returns it as
        /// base64. An empty stream gives an empty string.
        /// </summary>
        public string ConvertBase64(Stream stream)
        {
            byte[] bytes;
            using (var memoryStream = new System.IO.MemoryStream())
            {
                stream.CopyTo(memoryStream);
                bytes = memoryStream.ToArray();
            }

            string base64 = System.Convert.ToBase64String(bytes);

            System.Text.Encoding.UTF8.GetBytes(base64).ToString();
            return base64;
        }

        /// <summary>
        /// Marks the gallery as the source by clearing both the device and camera flags, then opens
        /// the platform picker. It returns whether an image was selected. Platforms other than iOS
        /// and Android return false.
        /// </summary>
        public async Task<bool> SelectPhotoFromGallery()
        {
            IsChange = true;
            BaseConfiguration.IsDevice = false;
            BaseConfiguration.IsCamera = false;
            Boolean isSelected = false;
            if (Device.RuntimePlatform == Device.iOS)
            {
                var basecamera = new BaseCameraViewModel();
                isSelected = await basecamera.SelectPicture();
            }
            // On Android, the Media permission is requested when missing, with an alert on Denied.
            // The Photos permission is then checked and requested, and the image picker opens
            // afterwards whatever these statuses are.
            if (Device.RuntimePlatform == Device.Android)
            {
                var permission = await Permissions.CheckStatusAsync<Permissions.Media>();
                if (permission != PermissionStatus.Granted)
                {
                    permission = await Permissions.RequestAsync<Permissions.Media>();
                    if (permission == PermissionStatus.Denied)
                    {
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextPhotosPermission[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextPhotosPermissionDenied[BaseConfiguration.LangNum],
                                                         BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    }
                }

                var permissionstorage = await Permissions.CheckStatusAsync<Permissions.Photos>();
                await DependencyService.Get<IAppHelper>().CheckPermission(PermissionType.PHOTOS);
                if (permissionstorage != PermissionStatus.Granted)
                {
                    permissionstorage = await Permissions.RequestAsync<Permissions.Photos>();
                }


                // On both platforms, BaseCameraViewModel reports whether the user actually chose
                // an image.
                var basecamera = new BaseCameraViewModel();
                isSelected = await basecamera.SelectImage();
            }
            if (isSelected)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Events
        /// <summary>
        /// Toggle Header Menu Event Handler
        /// </summary>
        public static event ToggleValueChangeEventHandler OnToggleValueChange = delegate { };
        #endregion

    }
}
