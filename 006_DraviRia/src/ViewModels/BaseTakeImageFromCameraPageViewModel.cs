/*
 * Shows the captured photo for review and lets the user retake it. The image comes from
 * BaseConfiguration.UploadDocumentsBase64, decoded in the constructor and in refresh, or straight
 * from the bytes of a CameraPage result. Retaking on iOS awaits BaseCameraViewModel.TakePicture
 * and then reloads the stored Base64. On Android it pushes a CameraPage modal whose OnPhotoResult
 * event reaches CameraPage_OnPhotoResult1, which stores the new photo in the shared fields and
 * updates ClickedImage.
 */
using System;
using System.IO;
using System.Windows.Input;
using Config;
using Enums;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Config.BaseConfiguration;

namespace DraviRia.ViewModels
{
    public class BaseTakeImageFromCameraPageViewModel : BaseViewModel
    {
        ImageSource _ClickedImage;

        /// <summary>
        /// Read from the table at LangNum once, when the instance is created.
        /// </summary>
        private string _ReviewPictureText = BaseConfiguration.ReviewPictureText[LangNum];

        //Clicked Image 
        public ImageSource ClickedImage
        {
            get
            {
                return _ClickedImage;
            }
            set
            {
                _ClickedImage = value;
                OnPropertyChanged("ClickedImage");
            }
        }

        //Review picture text 
        public string ReviewPictureText
        {
            get
            {
                return _ReviewPictureText;
            }
            set
            {
                _ReviewPictureText = value;
                OnPropertyChanged("ReviewPictureText");
            }
        }


        public BaseTakeImageFromCameraPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = TextUploadDocument[LangNum];
            // The literals are subscriber keys; refresh and cleanup listen for the messages
            // "TakeImageFromCamera" and "TakeImageFromCameraCleanup".
            MessagingCenter.Subscribe<string, string>("Refresh", "TakeImageFromCamera", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "TakeImageFromCameraCleanup", (sender, arg) =>
            {
                cleanup();
            });

            // Without stored content ClickedImage stays null. With content, a factory is used so
            // each image load gets a fresh MemoryStream over the decoded bytes.
            if (!string.IsNullOrEmpty(BaseConfiguration.UploadDocumentsBase64))
            {
                ClickedImage = null;
                byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                ClickedImage = ImageSource.FromStream(() => new MemoryStream(base64string));
            }
        }
        #region Refresh Method
        public override void refresh()
        {
            // FaTitle always uses index 0; Title is set after base.refresh so the localized value
            // remains.
            FaTitle = TextUploadDocument[0];
            base.refresh();
            Title = TextUploadDocument[LangNum];
            if (!string.IsNullOrEmpty(BaseConfiguration.UploadDocumentsBase64))
            {
                ClickedImage = null;
                byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                ClickedImage = ImageSource.FromStream(() => new MemoryStream(base64string));
            }
            // Raised again even when no content was stored and ClickedImage was not touched, so
            // bindings re-read its current value.
            OnPropertyChanged("ClickedImage");
            OnPropertyChanged("TakeCameraPageText");
            IsBusy = false;
        }
        #endregion
        #region Refresh Cleanup Method
        void cleanup()
        {
            // Only the image is cleared; the shared Base64 stays, so the next refresh shows the
            // same photo again.
            ClickedImage = null;
        }
        #endregion
        /// <summary>
        /// The parameterless constructor subscribes to nothing and loads no image.
        /// </summary>
        public BaseTakeImageFromCameraPageViewModel()
        {

        }

        #region Take Click Image
        /// <summary>
        /// CameraPage: Picture Result Event handler
        /// </summary>
        /// <param name="result">result</param>
        async void CameraPage_OnPhotoResult1(PhotoResultEventArgs result)
        {
            // The modal is popped on every result before the success check, so a failed capture
            // returns to this page with ClickedImage unchanged, which is null after RetakeClicked
            // cleared it.
            try
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();

                // Dismiss the CameraPage modal

                if (result.Success)
                {
                    // The stored type comes from the Base64 prefix and has no leading dot, e.g.
                    // "jpg".
                    string basestring = Convert.ToBase64String(result.Image);
                    string fxType = GetFileExtension(basestring);
                    BaseConfiguration.UploadDocumentsBase64 = basestring;
                    BaseConfiguration.UploadDocumentsFileType = fxType;

                    // ClickedImage is built from the raw result bytes, not by decoding the stored
                    // Base64; this handler does not navigate.
                    ClickedImage = ImageSource.FromStream(() => new MemoryStream(result.Image));
                }
            }

            catch (Exception ex)
            {
                string str = ex.Message;
                await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], str, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// The handler is attached before the modal is pushed; being async void, RetakeClicked
        /// continues without waiting for the photo.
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
        /// Upper-cases the first five Base64 characters and looks them up in a fixed table,
        /// returning an extension without a dot; a prefix not in the table gives an empty string,
        /// and input shorter than five characters makes Substring throw.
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

        #endregion


        //commands
        public ICommand RedirectToSubmitPage
        {
            get
            {
                return new Command(() =>
                {
                    //redirect to submit document page
                    WCCPush(NavigationType.NAVIGATEToSubmitDocPage);
                });
            }
        }

        public ICommand RetakeClicked
        {
            get
            {
                // Each get returns a new Command. The platform checks are independent, so on any
                // other platform the command does nothing.
                return new Command(async () =>
                {
                    //camera page
                    if (Device.RuntimePlatform == "iOS")
                    {
                        ClickedImage = null;
                        BaseCameraViewModel cameraViewModel = new BaseCameraViewModel();
                        await cameraViewModel.TakePicture();
                        // The inherited IsCancel flag decides: true pops this page through
                        // _navigation, false reloads the image from the stored Base64.
                        if (IsCancel)
                        {
                            await _navigation.PopAsync();
                        }
                        else
                        {
                            // If nothing is stored, ClickedImage stays null after the clear above.
                            if (!string.IsNullOrEmpty(BaseConfiguration.UploadDocumentsBase64))
                            {
                                ClickedImage = null;
                                byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                                ClickedImage = ImageSource.FromStream(() => new MemoryStream(base64string));
                            }
                        }
                    }
                    if (Device.RuntimePlatform == "Android")
                    {
                        // The image is cleared at once, and the new picture appears only when
                        // CameraPage_OnPhotoResult1 receives a successful result.
                        ClickedImage = null;
                        TakePicture();
                    }

                });
            }
        }
    }

}
