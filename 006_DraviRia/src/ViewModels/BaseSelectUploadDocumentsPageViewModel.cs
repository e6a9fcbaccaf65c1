/*
 * Lets the user choose how to supply a document, by camera or from device storage, and leaves the
 * chosen content in shared BaseConfiguration fields (UploadDocumentsBase64,
 * UploadDocumentsFileType, UploadDocumentsFileName, UploadDocumentsFileSize) for the pages reached
 * next through WCCPush. On iOS the camera command awaits BaseCameraViewModel.TakePicture; on
 * Android it pushes a CameraPage modal whose result event lands in CameraPage_OnPhotoResult1. The
 * device command runs UploadFromDevice, which reads images with no size check and Word or PDF
 * files up to 5,000,000 bytes, then moves on to the review page. Refresh and cleanup run when
 * matching MessagingCenter messages arrive.
 */
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using System;
using System.IO;
using System.Windows.Input;
using Config;
using Enums;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using DraviRia.Views;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Config.BaseConfiguration;


namespace DraviRia.ViewModels
{
    public class BaseSelectUploadDocumentsPageViewModel : BaseViewModel
    {


        /// <summary>
        /// The option labels are read from the language tables once, when the instance is created;
        /// raising change notifications later re-reads these stored strings, not the tables.
        /// </summary>
        private string _TextUploadOption = SelectUploadDocumentOption[LangNum];
        private string _TextUploadTakeApicture = BaseConfiguration.TextUploadTakeApicture[LangNum];
        private string _TextUploadMyDevice = BaseConfiguration.TextUploadMyDevice[LangNum];

        public BaseSelectUploadDocumentsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = TextUploadDocument[LangNum];
            // In MessagingCenter.Subscribe the first argument is the subscriber key and the second
            // the message name, so refresh runs when a string sender sends "SelectDocument" with a
            // string argument, and cleanup runs on "SelectDocumentCleanup".
            MessagingCenter.Subscribe<string, string>("Refresh", "SelectDocument", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "SelectDocumentCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        public string TextUploadOption
        {
            get
            {
                return _TextUploadOption;
            }
            set
            {
                _TextUploadOption = value;
                OnPropertyChanged("TextUploadOption");
            }
        }

        public string TextUploadTakeApicture
        {
            get
            {
                return _TextUploadTakeApicture;
            }
            set
            {
                _TextUploadTakeApicture = value;
                OnPropertyChanged("TextUploadTakeApicture");
            }
        }
        public string TextUploadMyDevice
        {
            get
            {
                return _TextUploadMyDevice;
            }
            set
            {
                _TextUploadMyDevice = value;
                OnPropertyChanged("TextUploadMyDevice");
            }
        }

        /// <summary>
        /// The parameterless constructor subscribes to no messages and sets no Title, so refresh
        /// and cleanup are reached on such an instance only by direct calls.
        /// </summary>
        public BaseSelectUploadDocumentsPageViewModel()
        {

        }

        public override void refresh()
        {
            // FaTitle always takes index 0 whatever LangNum is; Title is assigned after
            // base.refresh, so the localized value is what remains even if the base call sets it.
            FaTitle = TextUploadDocument[0];
            base.refresh();
            Title = TextUploadDocument[LangNum];
            OnPropertyChanged("TextUploadOption");
            OnPropertyChanged("TextUploadTakeApicture");
            OnPropertyChanged("TextUploadMyDevice");
            IsBusy = false;
        }
        #region Refresh Cleanup Code   
        void cleanup()
        {

        }
        #endregion
        #region Methods 

        /// <summary>
        /// Runs when the CameraPage raises OnPhotoResult. The modal is popped first on every
        /// result, so the camera page is gone before any alert or navigation.
        /// </summary>
        async void CameraPage_OnPhotoResult1(PhotoResultEventArgs result)
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();


                // Dismiss the CameraPage modal

                if (!result.Success)
                {
                    // A failed capture returns here and so also skips the WCCPush below; the
                    // stored upload fields keep their earlier values.
                    return;
                }

                // The type is detected from the Base64 text rather than a file name, and is stored
                // without a leading dot, e.g. "png", whereas UploadFromDevice stores ".png".
                string basestring = Convert.ToBase64String(result.Image);
                string fxType = GetFileExtension(basestring);
                BaseConfiguration.UploadDocumentsBase64 = basestring;
                BaseConfiguration.UploadDocumentsFileType = fxType;
            }

            catch (Exception ex)
            {
                string str = ex.Message;
                await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], str, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }

