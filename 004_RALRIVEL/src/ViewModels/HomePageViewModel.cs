/*
 * Drives the home screen: it fills menu titles, menu images, a greeting, a nutrition-education
 * alert and a notification badge from per-language configuration arrays indexed by `LangNum` and
 * from the shared `CurrentUserSingleton`. The constructor sets the platform flag and title, seeds
 * the `notifications.lastdate` application property, and subscribes to a message that calls
 * `refresh`. `refresh` rebuilds the visible state at once, then schedules a one-shot timer that
 * calls `GetProfileInfo`. `GetProfileInfo` fetches family info, may show an iOS rating prompt, and
 * ends by calling `GetUnreadNotificationNumber`, which fetches broadcast messages and sets
 * `NotificationCount`. Every menu command goes through one numbered dispatcher,
 * `OnMyAppointmentsMenuPress`.
 */
using Autofac;
using Core;
using DataObjects;
using SoldaRex.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Forms;
using Services;
using Xamarin.Forms;
using Interfaces;
using System.Windows.Input;
using SoldaRex.Models;
using ViewModels;
using Factories;
using Lottie.Forms;
using DraviRia.Extensions;
using Newtonsoft.Json;
using ViewModels;
using DalsaNor.Interfaces;
using RALRIVEL.ViewModels;

namespace DraviRia.ViewModels
{
  /// <summary>
  /// Derived view models can replace how the greeting and the nutrition-education alert are built
  /// by overriding the two protected virtual methods near the end of the class.
  /// </summary>
  public class BaseHomePageViewModel : DraviRia.ViewModels.BaseViewModel
	{
		private MobileUser _currentUser;
		private string _greeting;
		private string _educationalMessage;

		/// <summary>
		/// Set once in the constructor from `Device.RuntimePlatform`, so bindings can show or hide
		/// platform-specific parts of the page.
		/// </summary>
		public bool IsAndroid
		{
			get { return _isAndroid; }
			set
			{
				_isAndroid = value;
				OnPropertyChanged(nameof(IsAndroid));
			}
		}
		/// <summary>
		/// Filled only by `CustomNutrionEducationAlertMessage`; it is an empty string when the user
		/// has no completion date.
		/// </summary>
		public string NutritionEducationAlertMessage
		{
			get { return _nutritionEducationAlertMessage; }
			set
			{
				_nutritionEducationAlertMessage = value;
				OnPropertyChanged(nameof(NutritionEducationAlertMessage));
			}
		}
		public string NutritionEducationAlertDate
		{
			get { return _nutritionEducationAlertDate; }
			set
			{
				_nutritionEducationAlertDate = value;
				OnPropertyChanged(nameof(NutritionEducationAlertDate));
			}
		}

		bool _isAndroid;
		string _nutritionEducationAlertMessage;
		string _nutritionEducationAlertDate;

		public BaseHomePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
		{
			// The platform is matched against the exact string "Android"; every other platform,
			// including iOS, leaves the flag false.
			if(Device.RuntimePlatform == "Android")
			{
				IsAndroid = true;
			}
			else
			{
				IsAndroid = false;
			}

			// The configuration service is looked up fresh here and in several getters below,
			// rather than stored, so each read reflects its current flags.
			var configuration = DependencyService.Get<IConfiguration>();
			// Every per-language array in this class is indexed by `LangNum`, so that value must
			// be a valid index into each of them or the lookup throws.
			this.Title = configuration.GetStateRALRIVEL()[Config.BaseConfiguration.LangNum];
			
			_dialogProvider = dialogProvider;
		  
		  // On first run the stored date is seeded to yesterday. The badge rule compares today
		  // against this date, so on day D the stored D-1 makes today strictly later, and unread
		  // broadcasts are counted from the start.
		  if (!Application.Current.Properties.ContainsKey("notifications.lastdate"))
		  {
		    Application.Current.Properties["notifications.lastdate"] = DateTime.Now.Date.AddDays(-1);
            // The save is started without being awaited, so the constructor continues before the
            // properties are written.
            Application.Current.SavePropertiesAsync();
		    
		  }

          // The string "Refresh" is the subscriber key and "HomePage" is the message name. Any
          // string-typed sender that sends "HomePage" with a string argument triggers `refresh`,
          // and the argument is ignored.
          MessagingCenter.Subscribe<string, string>("Refresh", "HomePage", (sender, arg) =>
          {

              refresh();
          });
}

