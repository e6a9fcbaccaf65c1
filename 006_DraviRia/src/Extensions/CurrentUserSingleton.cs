/*
 * Holds app-wide session state. A lazily created single instance carries the current MobileUser
 * and a background image, while most values (login details, selected cards, documents, slides,
 * flags and location) live in public static fields that any code can read or write. Setting
 * CurrentUser to null also resets the secure storage obtained through DependencyService, but it
 * leaves the static fields as they are. The pushActions table maps push-message keys to menu
 * destinations, and DefaultNavigationAfterLogin names the menu used after login. CurrentLocation
 * gets its default only when Instance is first read, so code reading it earlier sees a default
 * Position.
 */
using Core;
using System.Collections.Generic;
using Enums;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace DraviRia.Extensions
{
    public class CurrentUserSingleton
    {
        /// <summary>
        /// Created on the first read of Instance and then kept, since no shown code sets it back to
        /// null.
        /// </summary>
        private static CurrentUserSingleton instance;

        /// <summary>
        /// Backing field for CurrentUser, which is the only code here that reads or writes it.
        /// </summary>
        private MobileUser _currentUser;

        public static string userToken;
        public static string email;
        public static string loginType;
        public static string password;
        public static string firstName;
        public static string lastName;
        public static string ebtCard;
        public static string nickName;
        public static string sessionActiveEBTCard;
        public static string sessionActiveEBTCardNickName;

        /// <summary>
        /// Unlike its static neighbours, this is an instance field, so it must be reached through
        /// Instance.
        /// </summary>
        public string BenefitPeriodDate;


        public static bool isVerifyShow;
        public static bool isAppNavigatingFromBackground;
        public static UserLoginType userLoginType;
        public static string selectedResourceLink;
        public static string selectedResourceTitle;
        public static string GeoAddress2;
        public static string GeoAddress;
        public static List<MobileBroadcastMessage> selectedBroadcastMessages;
        public static List<MobileSignature> selectedSignature;
        public static MobileSignature selectedDetailSignature;
        public static List<MobileAllAccounts> ebtCards;
        public static bool isAccountRestricted;
        public static List<MobileAllAccounts> isVerify;
        public static List<string> verifyFailed;
        public static bool isRefreshMessages;
        public static UserLoginType CurrentLoginType;
        public static string CurrentLoginUserID;
        public static string CurrentLoginUserEmail;
        public static string SelectedSlideID;
        public static string PreviousSlideID;
        public static string SelectedExternalURL;
        public static bool isSlideRefresh;
        public static int VideoFixCount;
        public static List<int> previousQuestionIDs;
        public static Position CurrentLocation;
        public static bool IsLessonCompelted;
        public static bool IsEBTCardVerify;
        public static bool IsEnrolleeToParticipant;
        public static List<MobileAllAccounts> selectedEBTCard;
        public static List<MobileDocument> selectedDocuments;
        public static string selectedDocumentBase64;
        public static string TribeFamilyID;
        public static bool IsZeroRemainingBenefitAvailable;
        public static string SelectedLessonID;
        public static string SelectedUploadDocumentID;
        public static bool IsRegisterOTPVerified;

        /// <summary>
        /// Holds seven entries. Keys match exactly and are case-sensitive under the default
        /// comparer. Reading an unknown key through the indexer throws KeyNotFoundException,
        /// whereas TryGetValue returns false.
        /// </summary>
        static public Dictionary<string, MenuType> pushActions = new Dictionary<string, MenuType>(){
              { "appointment", MenuType.MYAPPOINTMENTS },
              { "benefit", MenuType.MYBENEFITS },
              { "notification", MenuType.NOTIFICATIONS },
              { "clinics", MenuType.CLINICS },
              { "stores", MenuType.STORES },
              { "home", MenuType.HOME },
              { "resources", MenuType.WICRESOURCES },
        };
        static public MenuType DefaultNavigationAfterLogin = MenuType.HOME;

        /// <summary>
        /// The private constructor leaves Instance as the only way to get an object of this class.
        /// </summary>
        private CurrentUserSingleton()
        {
        }

        public MobileUser CurrentUser
        {
            get
            {
                return this._currentUser;
            }
            set
            {
                // The cast to object forces a reference comparison, so any == operator defined on
                // MobileUser is bypassed.
                if ((object)value == null)
                {
                    // Runs before the field changes, and it runs even when the current user is
                    // already null.
                    DependencyService.Get<ISecureStorage>().Reset();
                }

                this._currentUser = value;
            }
        }

        public ImageSource BackgroundImageSource2 { get; set; }

        public static CurrentUserSingleton Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CurrentUserSingleton();
                    // Because this runs only inside the first creation, later reads of Instance do
                    // not overwrite a location that other code has already set.
                    CurrentLocation = new Position(39.301935, -76.621234);//Default
                }
        
                return instance;
            }
        }
    }
}
