/*
 * Builds the display text for one benefit of the current user: the issued and remaining amounts, a
 * title, the food descriptions, and the address of the content page to show. All data comes from
 * the user held in CurrentUserSingleton, and all text is picked by
 * Config.BaseConfiguration.LangNum. The constructor registers two MessagingCenter handlers. The
 * "MyBenefitsAPLBrandPage" message re-runs refresh, and the "MyBenefitsAPLBrandPageCleanup"
 * message points ContentURL at a loading page. Each property setter raises a change notification,
 * so bound views update when refresh assigns new values.
 */
using System;
using DraviRia.Extensions;
using SoldaRex.Services;

using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Base view model for the benefit brand page; derived types inherit refresh, and its analytics
    /// title becomes their own type name.
    /// </summary>
    public class BaseMyBenefitsAPLBrandPageViewModel : BaseViewModel
    {
        private Core.MobileUser _currentUser;
        private string _issuedQuantity;
        private string _remainingQuantity;

        private string _contentURL;

        /// <summary>
        /// Read-only and not notified, so it follows the theme manager only when a binding reads
        /// it.
        /// </summary>
        public Color BGColor
        {
            get
            {
                return _themeManager.GradientTopColor;
            }
        }

        /// <summary>
        /// Address of the content page; set by refresh from the benefit's ContentFile and reset by
        /// cleanup to the loading page.
        /// </summary>
        public string ContentURL
        {
            get { return _contentURL; }
            set
            {
                _contentURL = value;
                OnPropertyChanged(nameof(ContentURL));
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
                OnPropertyChanged(nameof(CurrentUser));
            }
        }

        /// <summary>
        /// Holds the final formatted sentence, not the raw number; refresh writes it, and the raw
        /// value stays on selectedMobileBenefit.
        /// </summary>
        public string IssuedQuantity
        {
            set
            {
                _issuedQuantity = value;
                OnPropertyChanged(nameof(IssuedQuantity));
            }
            get
            {
                return _issuedQuantity;
            }
        }

        public string RemainingQuantity
        {
            set
            {
                _remainingQuantity = value;
                OnPropertyChanged(nameof(RemainingQuantity));
            }
            get
            {
                return _remainingQuantity;
            }
        }

        /// <summary>
        /// Has no backing field and reads the singleton on every get, so a view sees a new value
        /// only after refresh raises its change notification.
        /// </summary>
        public string FoodDescription
        {
            get
            {
                return CurrentUserSingleton.Instance.CurrentUser?.selectedMobileBenefit?.FoodDescription;
            }
        }

        public string OtherInformation
        {
            get
            {
                return CurrentUserSingleton.Instance.CurrentUser?.selectedMobileBenefit?.FoodShoppingListDescription;
            }
        }

        /// <summary>
        /// Besides passing the services to the base, stores them in the inherited fields, loads the
        /// current user and sets the localized title.
        /// </summary>
        public BaseMyBenefitsAPLBrandPageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;

            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];

            // In MessagingCenter.Subscribe the first argument is the subscriber key and the second
            // is the message name, so this handler runs when a string sender sends
            // "MyBenefitsAPLBrandPage"; unsubscribing needs the same "Refresh" key.
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Refresh", "MyBenefitsAPLBrandPage", (sender, arg) =>
            {
                refresh();
            });

            // Runs cleanup on the "MyBenefitsAPLBrandPageCleanup" message, listed under the
            // "Cleanup" subscriber key.
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Cleanup", "MyBenefitsAPLBrandPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Points the page at a loading placeholder in the current language folder, so old benefit
        /// content is not shown while new content loads.
        /// </summary>
        private void cleanup()
        {
            ContentURL = "https://benefits-content.example/mobile/Resources/Content/" + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum] + "/content_00.html?image=loading.png";
        }

        /// <summary>
        /// Skips the base services, the user, the title and both message handlers, so refresh runs
        /// only if something calls it directly.
        /// </summary>
        public BaseMyBenefitsAPLBrandPageViewModel()
        {
        }

        /// <summary>
        /// Recomputes every derived display value from the current user's selectedMobileBenefit;
        /// all later steps need a non-null user.
        /// </summary>
        public override void refresh()
        {
            // Uses the runtime type name, so a derived page reports its own class name rather than
            // this base class name.
            FaTitle = GetType().Name;
            base.refresh();

            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                return;
            }

            // An empty issued amount becomes "0", so the EndsWith and Contains checks below have a
            // value to test.
            if (String.IsNullOrEmpty(CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit?.IssuedQuantity))
            {
                CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity = "0";
            }
            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];

            // These two properties have no setters, so they must be announced by hand to update
            // the bound view.
            OnPropertyChanged(nameof(OtherInformation));
            OnPropertyChanged(nameof(FoodDescription));

            // A package size of "$$$" means a money amount shown with a dollar sign and two
            // decimals; any other size is shown as a count followed by the package size text.
            if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.FoodPackageSize == "$$$")
            {
                // Whole amounts lose their fraction and get ".00": "25", "25.0" and "25.00" all
                // give "$25.00".
                if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".0") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".00") ||
                    !CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.Contains("."))
                {
                    // Split('.')[0] keeps only the whole part before ".00" is appended.
                    IssuedQuantity = string.Format("{0} {1} ${2}.00", Config.BaseConfiguration.TextIssuedQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.Split('.')[0]);
                }
                else if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".1") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".2") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".3") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".4") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".5") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".6") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".7") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".8") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".9"))
                {
                    // One decimal digit gets a trailing zero: "25.5" gives "$25.50".
                    IssuedQuantity = string.Format("{0} {1} ${2}0", Config.BaseConfiguration.TextIssuedQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity);
                }
                else
                {
                    // The value is shown as given, with two digits such as "25.75" or "25.10" kept
                    // unchanged.
                    IssuedQuantity = string.Format("{0} {1} ${2}", Config.BaseConfiguration.TextIssuedQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity);
                }


                // When the cap flag is "Y", the remaining amount is replaced by a fixed two-part
                // notice, and no amount is shown.
                if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.CapCheckFlag == "Y")
                {
                    // Joins the two parts with ". " and TextPlease, and ends the sentence with a
                    // period.
                    RemainingQuantity = Config.BaseConfiguration.TextIfCapCheckFlagIsY1[Config.BaseConfiguration.LangNum] + ". " 
                        + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextIfCapCheckFlagIsY2[Config.BaseConfiguration.LangNum] + ".";
                }
                else if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".0") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".00") ||
                    !CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.Contains("."))
                {
                    RemainingQuantity = string.Format("{0} {1} ${2}.00", Config.BaseConfiguration.TextRemainingQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.Split('.')[0]);
                }
                else if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".1") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".2") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".3") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".4") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".5") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".6") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".7") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".8") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".9"))
                {
                    RemainingQuantity = string.Format("{0} {1} ${2}0", Config.BaseConfiguration.TextRemainingQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantity);
                }
                else
                {
                    RemainingQuantity = string.Format("{0} {1} ${2}", Config.BaseConfiguration.TextRemainingQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantity);
                }
            }
            else
            {
                // Counts drop a zero fraction and keep others: "3.0" becomes "3", "2.5" stays
                // "2.5", followed by the package size text.
                if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".0") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.EndsWith(".00") ||
                    !CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.Contains("."))
                {
                    IssuedQuantity = string.Format("{0} {1} {2} {3}", Config.BaseConfiguration.TextIssuedQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity.Split('.')[0], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.FoodPackageSize);
                }
                else
                {
                    IssuedQuantity = string.Format("{0} {1} {2} {3}", Config.BaseConfiguration.TextIssuedQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.IssuedQuantity, CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.FoodPackageSize);
                }


                // Same cap notice as the money branch; it takes priority over any remaining count.
                if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.CapCheckFlag == "Y")
                {
                    RemainingQuantity = Config.BaseConfiguration.TextIfCapCheckFlagIsY1[Config.BaseConfiguration.LangNum] + ". "
                        + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextIfCapCheckFlagIsY2[Config.BaseConfiguration.LangNum] + ".";
                }
                else if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".0") ||
                    CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.EndsWith(".00") ||
                    !CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.Contains("."))
                {
                    RemainingQuantity = string.Format("{0} {1} {2} {3}", Config.BaseConfiguration.TextRemainingQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantityString.Split('.')[0], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.FoodPackageSize);
                }
                else
                {
                    RemainingQuantity = string.Format("{0} {1} {2} {3}", Config.BaseConfiguration.TextRemainingQuantity[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextIs[Config.BaseConfiguration.LangNum], CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.RemainingQuantity, CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.FoodPackageSize);
                }
            }


            // A full address in ContentFile is used as given, except that each "[lc]" token
            // becomes the language code; for Spanish this may give ".../es/page.html".
            if (CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.ContentFile.StartsWith("http"))
            {
                ContentURL = CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.ContentFile.Replace("[lc]", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);            
            }
            else
            {
                // Platform configuration service; its ParticipantTribePrefix decides which content
                // location is used.
                var localsettings = DependencyService.Get<Interfaces.IConfiguration>();

                string forLanguage = "";

                // English files carry no suffix, and other languages add "_<code>": with "es",
                // "milk.html" becomes "milk_es.html".
                if (Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum] != "en")
                {
                    forLanguage = "_" + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum];
                }

                if (String.IsNullOrEmpty(localsettings.ParticipantTribePrefix))
                {
                    // Without a prefix, the file is read from the remote content folder for the
                    // language, and its name gets the language suffix.
                    ContentURL = (Device.RuntimePlatform == Device.iOS ? "" : "") + "https://benefits-content.example/mobile/Resources/Content/" + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum] + "/" + CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.ContentFile.Replace(".html", forLanguage + ".html");
                }
                else
                {
                    // With a prefix, the suffix is the prefix rather than the language, so
                    // "milk.html" with prefix "abc" becomes "milk_abc.html" under the language
                    // folder.
                    string forTribePrefix = "_" + localsettings.ParticipantTribePrefix + ".html";
                    ContentURL = (Device.RuntimePlatform == Device.iOS ? "file://" : "") + Config.BaseConfiguration.Content_Base + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum] + "/" + CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit.ContentFile.Replace(".html", forTribePrefix);
                }
            }
        }
    }
}