        /// <summary>
        /// Field initializers run before the constructor body and give the menus default titles.
        /// Menu 3 starts as logout and menu 5 as stores, and `refresh` may later swap them
        /// according to configuration flags.
        /// </summary>
        string _homePageMenu1Title = Config.BaseConfiguration.TextAppointments[Config.BaseConfiguration.LangNum];
        string _homePageMenu2Title = Config.BaseConfiguration.TextBenefits[Config.BaseConfiguration.LangNum];
        string _homePageMenu6Title = Config.BaseConfiguration.TextUPCScan[Config.BaseConfiguration.LangNum];
        string _homePageMenu4Title = Config.BaseConfiguration.TextClinics[Config.BaseConfiguration.LangNum];
        string _homePageMenu5Title = Config.BaseConfiguration.TextStores[Config.BaseConfiguration.LangNum];
        string _homePageMenu3Title = Config.BaseConfiguration.TextLogout[Config.BaseConfiguration.LangNum];


        /// <summary>
        /// This constructor sets no dependencies, does not set `IsAndroid`, and does not subscribe
        /// to the refresh message.
        /// </summary>
        public BaseHomePageViewModel()
        {

        }
      
        /// <summary>
        /// Does Refresh of our page only... should be called after PageLoads
        /// </summary>
        public override void refresh()
        {
            /// if it is on homepage and loaded, even while the data loader is running, its ok to refresh

            FaTitle = Config.BaseConfiguration.TextHome[0]; // home icon
            // `FaTitle` is set before the base refresh and always uses index 0, not the current
            // language.
            base.refresh();
            // This state-based title is overwritten with the home text further down, but only when
            // the user is logged in and not logging out.
            var configuration = DependencyService.Get<IConfiguration>();
            this.Title = configuration.GetStateRALRIVEL()[Config.BaseConfiguration.LangNum];

            // Both early returns leave the greeting, the badge and the menu titles as they were,
            // and they skip the delayed profile fetch as well.
            if (!_iAppContext.IsLoggedIn)
            {
                return; // if user is not logged in, then return
            }

            if (_iAppContext.IsAppLoggingOut)
            {
                return; // if user has tapped on logout return
            }

            // The logged-in flag that MobileApp's push handler reads ("0" again on the login page).
            Application.Current.Properties["isLoggedIn"] = "1";
            Application.Current.SavePropertiesAsync();

            // The title set earlier from the state config is replaced here, so a logged-in user
            // always sees the home text.
            Title = Config.BaseConfiguration.TextHome[Config.BaseConfiguration.LangNum];

            HomePageMenu1Title = Config.BaseConfiguration.TextAppointments[Config.BaseConfiguration.LangNum];
            HomePageMenu2Title = Config.BaseConfiguration.TextBenefits[Config.BaseConfiguration.LangNum];  
            // The menu 3 title follows `EnableNutritionEducation`, the same flag that
            // `TextLogoutOrNutritionEducation` and command case 3 check, so the label and the
            // action stay in step.
            HomePageMenu3Title = configuration.EnableNutritionEducation ? Config.BaseConfiguration.TextNutritionEducation[Config.BaseConfiguration.LangNum] : Config.BaseConfiguration.TextLogout[Config.BaseConfiguration.LangNum];

            HomePageMenu4Title = Config.BaseConfiguration.TextClinics[Config.BaseConfiguration.LangNum];
            // The menu 5 title follows `EnableIBCLC`, matching `HomePageMenu5ImageURL` and command
            // case 5.
            HomePageMenu5Title = configuration.EnableIBCLC ? Config.BaseConfiguration.TextIBCLC[Config.BaseConfiguration.LangNum] : Config.BaseConfiguration.TextStores[Config.BaseConfiguration.LangNum];
            HomePageMenu6Title = Config.BaseConfiguration.TextUPCScan[Config.BaseConfiguration.LangNum];

            // These properties are computed on every read and have no setters, so bindings only
            // re-read them when a change is raised explicitly.
            OnPropertyChanged(nameof(LoginLogoImageURL));
            OnPropertyChanged(nameof(TextHome));         
            OnPropertyChanged(nameof(TextResourceLinks));
            OnPropertyChanged(nameof(TextLogoutOrNutritionEducation));

            // The image and title notifications are queued onto the main thread. The titles
            // already raised change from their setters, and here they are raised a second time.
            Device.BeginInvokeOnMainThread(() =>
            {
                OnPropertyChanged(nameof(HomePageMenu1ImageURL));
                OnPropertyChanged(nameof(HomePageMenu2ImageURL));           
                OnPropertyChanged(nameof(HomePageMenu3ImageURL));

                OnPropertyChanged(nameof(HomePageMenu4ImageURL));
                OnPropertyChanged(nameof(HomePageMenu5ImageURL));
                OnPropertyChanged(nameof(HomePageMenu6ImageURL));

                OnPropertyChanged(nameof(HomePageMenu1Title));
                OnPropertyChanged(nameof(HomePageMenu2Title));               
                OnPropertyChanged(nameof(HomePageMenu3Title));

                OnPropertyChanged(nameof(HomePageMenu4Title));
                OnPropertyChanged(nameof(HomePageMenu5Title));
                OnPropertyChanged(nameof(HomePageMenu6Title));
                 
            });
         
            // The singleton user may be null, which is why each use below is guarded separately.
            CurrentUser = DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser;
		    
            // Names are normalized by `UCase` before the greeting is built; for example "mary ANN"
            // becomes "Mary Ann".
            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser != null)
                  CustomGreeting(UCase(DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.FirstName), UCase(DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.LastName));

