/*
 * Drives the home dashboard: it exposes localized titles, images and flags for bindings, fills the
 * greeting, family ID and nutrition education alert from the logged-in user, and turns tile taps
 * into navigation through the root page. The constructor sets platform values and seeds the last
 * notification date. refresh re-reads configuration, stops early when no one is logged in or a
 * logout is under way, and otherwise starts the family info and broadcast message requests. Their
 * responses update the shared CurrentUserSingleton user and the notification badge, whose count is
 * also pushed to a static event. AppendPayLoad builds the parameters for these and the ALLACCOUNT
 * request from the user's token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Xamarin.Forms;
using RALRIVEL;
using RALRIVEL.Models;
using RALRIVEL.Views;
using Config;
using Enums;
using Extensions;
using DraviRia.Enums;
using DraviRia.Extensions;

using Core;
using DataObjects;
using DataObjects.Requests;
using SoldaRex;

using ServiceModels;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using RALRIVEL.Services;
using SoldaRex.Services;
using SoldaRex.Models;
using DraviRia.Config;
using System.Windows.Input;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Derives from BaseViewModel, which provides the services passed to the constructor and
    /// members used below such as IsBusy, Title, FaTitle, _iAppContext, _error and
    /// ProcessWebServiceRequest.
    /// </summary>
    public class HomePageViewModel : BaseViewModel
    {
      //'Fields
      private MobileUser _currentUser;
      private string _greeting;
      private string _educationalMessage;

      private bool _isAndroid;
      private bool _isEnrollee;
      private string _nutritionEducationAlertMessage;
      private string _nutritionEducationAlertDate;
      private string _notificationImage;
      private string _familyID;
      private bool _isNotEmpty;
      private bool _showDefaultMessage;
      private string _firstEducationalMessage;
      private string _notificationCount;
      private bool _isShowNotificationBadge;

      private string _activeEBTCard;
      private string _isDefaultEBTCard;
      private double _deviceHomeStatusNavHeight;

      /// <summary>
      /// Holds the camera service between CameraPermission, which subscribes to its
      /// cameraSettingsObtained event, and CameraSettings, which unsubscribes from it.
      /// </summary>
      public IDeviceCamera myDevice;
      private int loginCountTemp;

     //'Home Page Menu Items and Configurations
      public bool IsAndroid{
         set {this._isAndroid = value; OnPropertyChanged("IsAndroid");}
         get {return this._isAndroid;}
      }
      public bool IsEnrollee{
         set {this._isEnrollee = value; OnPropertyChanged("IsEnrollee");}
         get {return this._isEnrollee;}
      }

      public string NutritionEducationAlertMessage{
         set {this._nutritionEducationAlertMessage = value; OnPropertyChanged("NutritionEducationAlertMessage");}
         get {return this._nutritionEducationAlertMessage;}
      }

      public string NutritionEducationAlertDate{
                   set {this._nutritionEducationAlertDate = value; OnPropertyChanged("NutritionEducationAlertDate");}
                   get {return this._nutritionEducationAlertDate;}
      }
      public string NotificationImage{
                          set {this._notificationImage = value; OnPropertyChanged("NotificationImage");}
                          get {return this._notificationImage;}
      }

      public string FamilyID{
        set {this._familyID = value; OnPropertyChanged("FamilyID");}
        get {return this._familyID;}
      }

      /// <summary>
      /// Initial titles use the language index at construction time. refresh later overwrites all
      /// six, and slots 3, 4 and 5 then take different or configuration-dependent texts; slot 4,
      /// for example, becomes the signatures text.
      /// </summary>
      private string _homePageMenu1Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum];
      private string _homePageMenu2Title = BaseConfiguration.TextBenefits[BaseConfiguration.LangNum];
      private string _homePageMenu6Title = BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum];
      private string _homePageMenu4Title = BaseConfiguration.TextClinics[BaseConfiguration.LangNum];
      private string _homePageMenu5Title = BaseConfiguration.TextStores[BaseConfiguration.LangNum];
      private string _homePageMenu3Title = BaseConfiguration.TextLogout[BaseConfiguration.LangNum];

      /// <summary>
      /// Each read-only text below has no backing field and is looked up on every get with the
      /// current LangNum.
      /// </summary>
      public string LoginLogoImageURL{get{return BaseConfiguration.HomeLogoImageURL[BaseConfiguration.LangNum];}}
      public string TextHome{get{return BaseConfiguration.TextHome[BaseConfiguration.LangNum];}}
      /// <summary>
      /// Resolves the configuration service on each read. With EnableNutritionEducation it returns
      /// the nutrition education text, otherwise the logout text, the same choice refresh makes for
      /// HomePageMenu3Title.
      /// </summary>
      public string TextLogoutOrNutritionEducation{get{ return DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>().EnableNutritionEducation? BaseConfiguration.TextNutritionEducation[BaseConfiguration.LangNum] : BaseConfiguration.TextLogout[BaseConfiguration.LangNum];}}
      public string TextNutritionEducation{get{return BaseConfiguration.TextNutritionEducation[BaseConfiguration.LangNum];}}
      public string TextIBCLC{get{return BaseConfiguration.TextIBCLC[BaseConfiguration.LangNum];}}
      public string TextResourceLinks{get{return BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum];}}
      public string FaceBookButtonImageURL{get{return BaseConfiguration.FacebookButtonImageURL;}}

      public string HomePageMenu1Title{
         set {this._homePageMenu1Title = value; OnPropertyChanged("HomePageMenu1Title");}
         get {return this._homePageMenu1Title;}
      }
      public string HomePageMenu2Title{
         set {this._homePageMenu2Title = value; OnPropertyChanged("HomePageMenu2Title");}
         get {return this._homePageMenu2Title;}
      }
      public string HomePageMenu6Title{
         set {this._homePageMenu6Title = value; OnPropertyChanged("HomePageMenu6Title");}
         get {return this._homePageMenu6Title;}
      }
      public string HomePageMenu4Title{
         set {this._homePageMenu4Title = value; OnPropertyChanged("HomePageMenu4Title");}
         get {return this._homePageMenu4Title;}
      }
      public string HomePageMenu5Title{
         set {this._homePageMenu5Title = value; OnPropertyChanged("HomePageMenu5Title");}
         get {return this._homePageMenu5Title;}
      }
      public string HomePageMenu3Title{
         set {this._homePageMenu3Title = value; OnPropertyChanged("HomePageMenu3Title");}
         get {return this._homePageMenu3Title;}
      }

      public string HomePageMenu1ImageURL{get{return BaseConfiguration.HomePageMenu1ImageURL;}}
      public string HomePageMenu2ImageURL{get{return BaseConfiguration.HomePageMenu2ImageURL;}}
      public string HomePageMenu3ImageURL{get{return BaseConfiguration.HomePageMenu3ImageURL;}}
      public string HomePageMenu4ImageURL{get{return "signature_1.png";}}
      /// <summary>
      /// The slot 5 image follows EnableIBCLC, the same flag refresh uses for HomePageMenu5Title
      /// and the dispatcher uses for slot 5.
      /// </summary>
      public string HomePageMenu5ImageURL{get{return DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>().EnableIBCLC? BaseConfiguration.IBCLCImageURL : BaseConfiguration.UploadDocumentsURL;}}
      /// <summary>
      /// Picks between the nutrition education and logout images by EnableNutritionEducation,
      /// resolved on every read.
      /// </summary>
      public string HomePageMenu6ImageURL{get{return DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>().EnableNutritionEducation? BaseConfiguration.NutritionEducationImageURL : BaseConfiguration.LogoutImageURL;}}
      public string PushNotificationURL{get{return BaseConfiguration.PushnotificationImageURL;}}

      public string Greeting{
         set {this._greeting = value; OnPropertyChanged("Greeting");}
         get {return this._greeting;}
      }

    public string EducationalMessage{
        set {this._educationalMessage = value; OnPropertyChanged("EducationalMessage");}
        get {return this._educationalMessage;}
    }

    public MobileUser CurrentUser{
        set {this._currentUser = value; OnPropertyChanged("CurrentUser");}
        get {return this._currentUser;}
      }

      public bool IsNotEmpty
      {
         set {this._isNotEmpty = value; OnPropertyChanged("IsNotEmpty");}
         get {return this._isNotEmpty;}
      }

      public bool ShowDefaultMessage
      {
         set {this._showDefaultMessage = value; OnPropertyChanged("ShowDefaultMessage");}
         get {return this._showDefaultMessage;}
   }



      public string FirstEducationalMessage
      {
         set
         {
               this._firstEducationalMessage = value;
               OnPropertyChanged("FirstEducationalMessage");
         }
         get
      {
         return this._firstEducationalMessage;
      }
      }

      public string NotificationCount
        {
            set
            {
                  this._notificationCount = value;
                  // Badge visibility derives from the new text. Null, empty or exactly "0" hides
                  // it, and any other text shows it, so "03" or " 0" would still show the badge.
                  if (!String.IsNullOrEmpty(NotificationCount)){
                    if(!NotificationCount.Equals("0")){
                        IsShowNotificationBadge = true;

                    }else{
                        IsShowNotificationBadge = false;
                    }
                  }else{
                      IsShowNotificationBadge = false;
                  }
                  // The static event receives the raw value before the property change is raised.
                  OnNotificationChange(_notificationCount);
                  OnPropertyChanged("NotificationCount");
            }
            get
            {
               return this._notificationCount;
            }
        }

        public bool IsShowNotificationBadge
        {
         set {this._isShowNotificationBadge = value; OnPropertyChanged("IsShowNotificationBadge");}
         get {return this._isShowNotificationBadge;}
        }
        /// <summary>
        /// Because the event is static, every subscriber hears count changes from any instance. The
        /// empty delegate initializer keeps the call in the NotificationCount setter from hitting a
        /// null event when nobody has subscribed.
        /// </summary>
        public static event OnNotificationChange OnNotificationChange = delegate { };

        public string ActiveEBTCard
        {
           set {this._activeEBTCard = value; OnPropertyChanged("ActiveEBTCard");}
           get {return this._activeEBTCard;}
        }

        public string IsDefaultEBTCard{
         set {this._isDefaultEBTCard = value; OnPropertyChanged("IsDefaultEBTCard");}
         get {return this._isDefaultEBTCard;}
        }

        public double DeviceHomeStatusNavHeight{
         set {this._deviceHomeStatusNavHeight = value; OnPropertyChanged("DeviceHomeStatusNavHeight");}
         get {return this._deviceHomeStatusNavHeight;}
        }

        //Constructor requires that calling class provides services that the class will require
        public HomePageViewModel (RALRIVEL.Services.INavigator navigator, IService service, RALRIVEL.Interfaces.IDialogProvider dialogProvider, RALRIVEL.Factories.IViewFactory viewFactory, RALRIVEL.Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, RALRIVEL.Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext) {

          // Compares against the literal "Android"; every other platform, iOS included, leaves
          // IsAndroid false.
          if(Device.RuntimePlatform == "Android"){
            IsAndroid = true;
          }else{
            IsAndroid = false;
          }

          // When the helper reports a notch, the top offset is the fixed Size40D value; otherwise
          // the base class's status bar height is used.
          if(DependencyService.Get<RALRIVEL.Interfaces.IHelper>().DeviceNotchIsAvailable){
            DeviceHomeStatusNavHeight = this.Size40D;
          }else{
            DeviceHomeStatusNavHeight = this.DeviceStatusNavHeight;
          }

          RALRIVEL.Interfaces.IConfiguration stateconfig = DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>();
          // Title starts as the state or dashboard name in the current language. refresh replaces
          // it with the home text once the user is logged in.
          Title = stateconfig.GetStateRALRIVEL()[BaseConfiguration.LangNum];  //State or DashboardName
            _dialogProvider = dialogProvider;

            // Set only when a user is already in the singleton; otherwise IsEnrollee keeps its
            // default false until refresh finds one.
            if (CurrentUserSingleton.Instance.CurrentUser != null)
                     IsEnrollee = CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE;

            // Seeding the last-read date as yesterday makes today's date compare greater in
            // GetUnreadNotificationNumber, so the badge can show on first run. That method casts
            // this entry to DateTime and needs it to be present. The save is started but not
            // awaited.
            if (!Application.Current.Properties.ContainsKey("notifications.lastdate")){
               Application.Current.Properties["notifications.lastdate"] = DateTime.Now.Date.AddDays(-1);
               Application.Current.SavePropertiesAsync();
            }


            // Any MessagingCenter send with a string sender and a string argument under the
            // message "HomePage" re-runs refresh, and the argument is ignored. The subscriber key
            // is the string "Refresh", not this instance, so an unsubscribe call must pass that
            // same string.
            MessagingCenter.Subscribe<string, string>("Refresh", "HomePage", (sender, arg) =>
            {
               this.refresh();
            });
        }

        /// <summary>
        /// Leaves every service unset and registers no refresh subscription; only field and
        /// property defaults apply.
        /// </summary>
        public HomePageViewModel() { }



        /// <summary>
        /// async void: callers, including RefreshSelectedItemCommand and the MessagingCenter
        /// handler, cannot await it, and exceptions after the first await are not passed back to
        /// them. The state title is applied before the login checks, so a logged-out view still
        /// shows it.
        /// </summary>
        public async override  void refresh ()
        {
           FaTitle = BaseConfiguration.TextHome[0];
            base.refresh ();
            //'Configure the state menu..
            RALRIVEL.Interfaces.IConfiguration stateconfig = DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>();
            Title = stateconfig.GetStateRALRIVEL()[BaseConfiguration.LangNum];
            // Nothing below runs when no one is logged in or a logout is under way, so menus,
            // greeting and badge keep their previous values.
            if(!_iAppContext.IsLoggedIn){
              return;
            }
            if(_iAppContext.IsAppLoggingOut){
              return;
            }


            Title = BaseConfiguration.TextHome[BaseConfiguration.LangNum];
            HomePageMenu1Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum];
            HomePageMenu2Title = BaseConfiguration.TextBenefits[BaseConfiguration.LangNum];

             //'Finalize Home Page Menu Items
            HomePageMenu3Title =stateconfig.EnableNutritionEducation? BaseConfiguration.TextNutritionEducation[BaseConfiguration.LangNum] : BaseConfiguration.TextLogout[BaseConfiguration.LangNum];

            HomePageMenu4Title = BaseConfiguration.TextSignatures[BaseConfiguration.LangNum];

            HomePageMenu5Title = stateconfig.EnableIBCLC? BaseConfiguration.TextIBCLC[BaseConfiguration.LangNum] : BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];

            HomePageMenu6Title = BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum];

            // These getters have no setters that raise change events, so the notifications are
            // raised here to make bindings re-read them in the current language.
            OnPropertyChanged("LoginLogoImageURL");
            OnPropertyChanged("TextHome");
            OnPropertyChanged("TextResourceLinks");
            OnPropertyChanged("TextLogoutOrNutritionEducation");

            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            if (CurrentUserSingleton.Instance.CurrentUser != null)
               IsEnrollee = CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE;

            if (CurrentUserSingleton.Instance.CurrentUser != null) {

               // The greeting is first built from the cached user's first name, normalized by
               // UCase. GetProfileInfo later overwrites it with the household head's name from the
               // server.
               CustomGreeting(UCase(CurrentUserSingleton.Instance.CurrentUser.FirstName),UCase(CurrentUserSingleton.Instance.CurrentUser.LastName));
            }

            if (CurrentUserSingleton.Instance.CurrentUser != null){
                // Shows the alert from values cached on the user. GetProfileInfo updates these
                // fields and calls the same method again with server data.
                CustomNutrionEducationAlertMessage(CurrentUserSingleton.Instance.CurrentUser.NutrionEducationAlertMessage, CurrentUserSingleton.Instance.CurrentUser.RALRIVELFamilyID);
            }

            EducationalMessage =  "";

            // Both geo address strings on the singleton are cleared on every logged-in refresh.
            CurrentUserSingleton.GeoAddress = "";
            CurrentUserSingleton.GeoAddress2 = "";
            // When isRefreshMessages is false, the unread count is requested here and again at the
            // end of the method, so two GETBROADCASTMESSAGES requests start. When it is true, only
            // the final call runs.
            if(!CurrentUserSingleton.isRefreshMessages){
              GetUnreadNotificationNumber();
            }

            // The logged-in flag is stored as the string "1", and the save is awaited before the
            // profile and notification requests begin.
            Application.Current.Properties["isLoggedIn"] = "1";
            await Application.Current.SavePropertiesAsync();

            // Both calls are async void, so refresh returns without waiting for either response,
            // and they may complete in either order.
            GetProfileInfo();
            GetUnreadNotificationNumber();
        }


         //Method to handle a user requesting their profile information
        public async override void GetProfileInfo (bool isActive = false)
        {

            // The response is cast to MobileBasicFamilyInfo[]. A null response skips all updates
            // and only clears IsBusy.
            var r = await ProcessWebServiceRequest(WebServiceRequestType.GETBASICFAMILYINFO);
            MobileBasicFamilyInfo[] mobileBasicFamilyInfo = (MobileBasicFamilyInfo[])r;
            Console.WriteLine("Mobile basic family information (GET BASIC FAMILY INFO service call:-" +mobileBasicFamilyInfo);
            if (mobileBasicFamilyInfo != null)
            {

                List<MobileBasicFamilyInfo> myInfo = new List<MobileBasicFamilyInfo>();
                    // Copies the array into a list. An empty result returns here without changing
                    // the user.
                    myInfo = mobileBasicFamilyInfo.Select(t => t).ToList();
                if(myInfo.Count == 0){
                  return;
                }
                MobileBasicFamilyInfo user = myInfo.ElementAt(0); //This is the most current

                // These writes go to the shared singleton user, so code elsewhere that reads
                // CurrentUserSingleton sees the server values. CurrentUser must be non-null here,
                // as it is dereferenced without a check.
                CurrentUserSingleton.Instance.CurrentUser.NutrionEducationAlertMessage = user.NutrEdCompleteBy;

                Console.WriteLine("User profile information:-" +myInfo);

                CurrentUserSingleton.Instance.CurrentUser.RALRIVELFamilyID = user.HouseholdId;
                CurrentUserSingleton.Instance.CurrentUser.Email = user.Email;

                // With a label L and HouseholdId "12345", this produces "L: 12345".
                FamilyID = String.Format("{0}: {1}", BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum], user.HouseholdId);

                CustomGreeting(UCase(user.HouseholdHeadFirstName),UCase(user.HouseholdHeadLastName));
                Console.WriteLine("User profile information:-" +user.HouseholdHeadLastName);

                // This supports the alert behavior for a given user to update their NE
                CustomNutrionEducationAlertMessage(user.NutrEdCompleteBy, user.HouseholdId);
                Console.WriteLine("User profile information:-" +user.HouseholdId);
            }

            IsBusy = false;
        }


        /// <summary>
        /// Title-cases a name: the whole string is lowercased, then the first character and each
        /// character right after a space are uppercased. For example, "mARY  ann-lee" becomes "Mary
        /// Ann-lee", since a hyphen is not treated as a word break. Null or empty input returns an
        /// empty string.
        /// </summary>
        private string UCase(string Name){
              if(!String.IsNullOrEmpty(Name)){
                char [] StringArray = Name.ToLower().ToCharArray();
                StringArray[0] = char.ToUpper (StringArray [0]);
                for (int i = 1; i < StringArray.Length; i++)
                {
                    if (StringArray[i-1].Equals(' '))
                        StringArray[i] = char.ToUpper(StringArray[i]);
                }
                return new string(StringArray);
              }
              return "";
        }

         //Handle getting the current number of unread notifications
       public async  override void GetUnreadNotificationNumber ()
       {
         var r =  await ProcessWebServiceRequest(WebServiceRequestType.GETBROADCASTMESSAGES);
          if(CurrentUserSingleton.selectedBroadcastMessages != null){
             CurrentUserSingleton.selectedBroadcastMessages.Clear();
          }
          if(r != null)
          {
             // OfType drops null entries from the stored list, while the badge count below uses
             // the full array length.
             CurrentUserSingleton.selectedBroadcastMessages =  ((MobileBroadcastMessage[])r).OfType<MobileBroadcastMessage>().ToList();
             if(((MobileBroadcastMessage[])r).Count() > 0){
               // Messages count only when today's date is later than the stored
               // notifications.lastdate; on or before that date the badge shows zero. For example,
               // 3 messages with a stored date of yesterday give "3" and notification_3.png, while
               // 12 messages give "12" but notification_9.png, the image used for any count above
               // 8.
               if(DateTime.Now.Date.CompareTo(((DateTime)Application.Current.Properties["notifications.lastdate"])) >0) {
                 NotificationCount = string.Format("{0}", ((MobileBroadcastMessage[])r).Count());
                 if(((MobileBroadcastMessage[])r).Count() > 8){
                    NotificationImage = "notification_9.png";
                 }else{
                    NotificationImage = string.Format("notification_{0}.png", ((MobileBroadcastMessage[])r).Count());
                 }
               }else{
                  NotificationCount = "0";
                  NotificationImage = "notification_0.png";
               }

            }else{
               // An empty array, like a null response, resets the count and image to zero.
               NotificationCount = "0";
               NotificationImage = "notification_0.png";
            }

        }else{
          //It's null
          NotificationCount = "0";
          NotificationImage = "notification_0.png";
        }

       }

       /// <summary>
       /// Builds "&lt;hello text&gt; &lt;first name&gt;". The LastName argument is not used in this
       /// implementation, and subclasses may override the format.
       /// </summary>
       protected virtual void CustomGreeting(string FirstName, string LastName){
          Greeting = string.Format("{0} {1}", BaseConfiguration.TextHello[BaseConfiguration.LangNum],FirstName);
       }

       /// <summary>
       /// A null or empty date clears the alert. Otherwise the message reads "&lt;alert text&gt;:
       /// &lt;date&gt;, &lt;family ID text&gt;: &lt;familyid&gt;".
       /// </summary>
       protected virtual void CustomNutrionEducationAlertMessage(string date, string familyid){
          if(string.IsNullOrEmpty(date)){
             NutritionEducationAlertMessage = "";
          }else{
         NutritionEducationAlertMessage = string.Format("{0}: {1}, {2}: {3}", BaseConfiguration.TextNutritionEducationAlertMessage[BaseConfiguration.LangNum],date,BaseConfiguration.TextNutritionEducationUsingFamilyID[BaseConfiguration.LangNum],familyid);
          }
         // Change events are raised for both alert properties after the message is set;
         // NutritionEducationAlertDate keeps whatever value it already had.
         OnPropertyChanged("NutritionEducationAlertMessage");
         OnPropertyChanged("NutritionEducationAlertDate");
       }


        /// <summary>
        /// Builds parameters by request type: GETBROADCASTMESSAGES, GETBASICFAMILYINFO and
        /// ALLACCOUNT each send the current user's token, and any other type gets an empty
        /// RequestParams. The token read dereferences the singleton user, so a null CurrentUser
        /// throws for those three types.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType){
           var requestParams = new RequestParams ();
           var d = DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>();

           if(requestType == WebServiceRequestType.GETBROADCASTMESSAGES) {
             requestParams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
             // Always requests page 1 of broadcast messages, in the app's current language code.
             requestParams.Add("Page", string.Format ("1"));
             requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);

          }

          else if(requestType == WebServiceRequestType.GETBASICFAMILYINFO){
             requestParams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);

          }else if(requestType == WebServiceRequestType.ALLACCOUNT) {
            requestParams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
            // Null push tokens are sent as empty strings rather than omitted.
            requestParams.Add("PushToken", d.PushToken == null ? "" : d.PushToken.ToString());
            // Any platform other than iOS reports the Android device type.
            requestParams.Add("DeviceType", Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
            requestParams.Add("OldPushToken", d.OldPushToken == null ? "" : d.OldPushToken.ToString());
            requestParams.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
            // A manufacturer "M" and model "X1" give "M-X1". Version joins app version and build
            // number with a dot, so "3.2" and "41" give "3.2.41".
            requestParams.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
            requestParams.Add("Version", string.Format("{0}.{1}", d.AppVersion.ToString(), d.CurrentAppBuildNumber.ToString()));

          }

          return requestParams;
        }

      /// <summary>
      /// Central dispatcher for the home tiles: each command passes a slot number from 1 to 7, and
      /// any other number only logs the analytics event. Most navigation calls are not awaited, so
      /// the method returns before the page change finishes.
      /// </summary>
      private void OnMyAppointmentsMenuPress(int type){

         _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextHome[0], "OnMyAppointmentsMenuPress");

          switch(type) {
             case 1: //APPOINTMENTS
               this._iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.MYAPPOINTMENTS);
             break;
             case 2: //BENEFITS
               CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;//Reset this just in case the user had selected a future date previously
               CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = false;
               // Moving NextRetrieveDateTime a day back puts it in the past before MyBenefits
               // opens.
               CurrentUserSingleton.Instance.CurrentUser.NextRetrieveDateTime = DateTime.Now.AddDays(-1);
               _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.MYBENEFITS);
             break;
             // Slot 3 follows EnableNutritionEducation, opening nutrition education or logging
             // out; both ProfileCommand and NutrionEducationOrLogoutCommand send 3.
             case 3:

                 if(DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>().EnableNutritionEducation){
                    _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.NutritionEducation);
                 }else{
                    _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.LOGOUT);
                 }

             break;
             case 4: //Signature/Clinic
                               // ClinicsStores(true) opens the signatures page. It is async void
                               // and is not awaited.
                               ClinicsStores(true);
             break;
             case 5: //IBCLC /stores
                    // Without IBCLC, slot 5 opens the upload documents page through
                    // ClinicsStores(false).
                    if(DependencyService.Get<RALRIVEL.Interfaces.IConfiguration>().EnableIBCLC){
                       _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.IBCLC);
                    }else{
                      ClinicsStores(false);
                    }
             break;
             case 6: //UPC SCAN
                    // The scanner opens only after the permission check and the camera settings
                    // callback both succeed.
                    CameraPermission();
             break;
             case 7: //Education Links
                _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.WICRESOURCES);
             break;
          }

      }

      /// <summary>
      /// Only Android asks the helper for camera permission; on other platforms status stays true.
      /// A denied permission ends here with no message. The handler is attached before
      /// ObtainCameraSettings, so a result raised during that call is still received.
      /// </summary>
      private async void CameraPermission(){
        var status = true;
        if(Device.RuntimePlatform == "Android"){
          status = await DependencyService.Get<IAppHelper>().CheckPermission(PermissionType.CAMERA);
        }
        if(!status) {
          return;
        }
        myDevice = DependencyService.Get<IDeviceCamera>();
        if(myDevice != null) {
           myDevice.cameraSettingsObtained += CameraSettings;
           myDevice.ObtainCameraSettings();
        }
      }

    /// <summary>
    /// true opens the signatures page, and false opens the upload documents page.
    /// </summary>
    private async void ClinicsStores(bool isClinic){
        if(isClinic){
            await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.SIGNATURES);
        }else{
            await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.UploadDocuments);
        }
    }

       /// <summary>
       /// Detaches itself first, so each CameraPermission call is answered once and handlers do not
       /// pile up across taps. An available camera opens the scanner; otherwise an info alert says
       /// the device is not supported.
       /// </summary>
       private void CameraSettings(object sender, IDeviceCameraEventArgs e){
          myDevice.cameraSettingsObtained -= CameraSettings;
          //Get the status
          if(e.isCameraAvailable){
             scanUPC ();
          }else{
             _dialogProvider.DisplayAlert(BaseConfiguration.TextInfo[BaseConfiguration.LangNum], BaseConfiguration.TextDeviceNotSupportedForCamera[BaseConfiguration.LangNum] + ".", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
          }
       }

         //'-------------Home Page Commands
       public ICommand SelectedItemCommand
       {
            get
            {
               // Each get creates a new Command, so a binding that reads the property twice gets
               // different instances; the same holds for every command below.
               return new Command(() => this.OnNotificationCommand());
            }
       }

       public ICommand WillowChatCommand
       {
            get
            {
               return new Command(() => this.OnWillowChatCommand());
            }
       }
       public ICommand RefreshSelectedItemCommand
       {
            get
            {
               // Lets the view re-run refresh, subject to the same login checks.
               return new Command(() => this.refresh ());
            }
       }


         public void OnNotificationCommand(){
            // Logs the analytics event, then opens notifications without awaiting the navigation.
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextHome[0], "OnNotificationCommand");
            _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.NOTIFICATIONS);
       }

       public void OnWillowChatCommand(){
           // Opens the WILLOW menu page without analytics logging, unlike the other tile handlers.
           _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.WILLOW);
       }
       //'-------------Home Page Commands

       public ICommand MenuSelectedItemCommand
       {
            get
            {
               return new Command(() => this.OnMenuSelectedItemCommand());
            }
       }

       public void OnMenuSelectedItemCommand(){

            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextHome[0], "OnMenuSelectedItemCommand");

            // Toggles the root page's side menu instead of navigating.
            _iAppContext.RootPage.OnToggleMenu();
       }

       private async void scanUPC(){
          // Records HOME as the page to return to before the UPC camera page opens.
          CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera = MenuType.HOME;
          await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.UPCCamera);
       }

       public ICommand AppointmentsCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(1));
            }
       }

       public ICommand BenefitsCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(2));
            }
       }

       public ICommand ProfileCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(3));
            }
       }

       public ICommand ClinicsCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(4));
            }
       }

       public ICommand StoresCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(5));
            }
       }

       public ICommand UPCScanCommand
       {
            get
            {
               return new Command(() => this.OnMyAppointmentsMenuPress(6));
            }
       }

       public ICommand NutrionEducationOrLogoutCommand
       {
            get
            {
               // Uses the same slot as ProfileCommand, so both reach the nutrition education or
               // logout branch.
               return new Command(() => this.OnMyAppointmentsMenuPress(3));
            }
       }

        public ICommand ResourcesLinksCommand
       {
            get
            {
               // Slot 7 opens the resource links page.
               return new Command(() => this.OnMyAppointmentsMenuPress(7));
            }
       }

          //Helper Methods.

        private async void ShowError()
        {
            // Does nothing without a pending error. Otherwise it shows the error's message with
            // try-again and cancel buttons and clears _error after the alert closes.
            if (_error == null) return;
           var a = await _dialogProvider.DisplayAlert (_error.Message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            _error = null;
        }




    }
}
