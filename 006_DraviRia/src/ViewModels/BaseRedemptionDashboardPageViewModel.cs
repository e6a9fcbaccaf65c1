/*
 * Drives a benefit redemption dashboard. LoadDataAsync, which refresh also runs, requests a
 * redemption summary, and HandleResponse routes the reply by the runtime type of its first
 * element. A summary with any data fills the redeemed amounts, the fruit-and-vegetable percentage,
 * the animation percentage and a shopping history sorted by transaction ID. It then raises change
 * events for the derived display values and sends "StartAnimation"; a summary with no data shows
 * the default message instead. ShowDetailCommand takes a history item, stores its vendor, date and
 * transaction ID for AppendPayLoad, requests the details and shows them in a popup page.
 */
using DataObjects;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using DraviRia.Views;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;
using Core;
using Enums;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Bindable dashboard state. IsNotEmpty and ShowDefaultMessage are set as a pair: true/false
    /// once summary data is shown, false/true when there is none.
    /// </summary>
    public class BaseRedemptionDashboardPageViewModel : BaseViewModel
    {
        #region Fields
        private bool _isNotEmpty;
        private bool _showDefaultMessage;
        private bool _isBusy;
        private ObservableCollection<ShoppingListItem> _shoppingHistory;
        private string _benefitRedeemedValue;
        /// <summary>
        /// Holds the fruit-and-vegetable percentage as text, e.g. "25.00" for 25%, or "N/A". It
        /// starts as "0" so every derived value reads a progress of 0 before data arrives.
        /// </summary>
        private string _freshFruitsVeggiesRedeemedValue = "0";
        private double _freshFruitsVeggiesValue;
        private double _animationPercentageValue;
        private string _selectedVendorId;
        private string _selectedShoppingDate;
        private string _selectedTransactionID;

        public bool IsNotEmpty
        {
            get => _isNotEmpty;
            set
            {
                if (_isNotEmpty != value)
                {
                    _isNotEmpty = value;
                    OnPropertyChanged("IsNotEmpty");
                }
            }
        }

        public bool ShowDefaultMessage
        {
            get => _showDefaultMessage;
            set
            {
                if (_showDefaultMessage != value)
                {
                    _showDefaultMessage = value;
                    OnPropertyChanged("ShowDefaultMessage");
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public ObservableCollection<ShoppingListItem> ShoppingHistory
        {
            get => _shoppingHistory;
            set => SetProperty(ref _shoppingHistory, value);
        }

        public int ShoppingHistoryCount => ShoppingHistory?.Count ?? 0;

        public string BenefitRedeemedValue
        {
            get => _benefitRedeemedValue;
            set => SetProperty(ref _benefitRedeemedValue, value);
        }

        public string FreshFruitsVeggiesRedeemedValue
        {
            get => _freshFruitsVeggiesRedeemedValue;
            set
            {
                if (_freshFruitsVeggiesRedeemedValue != value)
                {
                    _freshFruitsVeggiesRedeemedValue = value;
                    OnPropertyChanged("FreshFruitsVeggiesRedeemedValue");
                    // These derived getters read this field, so bindings to them are told to
                    // re-read. The smiley, colour and grid lengths are raised separately in
                    // ProcessSummaryData.
                    OnPropertyChanged("FreshFruitsVeggiesRedeemedProgressValue");
                    OnPropertyChanged("FVRedeemedValue");
                    OnPropertyChanged("FVIssuedValue");
                }
            }
        }

        public double FreshFruitsVeggiesValue
        {
            get => _freshFruitsVeggiesValue;
            set
            {
                // Raises only its own name, although FVRedeemedValue and FVIssuedValue also read
                // this amount; ProcessSummaryData raises those two explicitly afterwards.
                _freshFruitsVeggiesValue = value;
                OnPropertyChanged(nameof(FreshFruitsVeggiesValue));
            }
        }

        public double FreshFruitsVeggiesRedeemedProgressValue
        {
            get
            {
                // Turns the percentage text into a fraction: "25.00" gives 0.25, while "N/A" or
                // any other unparsable text gives 0.
                if (double.TryParse(_freshFruitsVeggiesRedeemedValue, out double result))
                {
                    return result / 100;
                }
                return 0;
            }
        }

        public double AnimationPercentageValue
        {
            get => _animationPercentageValue;
            set
            {
                if (_animationPercentageValue != value)
                {
                    _animationPercentageValue = value;
                    OnPropertyChanged(nameof(AnimationPercentageValue));
                    OnPropertyChanged("AnimationMaxProgress");
                }
            }
        }

        /// <summary>
        /// Fraction of the rounded benefit percentage for the animation, e.g. 63 gives 0.63f.
        /// </summary>
        public float AnimationMaxProgress => (float)(_animationPercentageValue / 100);

        public string SelectedVendorId
        {
            get => _selectedVendorId;
            set => SetProperty(ref _selectedVendorId, value);
        }

        public string SelectedShoppingDate
        {
            get => _selectedShoppingDate;
            set => SetProperty(ref _selectedShoppingDate, value);
        }

        public string SelectedTransactionID
        {
            get => _selectedTransactionID;
            set => SetProperty(ref _selectedTransactionID, value);
        }

        /// <summary>
        /// A fraction of 0.5 (50%) or more picks the happy icon and the green bar colour. Anything
        /// below, including the 0 from "N/A", picks the sad icon and amber.
        /// </summary>
        public string GetSmileyIcon => FreshFruitsVeggiesRedeemedProgressValue >= 0.5 ? HappySmileyIcon : SadSmileyIcon;

        public Color GetFruitsAndVeggiesProgressBarColor => FreshFruitsVeggiesRedeemedProgressValue >= 0.5 ? Color.FromHex("#2CAF8F") : Color.FromHex("#F7AC07");

        /// <summary>
        /// Star widths that split a row by percentage: a fraction of 0.25 gives 25* for the filled
        /// part and 75* for the rest.
        /// </summary>
        public GridLength ProgressPercentageGridLength =>
            new GridLength(FreshFruitsVeggiesRedeemedProgressValue * 100, GridUnitType.Star);

        public GridLength RemainingPercentageGridLength =>
            new GridLength(100 - FreshFruitsVeggiesRedeemedProgressValue * 100, GridUnitType.Star);

        /// <summary>
        /// Shown before FVIssuedValue. At 0.25 with 12.50 redeemed this gives "$12.50 of " and
        /// FVIssuedValue gives "$50.00". At exactly 1 this is empty and FVIssuedValue supplies both
        /// parts, e.g. "$50.00 of $50.00".
        /// </summary>
        public string FVRedeemedValue
        {
            get
            {
                if (FreshFruitsVeggiesRedeemedProgressValue >= 1)
                {
                    return "";
                }
                else
                {
                    return "$" + FreshFruitsVeggiesValue.ToString("0.00") + " of ";
                }
            }
        }

        /// <summary>
        /// Derives the issued amount from the redeemed amount and the fraction, e.g. 12.50 / 0.25 =
        /// 50.00; a zero fraction gives "N/A".
        /// </summary>
        public string FVIssuedValue
        {
            get
            {

                if (FreshFruitsVeggiesRedeemedProgressValue == 0)
                    return "N/A";

                // Rounded before formatting, e.g. 10 / 0.3 = 33.333… becomes 33.33.
                var number = Math.Round(FreshFruitsVeggiesValue / FreshFruitsVeggiesRedeemedProgressValue, 2);


                // Exact comparison: only a fraction of exactly 1, from text such as "100.00", uses
                // the doubled "of" form.
                if (FreshFruitsVeggiesRedeemedProgressValue == 1f)
                    return $"${number:F2} of ${number:F2}";
                else
                    return $"${number:F2}";
            }
        }

        private Color DarkButtonEnabledBackgroundColor { get; set; }
        #endregion

        public string DetailsIcon => Config.BaseConfiguration.DetailsIcon;

        public string WarningIcon => Config.BaseConfiguration.WarningIcon;

        public string RoundActivityAnimation => Config.BaseConfiguration.RoundActivityAnimaton;

        public string HappySmileyIcon => Config.BaseConfiguration.HappySmileyIcon;

        public string SadSmileyIcon => Config.BaseConfiguration.SadSmileyIcon;

        /// <summary>
        /// Each localized text takes the entry for the current LangNum from a per-language array in
        /// BaseConfiguration.
        /// </summary>
        public string TextYouDontHaveAnyRedemptionDataToDisplay => $"{Config.BaseConfiguration.TextYouDontHaveAnyRedemptionDataToDisplay[Config.BaseConfiguration.LangNum]}";

        public string TextRedemptionDisclaimerToDisplay => $"{Config.BaseConfiguration.TextRedemptionDisclaimerToDisplay[Config.BaseConfiguration.LangNum]}";

        public string TextPercentageBenefitRedeemed => $"{Config.BaseConfiguration.TextPercentageBenefitRedeemed[Config.BaseConfiguration.LangNum]}";

        public string TextBenefitValueLastMonth => $"{Config.BaseConfiguration.TextBenefitValueLastMonth[Config.BaseConfiguration.LangNum]}";

        /// <summary>
        /// Unlike the others, this array comes from the IConfiguration dependency service.
        /// </summary>
        public string TextFreshFruitAndVeggieRedeemed => $"{DependencyService.Get<IConfiguration>().GetTextFreshFruitAndVeggieRedeemed()[Config.BaseConfiguration.LangNum]}";

        public string TextShoppingHistoryTitle => $"{Config.BaseConfiguration.TextShoppingHistoryTitle[Config.BaseConfiguration.LangNum]}";

        public string TextNoTransactionsToDisplay => $"{Config.BaseConfiguration.TextNoTransactionsToDisplay[Config.BaseConfiguration.LangNum]}";

        public ICommand ShowDetailCommand { get; private set; }

        public BaseRedemptionDashboardPageViewModel(global::Services.INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = Config.BaseConfiguration.TextRedemptionDashboard[Config.BaseConfiguration.LangNum];
            ShowDefaultMessage = false;
            IsNotEmpty = false;
            // The command parameter is the bound ShoppingListItem; ShowDetail ignores null.
            ShowDetailCommand = new Command<ShoppingListItem>(async item => await ShowDetail(item));
            // In MessagingCenter's argument order, "Refresh" is the subscriber object and
            // "RedemptionDashboardPage" is the message name. Any string sender posting that
            // message with a string argument triggers refresh.
            MessagingCenter.Subscribe<string, string>("Refresh", "RedemptionDashboardPage", (sender, arg) =>
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "RedemptionDashboardPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        public BaseRedemptionDashboardPageViewModel()
        {
        }

        /// <summary>
        /// Loading entry point. Errors are only written to the console, and the finally block
        /// clears IsBusy however the summary step ends.
        /// </summary>
        public async Task LoadDataAsync()
        {
            try
            {
                IsBusy = true;
                await PopulateBenefitRedemptionSummary();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Initialization error: {ex.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// On success IsBusy is cleared by ProcessSummaryData or by LoadDataAsync's finally block;
        /// on an exception it is cleared here.
        /// </summary>
        private async Task PopulateBenefitRedemptionSummary()
        {
            try
            {
                IsBusy = true;
                var result = await ProcessWebServiceRequest(WebServiceRequestType.GETBENEFITREDEMPTIONSUMMARY);
                await HandleResponse(result, true);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Console.WriteLine($"Error fetching benefit redemption history: {ex.Message}");
            }
        }

        /// <summary>
        /// A summary first element goes through IsSummaryDataComplete, while a details first
        /// element makes the whole array count as details. A null or empty reply shows the default
        /// message for a summary call but a failure alert for a details call, as chosen by
        /// isSummaryCall.
        /// </summary>
        private async Task HandleResponse(object[] responseObject, bool isSummaryCall)
        {
            if (responseObject != null && responseObject.Length > 0)
            {
                if (responseObject[0] is MobileBenefitRedemptionSummary summaryData)
                {
                    if (IsSummaryDataComplete(summaryData))
                    {
                        ProcessSummaryData(summaryData);
                    }
                    else
                    {
                        ShowDefaultMessage = true;
                        IsNotEmpty = false;
                    }
                }
                else if (responseObject[0] is MobileBenefitRedemptionDetails)
                {
                    // Cast converts each element and throws on any that is not a details object;
                    // ShowDetail's catch then logs the error.
                    var detailsData = responseObject.Cast<MobileBenefitRedemptionDetails>().ToArray();
                    ProcessDetailsData(detailsData);
                }
            }
            else
            {
                if (isSummaryCall)
                {
                    ShowDefaultMessage = true;
                    IsNotEmpty = false;
                }
                else
                {
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextUnableToCompleteRequest[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                }
            }
        }

        private void ProcessSummaryData(MobileBenefitRedemptionSummary summaryData)
        {
            if (summaryData != null)
            {
                // Parses with the current culture: "12.5" becomes "12.50", and empty or unparsable
                // text becomes "N/A".
                BenefitRedeemedValue = !string.IsNullOrEmpty(summaryData.LastMonthRedeemed) && double.TryParse(summaryData.LastMonthRedeemed, out double result) ? result.ToString("F2") : "N/A";
                // A trailing % is removed first, so "25%" becomes "25.00"; "N/A" later yields a
                // progress of 0.
                FreshFruitsVeggiesRedeemedValue = !string.IsNullOrEmpty(summaryData.FruitsVegRedeemedPct) && double.TryParse(summaryData.FruitsVegRedeemedPct.TrimEnd('%'), out var result1) ? result1.ToString("F2") : "N/A";
                // Set after the percentage, so the FV change events raised by that setter still
                // see the old amount; the explicit calls below re-raise them with the new one.
                FreshFruitsVeggiesValue = !string.IsNullOrEmpty(summaryData.FruitsVegRedeemed) && double.TryParse(summaryData.FruitsVegRedeemed, out var result2) ? result2 : 0.0;
                // A null percentage reaches TryParse as null through ?., which fails and leaves
                // the animation at 0.
                if (double.TryParse(summaryData.BenefitsRedeemedPct?.TrimEnd('%'), out double pctresult))
                {
                    // Math.Round uses banker's rounding by default: "62.6%" gives 63 and "62.5%"
                    // gives 62.
                    AnimationPercentageValue = Math.Round(pctresult);
                }
                else
                {
                    AnimationPercentageValue = 0.0;
                }

                if (summaryData.ShoppingList != null)
                {
                    // TransactionID is text, so the order is textual: "99" sorts ahead of "100".
                    var orderedList = summaryData.ShoppingList.OrderByDescending(item => item.TransactionID).ToList();
                    ShoppingHistory = new ObservableCollection<ShoppingListItem>(orderedList);
                }
                else
                {
                    ShoppingHistory = new ObservableCollection<ShoppingListItem>();
                }

                // Raised even where setters already did, and also for getters that have no setter,
                // so every bound display value re-reads the new data.
                OnPropertyChanged(nameof(BenefitRedeemedValue));
                OnPropertyChanged(nameof(FreshFruitsVeggiesRedeemedValue));
                OnPropertyChanged(nameof(AnimationPercentageValue));
                OnPropertyChanged(nameof(ShoppingHistory));
                OnPropertyChanged(nameof(GetSmileyIcon));
                OnPropertyChanged(nameof(TextFreshFruitAndVeggieRedeemed));
                OnPropertyChanged(nameof(GetFruitsAndVeggiesProgressBarColor));
                OnPropertyChanged(nameof(ProgressPercentageGridLength));
                OnPropertyChanged(nameof(RemainingPercentageGridLength));
                OnPropertyChanged(nameof(FVRedeemedValue));
                OnPropertyChanged(nameof(FVIssuedValue));
                // The data view is switched on and IsBusy cleared before the animation message is
                // sent.
                ShowDefaultMessage = false;
                IsNotEmpty = true;
                IsBusy = false;
                StartAnimation();
            }
            else
            {
                BenefitRedeemedValue = "N/A";
                FreshFruitsVeggiesRedeemedValue = "N/A";
                FreshFruitsVeggiesValue = 0;
                AnimationPercentageValue = 0;
                ShoppingHistory = new ObservableCollection<ShoppingListItem>();
                OnPropertyChanged(nameof(BenefitRedeemedValue));
                OnPropertyChanged(nameof(FreshFruitsVeggiesRedeemedValue));
                OnPropertyChanged(nameof(AnimationPercentageValue));
                OnPropertyChanged(nameof(ShoppingHistory));
                ShowDefaultMessage = true;
                IsNotEmpty = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Sends "StartAnimation" with this view model as sender; only subscribers registered for
        /// this sender type receive it.
        /// </summary>
        public void StartAnimation()
        {
            MessagingCenter.Send(this, "StartAnimation");
        }

        /// <summary>
        /// An empty array does nothing. Being async void, its errors are handled by its own catch,
        /// which shows an alert, rather than reaching HandleResponse's callers.
        /// </summary>
        private async void ProcessDetailsData(MobileBenefitRedemptionDetails[] benefitDetails)
        {
            if (benefitDetails != null && benefitDetails.Length > 0)
            {
                IsBusy = true;
                try
                {
                    ObservableCollection<MobileBenefitRedemptionDetails> benefitDetailsCollection = new ObservableCollection<MobileBenefitRedemptionDetails>(benefitDetails);
                    // The popup page gets the date stored by ShowDetail together with the details.
                    await PopupNavigation.Instance.PushAsync(new BaseRedemptionBenefitDetailsPage(SelectedShoppingDate, benefitDetailsCollection, _themeManager));
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", $"An error occurred: {ex.Message}", "OK");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Treats the summary as empty only when all four fields are blank, with the two
        /// percentages also allowed to be exactly "0%". Values such as "0.00%", or any family ID,
        /// count as data.
        /// </summary>
        private bool IsSummaryDataComplete(MobileBenefitRedemptionSummary summaryData)
        {
            if (string.IsNullOrEmpty(summaryData.FamilyId) && (string.IsNullOrEmpty(summaryData.BenefitsRedeemedPct) || summaryData.BenefitsRedeemedPct == "0%") && string.IsNullOrEmpty(summaryData.LastMonthRedeemed) && (string.IsNullOrEmpty(summaryData.FruitsVegRedeemedPct) || summaryData.FruitsVegRedeemedPct == "0%"))
            {
                return false;
            }
            return true;
        }

        private async Task ShowDetail(ShoppingListItem item)
        {
            if (item != null)
            {
                // Set before the request because the details branch of AppendPayLoad reads all
                // three values.
                SelectedVendorId = item.VendorId;
                // Kept as MM/dd/yyyy text because it is sent as shopping_date and passed to the
                // details popup.
                SelectedShoppingDate = item.TransactionDate.ToString("MM/dd/yyyy");
                SelectedTransactionID = item.TransactionID;

                try
                {
                    var result = await ProcessWebServiceRequest(WebServiceRequestType.GETBENEFITREDEMPTIONDETAILS);
                    await HandleResponse(result, false);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error fetching benefit redemption details: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Both requests carry the user token, which is null with no current user, and the session
        /// ID. Details also add the item keys stored by ShowDetail, and any other request type gets
        /// empty parameters.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams parameters = new RequestParams();
            if (requestType == WebServiceRequestType.GETBENEFITREDEMPTIONSUMMARY)
            {
                parameters.Add("Token", Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                parameters.Add("AppSessionID", Config.BaseConfiguration.AppSessionID);
            }
            else if (requestType == WebServiceRequestType.GETBENEFITREDEMPTIONDETAILS)
            {
                parameters.Add("Token", Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                parameters.Add("AppSessionID", Config.BaseConfiguration.AppSessionID);
                parameters.Add("vendor_id", SelectedVendorId);
                parameters.Add("shopping_date", SelectedShoppingDate);
                parameters.Add("transaction_id", SelectedTransactionID);
            }
            return parameters;
        }

        private void cleanup()
        {
        }

        /// <summary>
        /// Hides both the data and the default message, then starts a reload without awaiting it;
        /// HandleResponse sets both flags again.
        /// </summary>
        public override void refresh()
        {
            ShowDefaultMessage = false;
            IsNotEmpty = false;
            LoadDataAsync();
        }
    }
}