      if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser != null)
        CustomNutrionEducationAlertMessage(DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.NutrionEducationAlertMessage, DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.RALRIVELFamilyID);

      // The educational message and the two geo addresses are cleared on every logged-in refresh.
      EducationalMessage = "";
            
            DraviRia.Extensions.CurrentUserSingleton.GeoAddress = "";
            DraviRia.Extensions.CurrentUserSingleton.GeoAddress2 = "";

            /// Refersh Broadcast Messages



      if (DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages != null)
      {
                 // The badge count comes from the cached list that `GetUnreadNotificationNumber`
                 // stored last time, so no request is made here.
                 if (DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages.Count() > 0)
                 {
                     // A count shows only when today is strictly after the stored date. With a
                     // stored date of yesterday a list of 3 gives "3"; with a stored date of today
                     // it gives "0". The cast needs the property to hold a `DateTime`, as the
                     // constructor seeds it.
                     if (DateTime.Now.Date.CompareTo((DateTime)Application.Current.Properties["notifications.lastdate"]) > 0)
                   {
                     NotificationCount = $"{DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages.Count}";
                   }
                   else
                   {
                     NotificationCount = "0";
                   }
                }
            else
            {
                 NotificationCount = "0";
            } 
        }
        else
            {
                NotificationCount = "0";
            }