            // This sits after the try/catch, so it runs after a successful capture and also after
            // an exception has been shown in the alert.
            WCCPush(NavigationType.NAVIGATEToCameraPage);
        }

        /// <summary>
        /// The handler is attached before the modal is pushed, so the result event already has a
        /// listener when the page can raise it. Being async void, its callers carry on without
        /// waiting for the photo.
        /// </summary>
        private async void TakePicture()
        {
            try
            {
                var _page = new CameraPage();
                // Subscribe to our custom event
                _page.OnPhotoResult += new CameraPage.PhotoResultEventHandler(CameraPage_OnPhotoResult1);

                // Push our page as a modal
                await Application.Current.MainPage.Navigation.PushModalAsync(_page);
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], str, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// Takes the first five Base64 characters, upper-cases them and compares them with a fixed
        /// table of prefixes, returning an extension without a dot, or an empty string when none
        /// matches. The upper-casing makes the match ignore letter case. Input shorter than five
        /// characters makes Substring throw ArgumentOutOfRangeException, and null input throws
        /// NullReferenceException.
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
                case "MQOWM":
                case "77U/M":
                    return "srt";
                default:
                    return string.Empty;
            }

        }

        //upload from device
        public async void UploadFromDevice()
        {
            // Any exception below, including one from reading FileName when PickFile yields null,
            // is caught and dropped without an alert.
            try
            {
                // Picks a file through Plugin.FilePicker. The extension is taken from the file
                // name, is compared case-insensitively and keeps its leading dot, e.g. ".pdf".
                var file = await CrossFilePicker.Current.PickFile();
                var fileName = file.FileName;
                var fileinfo = new FileInfo(fileName);
                var extension = fileinfo.Extension;
                var lowerExtension = extension.ToLowerInvariant();
                // Type and name are stored before the format and size checks, so an unsupported or
                // oversized pick still replaces them while the Base64 content keeps its earlier
                // value.
                BaseConfiguration.UploadDocumentsFileType = lowerExtension;
                BaseConfiguration.UploadDocumentsFileName = fileName;

                if (file != null)
                {
                    // Images are read whole into a buffer sized from stream.Length and are checked
                    // against no size limit.
                    if (lowerExtension == ".jpg" || lowerExtension == ".png" || lowerExtension == ".jpeg")
                    {
                        Stream stream = file.GetStream();
                        byte[] byteData = new byte[stream.Length];
                        FileHelper.ReadFully(stream, byteData);
                        BaseConfiguration.UploadDocumentsBase64 = Convert.ToBase64String(byteData);
                    }
                    else if (lowerExtension == ".doc" || lowerExtension == ".pdf" || lowerExtension == ".docx")
                    {
                        Stream stream = file.GetStream();
                        byte[] byteData = new byte[stream.Length];
                        long docsize = stream.Length;
                        var fileSize = FileSizeFormatter.FormatSize(stream.Length);
                        // The limit is in bytes and strict: 5,000,000 bytes passes, while
                        // 5,000,001 shows the size alert and returns before anything is encoded or
                        // the review page is opened.
                        if (docsize > 5000000)
                        {
                            await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], BaseConfiguration.TextMaxDocumentFileSize5MB[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

                            return;
                        }
                        // Base64 content and the formatted size are stored only for documents that
                        // passed the size check.
                        BaseConfiguration.UploadDocumentsBase64 = ConvertBase64(stream);
                        BaseConfiguration.UploadDocumentsFileSize = fileSize;

                    }
                    else
                    {
                        //file format not supported alert
                        await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], BaseConfiguration.TextDocumentformatisnotsupported[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                        return;
                    }

                    // Reached only from the two accepted branches, since the unsupported branch
                    // returns first.
                    WCCPush(NavigationType.NAVIGATEToReviewPage);
                }

            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        /// <summary>
        /// Copies the stream from its current position to the end into memory and returns it as
        /// Base64. Every 3 input bytes become 4 characters, so a 5,000,000-byte file becomes
        /// 6,666,668 characters.
        /// </summary>
        public string ConvertBase64(Stream stream)
        {
            byte[] fileBytes;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                fileBytes = ms.ToArray();
            }
            string s = Convert.ToBase64String(fileBytes);
            // act on the Base64 data
            var bytes = System.Text.Encoding.UTF8.GetBytes(s);
            bytes.ToString();

            return s;
        }

        #endregion

        // commands 
        public ICommand ImageFromCameraOption
        {
            get
            {
                return new Command(async () =>
                {

                    // The two platform checks are independent ifs; on a platform that is neither
                    // "iOS" nor "Android" the command does nothing. Each get returns a new
                    // Command.
                    if (Device.RuntimePlatform == "iOS")
                    {

                        BaseCameraViewModel cameraViewModel = new BaseCameraViewModel();
                        // BaseCameraViewModel.TakePicture is awaited here, and the inherited
                        // IsCancel flag decides whether to move on to the camera page.
                        await cameraViewModel.TakePicture();
                        if (!IsCancel)
                        {
                            WCCPush(NavigationType.NAVIGATEToCameraPage);
                        }
                    }
                    // On Android the CameraPage modal is used; the command returns at once, and
                    // navigation happens later in CameraPage_OnPhotoResult1.
                    if (Device.RuntimePlatform == "Android")
                    {

                        //redirect to camera page

                        TakePicture();
                    }
                });
            }
        }
        public ICommand ImageFromMyDeviceOption
        {
            get

            {
                return new Command(() =>
                {
                    //upload from device

                    UploadFromDevice();
                });
            }
        }

        public ICommand InstructionPage
        {
            get
            {
                return new Command(() =>
                {
                    // RemoveTwoPage is called before WCCPush, so the push sees the navigation
                    // stack as RemoveTwoPage left it.
                    _navigation.RemoveTwoPage(new BaseUploadDocumentPage());
                    WCCPush(NavigationType.NAVIGATEToInstructionPage);
                });
            }
        }
    }


}
