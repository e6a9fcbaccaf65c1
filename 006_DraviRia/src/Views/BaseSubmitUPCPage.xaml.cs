/*
 * Camera page for submitting a food item through a series of UPC photos. The page is bound to a
 * BaseSubmitUPCPageViewModel and listens to five static events on that type (flash, camera flip,
 * two visibility toggles and session on/off). Handlers for the flip, visibility and session events
 * pass the value on to base camera methods, with this page as the sender. Handlers are attached
 * when the binding context is set and again in OnAppearing, and detached in OnDisappearing. Each
 * attach first removes the handler, so it is never registered twice. A shutter tap writes the
 * current step number onto the button and then raises OnPhotoCapture.
 */
using System;
using ExtendedViews;
using Config;
using Enums;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using XFColor = Xamarin.Forms.Color;
namespace DraviRia.Views
{
    public partial class BaseSubmitUPCPage : CameraGradientContentPage
    {

        public BaseSubmitUPCPage() : base()
        {
            InitializeComponent();
            // An empty back-button title means pages pushed on top of this one show a back arrow
            // with no text.
            NavigationPage.SetBackButtonTitle(this, "");
            BackgroundColor = Color.Transparent;
            // The localized title is chosen by indexing the per-language array with LangNum.
            Title = BaseConfiguration.TextSubmitFoodItem[BaseConfiguration.LangNum];
            // The null check is needed because this event also fires when the binding context is
            // cleared.
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {
                    // These events are static, so they outlive any single page instance. The
                    // remove-then-add pair keeps this handler attached exactly once, even though
                    // OnAppearing repeats the same wiring.
                    BaseSubmitUPCPageViewModel.OnToggleFlashChange -= OnTogglePhoneFlash;
                    BaseSubmitUPCPageViewModel.OnToggleFlashChange += OnTogglePhoneFlash;

                    BaseSubmitUPCPageViewModel.OnToggleCameraModeChange -= OnToggleCameraFlip;
                    BaseSubmitUPCPageViewModel.OnToggleCameraModeChange += OnToggleCameraFlip;

                    BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= OnToggleCameraVisibilityChange;
                    BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange += OnToggleCameraVisibilityChange;

                    BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= OnToggleCameraVisibilityChange2;
                    BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 += OnToggleCameraVisibilityChange2;

                    BaseSubmitUPCPageViewModel.OnToggleCameraSession -= OnToggleCameraSession;
                    BaseSubmitUPCPageViewModel.OnToggleCameraSession += OnToggleCameraSession;

                    // The base page's PhoneTakenCommand is pointed at the view model's command.
                    PhoneTakenCommand = ViewModel.PhotoTakenCommand;
                    BackgroundColor = Color.Transparent;
                    ViewModel.GetUPCCategoriesTypes();
                }
            };

            OnCaptureImage += (sender, e) =>
            {

            };

            PhotoShutter.Clicked += (sender, e) =>
            {
                // Equals is called on TitleLabel.Text, so the label text must not be null here.
                // For example, if the title equals UPCScreen3Title in the current language, the
                // button text becomes "3". If no title matches, the text is left unchanged.
                if ((TitleLabel.Text).Equals(BaseConfiguration.UPCScreen1Title[BaseConfiguration.LangNum]))
                {
                    ((Button)sender).Text = "1";
                }
                else if ((TitleLabel.Text).Equals(BaseConfiguration.UPCScreen22Title[BaseConfiguration.LangNum]))
                {
                    ((Button)sender).Text = "2";
                }
                else if ((TitleLabel.Text).Equals(BaseConfiguration.UPCScreen3Title[BaseConfiguration.LangNum]))
                {
                    ((Button)sender).Text = "3";
                }
                else if ((TitleLabel.Text).Equals(BaseConfiguration.UPCScreen4Title[BaseConfiguration.LangNum]))
                {
                    ((Button)sender).Text = "4";
                }
                // This runs after the button text is set, so a handler can read the step number
                // from the sender. Invoke is called directly, so OnPhotoCapture needs at least one
                // subscriber.
                OnPhotoCapture.Invoke(sender, e);
            };
        }

        /// <summary>
        /// The value is null when the binding context is unset or holds another type.
        /// </summary>
        public BaseSubmitUPCPageViewModel ViewModel => BindingContext as BaseSubmitUPCPageViewModel;

        protected override void OnAppearing()
        {
            // This sets the Android soft-input mode on the whole application so that the keyboard
            // resizes the window.
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            // This re-attaches the handlers that OnDisappearing removed, for example when the page
            // is shown again.
            if (BindingContext != null)
            {
                BaseSubmitUPCPageViewModel.OnToggleFlashChange -= OnTogglePhoneFlash;
                BaseSubmitUPCPageViewModel.OnToggleFlashChange += OnTogglePhoneFlash;
                BaseSubmitUPCPageViewModel.OnToggleCameraModeChange -= OnToggleCameraFlip;
                BaseSubmitUPCPageViewModel.OnToggleCameraModeChange += OnToggleCameraFlip;
                BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= OnToggleCameraVisibilityChange;
                BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange += OnToggleCameraVisibilityChange;
                BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= OnToggleCameraVisibilityChange2;
                BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 += OnToggleCameraVisibilityChange2;
                BaseSubmitUPCPageViewModel.OnToggleCameraSession -= OnToggleCameraSession;
                BaseSubmitUPCPageViewModel.OnToggleCameraSession += OnToggleCameraSession;
            }
        }

        /// <summary>
        /// Detaching here stops the static events from keeping a reference to a hidden page and
        /// from calling into it.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            BaseSubmitUPCPageViewModel.OnToggleFlashChange -= OnTogglePhoneFlash;
            BaseSubmitUPCPageViewModel.OnToggleCameraModeChange -= OnToggleCameraFlip;
            BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange -= OnToggleCameraVisibilityChange;
            BaseSubmitUPCPageViewModel.OnToggleCameraVisibilityChange2 -= OnToggleCameraVisibilityChange2;
            BaseSubmitUPCPageViewModel.OnToggleCameraSession -= OnToggleCameraSession;
        }

        private void OnTogglePhoneFlash(PhoneFlashType value)
        {

        }

        private void OnPickerIssueListChanged(object sender, EventArgs args)
        {
            var picker = (Xamarin.Forms.Picker)sender;
            // A SelectedIndex of -1 means nothing is selected. Otherwise the position is stored as
            // text, so index 2 becomes "2".
            if (picker.SelectedIndex != -1)
            {
                if (BindingContext != null)
                {
                    ViewModel.SelectedIssueID = picker.SelectedIndex.ToString();
                }
            }
            else
            {
                // This reloads the categories when the selection is cleared.
                ViewModel.GetUPCCategoriesTypes();
            }
        }

        private void capturedImaged()
        {
            // The flag is set first, and then its value (true) is passed to the visibility
            // handler.
            ViewModel.IsPhotoConfirm = true;
            OnToggleCameraVisibilityChange(ViewModel.IsPhotoConfirm);
        }
        private void OnToggleCameraVisibilityChange(bool value)
        {
            OnToggleCameraVisibility(this, value);
        }
        private void OnToggleCameraFlip(PhoneCameraType value)
        {
            OnToggleFrontBackCamera(this, value);
        }

        private void OnToggleCameraVisibilityChange2(bool value)
        {
            OnToggleCameraVisibility2(this, value);
        }
        private void OnToggleCameraSession(bool value)
        {
            OnToggleCameraSessionOnOff(this, value);
        }
    }
}