        /// refresh educational messages
        Device.StartTimer(new TimeSpan(0, 0, 0, 3, 0), () =>
       {
           // `GetProfileInfo` runs on the main thread three seconds after refresh, once the
           // synchronous display update above has finished.
           Device.BeginInvokeOnMainThread(() =>
           {
               GetProfileInfo();
           });

           // Returning false stops the timer, so it fires only once for each refresh.
           return false;
       });
        }

        // Obeservable Properties
        public string LoginLogoImageURL { get { return Config.BaseConfiguration.HomeLogoImageURL[Config.BaseConfiguration.LangNum]; } }
    public string TextHome { get { return Config.BaseConfiguration.TextHome[Config.BaseConfiguration.LangNum]; } }

    /// <summary>
    /// Resolved on every read from the configuration flag, so it picks the same label as the menu 3
    /// title.
    /// </summary>
    public string TextLogoutOrNutritionEducation { get {
        var configuration = DependencyService.Get<IConfiguration>();
        if (configuration.EnableNutritionEducation)
        {
          return Config.BaseConfiguration.TextNutritionEducation[Config.BaseConfiguration.LangNum];
        } else 
        {
          return Config.BaseConfiguration.TextLogout[Config.BaseConfiguration.LangNum];
        }
        } }
        public string TextNutritionEducation { get { return Config.BaseConfiguration.TextNutritionEducation[Config.BaseConfiguration.LangNum]; } }
        public string TextIBCLC { get { return Config.BaseConfiguration.TextIBCLC[Config.BaseConfiguration.LangNum]; } }
        public string TextResourceLinks { get { return Config.BaseConfiguration.TextResourceLinks[Config.BaseConfiguration.LangNum]; } }

        /// <summary>
        /// Unlike the text properties, this URL is a single value and is not indexed by language.
        /// </summary>
        public string FaceBookButtonImageURL { get { return Config.BaseConfiguration.FacebookButtonImageURL; } }


        /// <summary>
        /// The menu title backing fields start from configuration defaults. Each setter raises its
        /// own change notification, and `refresh` replaces the values.
        /// </summary>
        public string HomePageMenu1Title
        {
            get { return _homePageMenu1Title; }
            set
            {
                _homePageMenu1Title = value;
                OnPropertyChanged(nameof(HomePageMenu1Title));
            }
        }
        public string HomePageMenu2Title
        {
            get { return _homePageMenu2Title; }
            set
            {
                _homePageMenu2Title = value;
                OnPropertyChanged(nameof(HomePageMenu2Title));
            }
        }
        public string HomePageMenu6Title
        {
            get { return _homePageMenu6Title; }
            set
            {
                _homePageMenu6Title = value;
                OnPropertyChanged(nameof(HomePageMenu6Title));
            }
        }

        public string HomePageMenu4Title
        {
            get { return _homePageMenu4Title; }
            set
            {
                _homePageMenu4Title = value;
                OnPropertyChanged(nameof(HomePageMenu4Title));
            }
        }
        public string HomePageMenu5Title
        {
            get { return _homePageMenu5Title; }
            set
            {
                _homePageMenu5Title = value;
                OnPropertyChanged(nameof(HomePageMenu5Title));
            }
        }

        public string HomePageMenu3Title
        {
            get { return _homePageMenu3Title; }
            set
            {
                _homePageMenu3Title = value;
                OnPropertyChanged(nameof(HomePageMenu3Title));
            }
        }

        /// <summary>
        /// Image URLs 1 to 4 are fixed configuration values; only 5 and 6 depend on feature flags.
        /// </summary>
        public string HomePageMenu1ImageURL { get { return Config.BaseConfiguration.HomePageMenu1ImageURL; } }
        public string HomePageMenu2ImageURL { get { return Config.BaseConfiguration.HomePageMenu2ImageURL; } }
        public string HomePageMenu3ImageURL { get { return Config.BaseConfiguration.HomePageMenu3ImageURL; } }
        public string HomePageMenu4ImageURL { get { return Config.BaseConfiguration.HomePageMenu4ImageURL; } }
        /// <summary>
        /// Returns the IBCLC image when `EnableIBCLC` is set, in line with the menu 5 title and
        /// command case 5.
        /// </summary>
        public string HomePageMenu5ImageURL {
            get { 
                var configuration = DependencyService.Get<IConfiguration>();
                if (configuration.EnableIBCLC)
                {
                    return Config.BaseConfiguration.IBCLCImageURL; 
                } 
                else 
                {
                    return Config.BaseConfiguration.HomePageMenu5ImageURL; 
                }
            } 
        }
        /// <summary>
        /// Picks between the nutrition-education image and the logout image using
        /// `EnableNutritionEducation`, read fresh on each access.
        /// </summary>
        public string HomePageMenu6ImageURL {
            get { 
                var configuration = DependencyService.Get<IConfiguration>();
                if (configuration.EnableNutritionEducation)
                {
                    return Config.BaseConfiguration.NutritionEducationImageURL; 
                } 
                else 
                {
                    return Config.BaseConfiguration.LogoutImageURL; 
                }
            } 
        }

        public string PushNotificationURL { get { return Config.BaseConfiguration.PushnotificationImageURL; } }

        // Called By Web Service
        public string Greeting
        {
            get { return _greeting; }
            set
            {
                _greeting = value;
                OnPropertyChanged(nameof(Greeting));
            }
        }
        public string EducationalMessage
        {
            get { return _educationalMessage; }
            set
            {
                _educationalMessage = value;
                OnPropertyChanged(nameof(EducationalMessage));
            }
        }

    
        public MobileUser CurrentUser
        {
            get { return _currentUser; }
            set
            {
                _currentUser = value;
                OnPropertyChanged(nameof(CurrentUser));
            }
        }

        bool _isNotEmpty;
        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(IsNotEmpty));
            }
        }

        bool _showDefaultMessage;
        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged(nameof(ShowDefaultMessage));
            }
        }

        string _firstEducationalMessage;
        public string FirstEducationalMessage
        {
            get { return _firstEducationalMessage; }
            set
            {
                _firstEducationalMessage = value;
                OnPropertyChanged(nameof(FirstEducationalMessage));
            }
        }

        string _notificationCount;
        /// <summary>
        /// The setter derives badge visibility from the new text. A null, empty or "0" value hides
        /// the badge, and any other value, for example "3", shows it. It then raises the static
        /// event with the raw value before raising the change notification.
        /// </summary>
        public string NotificationCount
        {
            get { return _notificationCount; }
            set
            {
                _notificationCount = value;
                if (!String.IsNullOrEmpty(NotificationCount))
                {
                    if (!NotificationCount.Equals("0"))
                    {
                        IsShowNotificationBadge = true;
                    }
                    else
                    {
                        IsShowNotificationBadge = false;
                    }
                }
                else
                {
                    IsShowNotificationBadge = false;
                }

                OnNotificationChange(_notificationCount);
                OnPropertyChanged(nameof(NotificationCount));
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance. It starts with an empty delegate, so raising
        /// it never meets null even when nothing has subscribed.
        /// </summary>
        public static event OnNotificationChange OnNotificationChange = delegate { };

        bool _isShowNotificationBadge;
        public bool IsShowNotificationBadge
        {
            get { return _isShowNotificationBadge; }
            set
            {
                _isShowNotificationBadge = value;
                OnPropertyChanged(nameof(IsShowNotificationBadge));
            }
        }

        /// <summary>
        /// Held so that `CameraSettings` can remove its own handler from the same camera service
        /// instance it was added to.
        /// </summary>
        public IDeviceCamera myDevice;

        /// <summary>
        /// Remembers the login count for which this instance last showed the rating dialog, so the
        /// same count cannot trigger it twice.
        /// </summary>
        int loginCountTemp = 0;
        /// <summary>
        /// Marked `async void`, so callers cannot await it, and any exception thrown after the
        /// first await is not returned to them.
        /// </summary>
        public async override void GetProfileInfo(bool isActive = false)
        {
         // The singleton flag acts as a gate. The method proceeds only when the flag is false, and
         // it sets the flag to true before fetching, so a call made while the flag is already true
         // returns at once.
         if (DraviRia.Extensions.CurrentUserSingleton.isRefreshMessages == false)
        {
          DraviRia.Extensions.CurrentUserSingleton.isRefreshMessages = true;
        }
        else
        {
            return;
        }

        // A null result skips the greeting update, but the busy flag, the rating logic and the
        // notification fetch still run.
        var result = (MobileBasicFamilyInfo[])await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETBASICFAMILYINFO);

            if (result != null)
            {
                var listBasicFamilyInfo = new List<MobileBasicFamilyInfo>();

                listBasicFamilyInfo = result.Select(t => t).ToList();

                // An empty array returns here, which skips clearing `IsBusy`, the rating logic and
                // `GetUnreadNotificationNumber`.
                if (listBasicFamilyInfo.Count == 0) return;

                // Only the first family record is used; any others are ignored.
                MobileBasicFamilyInfo gettBasicInfo = listBasicFamilyInfo.ElementAt(0);

               // The completion date is stored on the singleton user so that the next `refresh`
               // can rebuild the alert from it. This requires the singleton user to be non-null.
               DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.NutrionEducationAlertMessage = gettBasicInfo.NutrEdCompleteBy;                
               CustomGreeting(UCase(gettBasicInfo.HouseholdHeadFirstName), UCase(gettBasicInfo.HouseholdHeadLastName));
                // The household ID from the response is what the alert shows as the family ID.
                CustomNutrionEducationAlertMessage(gettBasicInfo.NutrEdCompleteBy, gettBasicInfo.HouseholdId);
            }

            IsBusy = false;

            var configuration = DependencyService.Get<IConfiguration>();

            // The rating prompt logic runs only on iOS and only when `EnableAppReview` is on.
            if (Device.RuntimePlatform == "iOS") {
                if (configuration.EnableAppReview)
                {
                    var appLoginCountNo = configuration.ApplicationLoginCount;

                    if (!string.IsNullOrEmpty(appLoginCountNo))
                    {
                        int appLoginCount;
                        // A count that does not parse leaves 0, which then takes the first-login
                        // branch below.
                        int.TryParse(appLoginCountNo, out appLoginCount);

                        // Login counts 0 and 1 restart the review window from now.
                        if(0 == appLoginCount || 1 == appLoginCount)
                        {
                            configuration.AppReviewStartDate = DateTime.Now;
                        }
                        // The prompt is considered only at multiples of 20: 20, 40, 60 and 80. A
                        // count of 40 enters this branch, while 41 does not.
                        if ( 0 != appLoginCount && 0 == appLoginCount % 20)
                        {
                            // Once the window start is 365 or more days ago, the window restarts
                            // and the dialog count returns to "0".
                            if(DateTime.Compare(configuration.AppReviewStartDate.AddDays(365), DateTime.Now) <= 0)
                            {
                                configuration.AppReviewStartDate = DateTime.Now;
                                configuration.AppReviewDialogueCount = "0";
                            }

                            var appReviewDialogueCount = configuration.AppReviewDialogueCount;
                            int iAppReviewDialogueCount = 0;

                            // A missing dialog count is stored as "0", and the local value stays
                            // 0.
                            if (string.IsNullOrEmpty(appReviewDialogueCount))
                            {
                                configuration.AppReviewDialogueCount = "0";
                            }
                            else
                            {
                                int.TryParse(appReviewDialogueCount, out iAppReviewDialogueCount);
                            }

                            // At most four dialogs are shown per window, which matches the four
                            // multiples of 20 up to 80. For example, a stored count of 3 at login
                            // 60 shows the dialog and stores "4".
                            if(iAppReviewDialogueCount < 4 && loginCountTemp != appLoginCount)
                            {
                                loginCountTemp = appLoginCount;
                                iAppReviewDialogueCount = iAppReviewDialogueCount + 1;
                                configuration.AppReviewDialogueCount = $"{iAppReviewDialogueCount}";
                                DependencyService.Get<IHelper>().ShowUserRatingDialog();
                            }

                        }
                        
                        // Counts above 80 are stored back as "0", which starts the login cycle
                        // over.
                        if(appLoginCount > 80)
                        {
                            configuration.ApplicationLoginCount = "0";
                        }                        
                    }
                }
            }

            // The notification fetch always follows a profile fetch that reaches this point.
            GetUnreadNotificationNumber();
        }

        /// <summary>
        /// Lowercases the name, then capitalizes the first character and every character that
        /// follows a space. For example "o'NEIL-SMITH jr" becomes "O'neil-smith Jr". Null or empty
        /// input returns an empty string.
        /// </summary>
        private string UCase(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                char[] charArray = Name.ToLower().ToCharArray();
                charArray[0] = Char.ToUpper(charArray[0]);

                for (int iLenCounter = 1; iLenCounter < charArray.Length; iLenCounter++)
                {
                    if (charArray[iLenCounter - 1].Equals(' '))
                    {
                        charArray[iLenCounter] = Char.ToUpper(charArray[iLenCounter]);
                    }
                }

                return new string(charArray);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Also `async void`. It refreshes the cached broadcast list that `refresh` reads and sets
        /// the badge count.
        /// </summary>
        public async override void GetUnreadNotificationNumber()
        {
            var result = (MobileBroadcastMessage[])await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETBROADCASTMESSAGES);

            // The gate flag is set to true again once the broadcast fetch returns.
            DraviRia.Extensions.CurrentUserSingleton.isRefreshMessages = true;

            if (DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages != null)
            {
                // The existing list is cleared in place, so any other holder of that same list
                // object sees it emptied before the new list replaces it.
                DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages.Clear();
            }


            if (result != null)
                {
                // `OfType` drops any null entries from the array.
                DraviRia.Extensions.CurrentUserSingleton.selectedBroadcastMessages = result.OfType<MobileBroadcastMessage>().ToList();

                if (result.Count() > 0)
                {
                    // Uses the same date rule as `refresh`: the count shows only when today is
                    // strictly after the stored last date.
                    if (DateTime.Now.Date.CompareTo((DateTime)Application.Current.Properties["notifications.lastdate"]) > 0)
                    {
                      NotificationCount = $"{result.Count()}";
                    }
                    else
                    {
                       
                         NotificationCount = "0";
                    }
                }
                else
                {
                    NotificationCount = "0";
                }
            }
            else
            {
                NotificationCount = "0";

            }
            IsBusy = false;

            // Menu images and titles are raised again on the main thread after the fetch, so
            // configuration-dependent values are re-read.
            Device.BeginInvokeOnMainThread(() =>
            {
                OnPropertyChanged(nameof(HomePageMenu1ImageURL));
                OnPropertyChanged(nameof(HomePageMenu2ImageURL));
                OnPropertyChanged(nameof(HomePageMenu3ImageURL));
                OnPropertyChanged(nameof(HomePageMenu4ImageURL));
                OnPropertyChanged(nameof(HomePageMenu5ImageURL));
                OnPropertyChanged(nameof(HomePageMenu6ImageURL));
                OnPropertyChanged(nameof(HomePageMenu1Title));
                OnPropertyChanged(nameof(HomePageMenu2Title));
                OnPropertyChanged(nameof(HomePageMenu3Title));
                OnPropertyChanged(nameof(HomePageMenu4Title));
                OnPropertyChanged(nameof(HomePageMenu5Title));
                OnPropertyChanged(nameof(HomePageMenu6Title));
            });
        }

        /// <summary>
        /// The base greeting uses only the first name after the per-language hello text; the last
        /// name is accepted for overrides but not used here.
        /// </summary>
        protected virtual void CustomGreeting(string FirstName, string LastName)
        {
            Greeting = $"{Config.BaseConfiguration.TextHello[Config.BaseConfiguration.LangNum]} {FirstName}";
        }

        /// <summary>
        /// With an empty or null date the alert text is cleared. Otherwise it reads "&lt;alert
        /// text&gt;: &lt;date&gt;, &lt;family ID text&gt;: &lt;familyid&gt;", for example "...:
        /// 2024-06-30, ...: 12345".
        /// </summary>
        protected virtual void CustomNutrionEducationAlertMessage(string date, string familyid)
    {
      if (String.IsNullOrEmpty(date))
      {
        this.NutritionEducationAlertMessage = "";
      }
      else
      {
        this.NutritionEducationAlertMessage = $"{Config.BaseConfiguration.TextNutritionEducationAlertMessage[Config.BaseConfiguration.LangNum]}: {date}, {Config.BaseConfiguration.TextNutritionEducationUsingFamilyID[Config.BaseConfiguration.LangNum]}: {familyid}";        
      }
      // The message setter has already raised this once. The date notification is raised here too,
      // although this method does not assign the date.
      this.OnPropertyChanged(nameof(NutritionEducationAlertMessage));
      this.OnPropertyChanged(nameof(NutritionEducationAlertDate));
    }

    /// <summary>
    /// Builds the request parameters for each request type. Broadcast messages send the token, page
    /// "1" and the language code; family info sends only the token; any other type gets empty
    /// parameters. Both branches need the singleton user to be non-null.
    /// </summary>
    public override RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            var payLoad = new RequestParams();
            
            if (requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES)
            {


                payLoad.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
                payLoad.Add("Page", string.Format("{0}", 1));
                payLoad.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            }

            else if (requestType == Enums.WebServiceRequestType.GETBASICFAMILYINFO)
            {
                payLoad.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
            }

            return payLoad;
        }

      /// <summary>
      /// One dispatcher for every menu button: 1 opens appointments, 2 benefits, 3 nutrition
      /// education or logout, 4 clinics, 5 IBCLC or stores, 6 the UPC camera and 7 resources. Any
      /// other number does nothing. The analytics event is logged before the dispatch for every
      /// number, and the navigation calls are not awaited.
      /// </summary>
      private void OnMyAppointmentsMenuPress(int type)
        {
          _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextHome[0], "OnMyAppointmentsMenuPress");

            switch (type)
            {
                case 1:
                    _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.MYAPPOINTMENTS);
                    break;
                case 2:
                    // Before benefits opens, the benefit date selection flags are cleared and the
                    // next retrieve time is set a day in the past, so any check of that time
                    // against now sees it as already due.
                    CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;
                    CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = false;
                    CurrentUserSingleton.Instance.CurrentUser.NextRetrieveDateTime = DateTime.Now.AddDays(-1);
                    _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.MYBENEFITS);
                    break;

                case 3:
          // The flag is read when the button is pressed, so a configuration change takes effect
          // without a refresh.
          var configuration = DependencyService.Get<IConfiguration>();
                    if (configuration.EnableNutritionEducation)
                    {
                        _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.NutritionEducation);
                    }
                    else
                    {
                        _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.LOGOUT);
                    }
                    break;

                case 4:
                    // Clinics and stores share one helper that asks for location permission before
                    // navigating.
                    ClinicsStores(true);
                    break;
                case 5:
                    if (DependencyService.Get<IConfiguration>().EnableIBCLC)
                    {
                        _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.IBCLC);
                    } 
                    else 
                    {
                    ClinicsStores(false);
                    }
                    break;
                case 6:
                    CameraPermission();

                    break;
              case 7:
                _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.WICRESOURCES);
                break;
              default:
                    break;
            }

        }

        /// <summary>
        /// On Android the camera permission must be granted first, and a refusal simply returns.
        /// Other platforms go straight to the camera service.
        /// </summary>
        async void CameraPermission()
        {
            if (Device.RuntimePlatform == "Android")
            {
                var permissionResult = await DependencyService.Get<IAppHelper>().CheckPermission(Enums.PermissionType.CAMERA);
                if (!permissionResult)
                {
                    return;
                }
            }


            myDevice = DependencyService.Get<IDeviceCamera>();
            if (myDevice != null)
            {
                // The handler is attached before the settings are requested, so the result event
                // cannot be raised before anything is listening.
                myDevice.cameraSettingsObtained += CameraSettings;
                myDevice.ObtainCameraSettings();
            }
        }

        /// <summary>
        /// Mirrors `CameraPermission`, but for location: on Android a refused permission stops
        /// navigation, and otherwise it opens either clinics or stores.
        /// </summary>
        async void ClinicsStores(bool isClinic)
        {
            if (Device.RuntimePlatform == "Android")
            {
                var permissionResult = await DependencyService.Get<IAppHelper>().CheckPermission(Enums.PermissionType.LOCATION);
                if (!permissionResult)
                {
                    return;
                }
            }

            if (isClinic)
            {
                await _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.CLINICS);
            }
            else
            {
                await _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.STORES);
            }
        }
        private void CameraSettings(object sender, IDeviceCameraEventArgs e)
        {
            // The handler removes itself first, so each button press's subscription fires once and
            // handlers do not pile up over repeated taps.
            myDevice.cameraSettingsObtained -= CameraSettings;
            if (e.isCameraAvailable)
            {
                scanUPC();
            }
            else
            {
                // When no camera is available, an info alert is shown with a period appended to
                // the message text.
                _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], 
                                     Config.BaseConfiguration.TextDeviceNotSupportedForCamera[Config.BaseConfiguration.LangNum] + ".",
                                     Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }

            
        }
        #region "Commands"

        /// <summary>
        /// Each read of a command property builds a new `Command` instance, and none of these
        /// commands has a can-execute check.
        /// </summary>
        public ICommand SelectedItemCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnNotificationCommand();
                });
            }
        }

        public ICommand RefreshSelectedItemCommand
        {
            get
            {
                return new Command(() =>
                {
                    refresh();
                });
            }
        }

        /// <summary>
        /// Logs the event and opens the notifications page; the navigation is not awaited.
        /// </summary>
        public void OnNotificationCommand()
        {            
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextHome[0], "OnNotificationCommand");
            _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.NOTIFICATIONS);
        }

        public ICommand MenuSelectedItemCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMenuSelectedItemCommand();
                });
            }
        }

        /// <summary>
        /// Opens or closes the side menu through the root page instead of navigating.
        /// </summary>
        public void OnMenuSelectedItemCommand()
        {            
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextHome[0], "OnMenuSelectedItemCommand");
            _iAppContext.RootPage.OnToggleMenu();
        }

        /// <summary>
        /// Records HOME as the menu type before the camera page is opened.
        /// </summary>
        private async void scanUPC()

        {            
            CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera = Enums.MenuType.HOME;
            await _iAppContext.RootPage.NavigateToMenuPageAsync(Enums.MenuType.UPCCamera);
        }

        public ICommand AppointmentsCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(1);
                });
            }
        }
