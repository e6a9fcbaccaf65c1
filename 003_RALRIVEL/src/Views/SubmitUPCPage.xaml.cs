/*
 * Code-behind for the UPC photo submission page, built on a camera content page. The view model
 * raises static events for the flash, the front or back camera, two visibility switches and the
 * camera session, and the page forwards each one to its own camera events. Subscriptions are made
 * when the binding context is set and on each appearance, and are removed on disappearing. The
 * shutter button shows the current step number before raising the capture event.
 */
using Config;
using ExtendedViews;
using DraviRia.Extensions;
using Enums;
using Interfaces;
using DalsaNor.Interfaces;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class SubmitUPCPage : CameraGradientContentPage
    {
        public SubmitUPCPage()
        {
            InitializeComponent();
            // The title comes from the per-language text table indexed by LangNum.
            Title = global::Config.BaseConfiguration.TextSubmitUPC[BaseConfiguration.LangNum];
            this.BackgroundColor = Xamarin.Forms.Color.Transparent;


            BindingContextChanged += (sender, e) =>
                {
                    if (BindingContext != null)
                    {
                        // The events are static on SubmitUPCPageViewModel, so removing before
                        // adding keeps exactly one copy of this page's handler however often the
                        // context changes or the page reappears.
                        SubmitUPCPageViewModel.OnToggleFlashChange -= this.OnTogglePhoneFlash;
                        SubmitUPCPageViewModel.OnToggleFlashChange += this.OnTogglePhoneFlash;

                        SubmitUPCPageViewModel.OnToggleCameraModeChange -= this.OnToggleCameraFlip;
                        SubmitUPCPageViewModel.OnToggleCameraModeChange += this.OnToggleCameraFlip;

                        SubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= this.OnToggleCameraVisibilityChange;
                        SubmitUPCPageViewModel.OnToggleCameraVisibilityChange += this.OnToggleCameraVisibilityChange;

                        SubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= this.OnToggleCameraVisibilityChange2;
                        SubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 += this.OnToggleCameraVisibilityChange2;

                        SubmitUPCPageViewModel.OnToggleCameraSession -= this.OnToggleCameraSession;
                        SubmitUPCPageViewModel.OnToggleCameraSession += this.OnToggleCameraSession;

                        // ViewModel is an as cast, so this line requires the binding context to be
                        // a SubmitUPCPageViewModel.
                        PhoneTakenCommand = this.ViewModel.PhotoTakenCommand;
                        this.BackgroundColor = Color.Transparent;
                    }
                };

            OnCaptureImage += (sender2, e2) =>
                {
                };



            PhotoShutter.Clicked += (sender, e) =>
                {
                    ((Button)sender).Text = SubmitUPCPageViewModel.StepNumber.ToString();

                    // This runs after the button text is set to the static StepNumber; Invoke is
                    // called directly, so OnPhotoCapture needs a handler before the first tap.
                    this.OnPhotoCapture.Invoke(sender, e);
                };
        }

        public SubmitUPCPageViewModel ViewModel
        {
            get
            {
                return BindingContext as SubmitUPCPageViewModel;
            }
        }

        protected override void OnAppearing()
        {
            if (BindingContext != null)
            {
                // Re-attaches the handlers that OnDisappearing removed, so forwarding resumes when
                // the page comes back.
                SubmitUPCPageViewModel.OnToggleFlashChange -= this.OnTogglePhoneFlash;
                SubmitUPCPageViewModel.OnToggleFlashChange += this.OnTogglePhoneFlash;
                SubmitUPCPageViewModel.OnToggleCameraModeChange -= this.OnToggleCameraFlip;
                SubmitUPCPageViewModel.OnToggleCameraModeChange += this.OnToggleCameraFlip;
                SubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= this.OnToggleCameraVisibilityChange;
                SubmitUPCPageViewModel.OnToggleCameraVisibilityChange += this.OnToggleCameraVisibilityChange;
                SubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= this.OnToggleCameraVisibilityChange2;
                SubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 += this.OnToggleCameraVisibilityChange2;
                SubmitUPCPageViewModel.OnToggleCameraSession -= this.OnToggleCameraSession;
                SubmitUPCPageViewModel.OnToggleCameraSession += this.OnToggleCameraSession;
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // A static event would otherwise keep a reference to this page and keep calling it
            // while hidden.
            SubmitUPCPageViewModel.OnToggleFlashChange -= this.OnTogglePhoneFlash;
            SubmitUPCPageViewModel.OnToggleCameraModeChange -= this.OnToggleCameraFlip;
            SubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= this.OnToggleCameraVisibilityChange;
            SubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= this.OnToggleCameraVisibilityChange2;
            SubmitUPCPageViewModel.OnToggleCameraSession -= this.OnToggleCameraSession;

            base.OnDisappearing();
        }

        void OnTogglePhoneFlash(PhoneFlashType value)
        {
        }

        /// <summary>
        /// Marks the photo as confirmed and passes that same true value on through the visibility
        /// forwarding.
        /// </summary>
        private void capturedImaged()
        {
            ViewModel.IsPhotoConfirm = true;
            this.OnToggleCameraVisibilityChange(ViewModel.IsPhotoConfirm);
        }

        void OnToggleCameraVisibilityChange(bool value)
        {
            // Each forwarder re-raises the view model's value with the page as sender and no null
            // check, so the matching page event must have a handler.
            this.OnToggleCameraVisibility.Invoke(this, value);
        }

        void OnToggleCameraFlip(PhoneCameraType value)
        {
            this.OnToggleFrontBackCamera.Invoke(this, value);
        }

        void OnToggleCameraVisibilityChange2(bool value)
        {
            this.OnToggleCameraVisibility2.Invoke(this, value);
        }

        void OnToggleCameraSession(bool value)
        {
            this.OnToggleCameraSessionOnOff.Invoke(this, value);
        }

        protected override bool OnBackButtonPressed()
        {
            // Without a current user the back press returns to the root page; with one it does
            // nothing, because true is returned either way and the default back action is
            // suppressed.
            switch (CurrentUserSingleton.Instance.CurrentUser)
            {
                case null:
                    {
                        this._iAppContext.RootNavigation.PopToRootAsync();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return true;
        }
    }
}
