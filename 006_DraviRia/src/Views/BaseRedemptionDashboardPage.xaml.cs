/*
 * A dashboard page driven by messages from its view model. The "StartAnimation" message sets the
 * progress animation, the percentage label and the smiley image from the view model. The
 * "NoDataToDisplay" message swaps the dashboard for a default message view. Both subscriptions are
 * made in the constructor and removed in OnDisappearing.
 */
using System;
using ExtendedViews;
using Interfaces;
using Lottie.Forms;
using Rg.Plugins.Popup.Extensions;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
    public partial class BaseRedemptionDashboardPage : BaseGradientContentPage
    {
        /// <summary>
        /// This is null when BindingContext is not a BaseRedemptionDashboardPageViewModel.
        /// </summary>
        public BaseRedemptionDashboardPageViewModel ViewModel => BindingContext as BaseRedemptionDashboardPageViewModel;

        public BaseRedemptionDashboardPage()
        {
            InitializeComponent();

            MessagingCenter.Subscribe<BaseRedemptionDashboardPageViewModel>(this, "StartAnimation", (sender) =>
            {

                    try
                    {
                        // The value is scaled from a percentage to 0 to 1 and capped at 1, so 45
                        // gives 0.45 and 130 gives 1.0.
                        float progressValue = ViewModel.AnimationPercentageValue > 100 ? 1.0f : (float)(ViewModel.AnimationPercentageValue / 100.0);
                        if (Device.RuntimePlatform == "Android")
                        {
                            // On Android the value becomes the animation's end point. On iOS the
                            // progress is set directly.
                            AnimationView.MaxProgress = progressValue; 

                        }
                        else if (Device.RuntimePlatform == "iOS")
                        {
                            AnimationView.Progress = progressValue;
                            
                        }
                        // The label shows the uncapped value, so 130 is shown as "130%".
                        PercentageValueLabel.Text = string.Format("{0}%", ViewModel.AnimationPercentageValue);
                        smileyImage.Source = ViewModel.GetSmileyIcon;

                        // This raises both views above the other children of progressGrid, leaving
                        // IssuedValue on top.
                        progressGrid.RaiseChild(Redeemed);
                        progressGrid.RaiseChild(IssuedValue);
                    }
                    catch (Exception)
                    {
                   
                    }


            });

            MessagingCenter.Subscribe<BaseRedemptionDashboardPageViewModel>(this, "NoDataToDisplay", (sender) =>
                    {
                   DefaultMessageView.IsVisible = true;
                   DashboardView.IsVisible = false;
                    });

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<BaseRedemptionDashboardPageViewModel>(this, "StartAnimation");
            MessagingCenter.Unsubscribe<BaseRedemptionDashboardPageViewModel>(this, "NoDataToDisplay");
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                // With no current user, this pops the root navigation. Otherwise it goes to the
                // default menu page. Either way it returns true, so the default back action does
                // not run.
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                _iAppContext?.RootPage?.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
            }
           
            return true;
        }

    }
}