#region "Benefits"

        public ICommand BenefitsCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(2);
                });
            }
        }
#endregion

#region "Profile"
        public ICommand ProfileCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(3);
                });
            }
        }
#endregion

#region "Clinics"
        public ICommand ClinicsCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(4);
                });
            }
        }
#endregion

#region "Stores"
        public ICommand StoresCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(5);
                });
            }
        }
#endregion

#region "UPCScan"
        public ICommand UPCScanCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(6);
                });
            }
        }
#endregion

#region "NutrionEducationOrLogout"
        /// <summary>
        /// Uses dispatcher case 3, the same as `ProfileCommand`, so both buttons behave
        /// identically.
        /// </summary>
        public ICommand NutrionEducationOrLogoutCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(3);
                });
            }
        }
        #endregion

        #region "ResourcesLinks"
        public ICommand ResourcesLinksCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnMyAppointmentsMenuPress(7);
                });
            }
        }
        #endregion
        #endregion
     
     /// <summary>
     /// Shows the stored error's message with try-again and cancel buttons, ignores which one is
     /// chosen, and then clears the error. With no stored error it does nothing.
     /// </summary>
     private async void ShowError()
        {
            if (_error == null) return;

            var result = await _dialogProvider.DisplayAlert(_error.Message, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            _error = null;
        }

        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Only the UPC scan navigation type is handled, compared by `Value`. `IsBusy` is raised
        /// around the push and cleared afterwards whichever type was passed.
        /// </summary>
        public override async void WCCPush(Enums.NavigationType type)
        {
            this.IsBusy = true;
            if (type.Value == Enums.NavigationType.UPCSCANNAVIGATION.Value)
            {                
                await this._navigation.PushAsync<UPCScanPageViewModel>();
            }
            this.IsBusy = false;
        }

    }
}
