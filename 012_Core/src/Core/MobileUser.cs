/*
 * Models the signed-in user of the mobile app. Identity and credential properties hold no value in
 * the object: each getter and setter goes straight to a secure storage service, so every instance
 * using that storage sees the same values. The constructor must run first, because it resolves
 * that storage and the app configuration from Xamarin.Forms DependencyService global instances.
 * Newtonsoft deserialization also runs it, and its setters then write incoming JSON into storage.
 * The other state, such as login-type flags, benefit selection and camera context, lives in plain
 * public fields. A formatter turns the stored EBT card number into space-separated groups for
 * display.
 */
using System;
using System.Linq;
using Enums;
using Interfaces;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Core
{
    public class MobileUser : WCCModel
    {
        private string _appName;
        private ISecureStorage _storage;
        /// <summary>
        /// Backing field for RALRIVELAccountType; its setter also keeps isRALRIVELLogin in step.
        /// </summary>
        private int _RALRIVELAccountType;

        /// <summary>
        /// To know the isFutureDateSelect, returns bool
        /// </summary>
        public bool isFutureDateSelect;
        /// <summary>
        /// To set the refresh;
        /// </summary>
        public bool isRefresh;
        /// <summary>
        /// Benefit list, benefit and date selection are plain in-memory fields, not persisted,
        /// unlike the storage-backed identity properties below.
        /// </summary>
        public MobileBenefitList selectedBenefitDate;
        public MobileBenefit selectedMobileBenefit;
        public DateTime? selectedCurrentBenefitDate;
        public bool isSetCurrentBenefitDate;

        /// <summary>
        /// To set the MenuTypePriorToCamera
        /// </summary>
        public MenuType MenuTypePriorToCamera;
        public string scannedUPCCode;

        public bool isFacebookLogin;
        /// <summary>
        /// Overwritten whenever RALRIVELAccountType is assigned, including when JSON
        /// deserialization sets that property.
        /// </summary>
        public bool isRALRIVELLogin;

        #region 
        /// <summary>
        /// Filled from the JSON key ActiveFlag, so the field name and the wire name differ.
        /// </summary>
        [JsonProperty("ActiveFlag")]
        public bool isAccountStatus;

        public bool isFamilyInfoCompleted;

        public bool isAppointmentScheduled;
        #endregion

        public string NutrionEducationAlertMessage;

        /// <summary>
        /// The constructor already fills _appName, so this lookup runs again only if the configured
        /// ApplicationName was null or empty.
        /// </summary>
        private string AppName
        {
            get
            {
                if (string.IsNullOrEmpty(_appName))
                {
                    var configuration = DependencyService.Get<IConfiguration>(DependencyFetchTarget.GlobalInstance);
                    _appName = configuration.ApplicationName;
                }

                return _appName;
            }
        }

        /// <summary>
        /// Reads and writes go directly to secure storage under the UserID key, so the value
        /// outlives this object.
        /// </summary>
        [JsonProperty("UserID")]
        public string UserID
        {
            get
            {
                return _storage.GetValue(@"UserID");
            }
            set
            {
                _storage.SetValue(@"UserID", value);
            }
        }

        [JsonProperty("UserName")]
        public string UserName
        {
            get
            {
                return _storage.GetValue(@"UserName");
            }
            set
            {
                _storage.SetValue(@"UserName", value);
            }
        }

        /// <summary>
        /// The storage keys for FirstName, LastName, Email, Token and Password carry a User prefix,
        /// unlike their JSON names; a renamed key would not find values stored earlier.
        /// </summary>
        [JsonProperty("FirstName")]
        public string FirstName
        {
            get
            {
                return _storage.GetValue(@"UserFirstName");
            }
            set
            {
                _storage.SetValue(@"UserFirstName", value);
            }
        }

        [JsonProperty("LastName")]
        public string LastName
        {
            get
            {
                return _storage.GetValue(@"UserLastName");
            }
            set
            {
                _storage.SetValue(@"UserLastName", value);
            }
        }

        [JsonProperty("Email")]
        public string Email
        {
            get
            {
                return _storage.GetValue(@"UserEmail");
            }
            set
            {
                _storage.SetValue(@"UserEmail", value);
            }
        }

        [JsonProperty("Token")]
        public string UserToken
        {
            get
            {
                return _storage.GetValue(@"UserToken");
            }
            set
            {
                _storage.SetValue(@"UserToken", value);
            }
        }

        [JsonProperty("Password")]
        public string Password
        {
            get
            {
                return _storage.GetValue(@"UserPassword");
            }
            set
            {
                _storage.SetValue(@"UserPassword", value);
            }
        }

        [JsonProperty("RALRIVELAccountType")]
        public int RALRIVELAccountType
        {
            get
            {
                return _RALRIVELAccountType;
            }

            // isRALRIVELLogin is derived here. Only the value 1 sets it true, and any other value
            // clears it.
            set
            {
                _RALRIVELAccountType = value;
                if (value == 1)
                {
                    isRALRIVELLogin = true;
                }
                else
                {
                    isRALRIVELLogin = false;
                }
            }
        }

        /// <summary>
        /// LoginPassword is an ordinary in-memory property, separate from the storage-backed
        /// Password above.
        /// </summary>
        public string LoginPassword { get; set; }
        public string RALRIVELFamilyID { get; set; }


        [JsonProperty("ClientID")]
        public string ClientID
        {
            get
            {
                var storeValue = _storage.GetValue("ClientID");

                // When nothing is stored, or an empty string is stored, the getter returns a fixed
                // default client ID instead.
                if (string.IsNullOrEmpty(storeValue))
                {
                    return "110249039";
                }
                else
                {
                    return storeValue;
                }
            }

            set
            {
                _storage.SetValue(@"ClientID", value);
            }
        }

        [JsonProperty("EBTCardNumber")]
        public string EBTCardNumber
        {
            get
            {
                return _storage.GetValue(@"UserEBTCardNumber");
            }
            set
            {
                // A null assignment is stored as an empty string, so clearing the card number
                // still writes a value under the key.
                if (value != null)
                {
                    _storage.SetValue(@"UserEBTCardNumber", value);

                }
                else
                {
                    _storage.SetValue(@"UserEBTCardNumber", "");
                }
            }
        }

        /// <summary>
        /// AnalyticsFlag is not persisted and lives only as long as this instance.
        /// </summary>
        [JsonProperty("AnalyticsFlag")]
        public string AnalyticsFlag { get; set; }

        /// <summary>
        /// Storage-backed like the properties above; with no JsonProperty attribute, Newtonsoft
        /// serializes it under its own name.
        /// </summary>
        public string CardholderDate
        {
            get
            {
                return _storage.GetValue("UserCardholderDate");
            }
            set
            {
                _storage.SetValue("UserCardholderDate", value);
            }
        }

        /// <summary>
        /// Resolves the configuration and the secure storage once per instance; every
        /// storage-backed property depends on _storage being set here.
        /// </summary>
        public MobileUser()
        {
            if (string.IsNullOrEmpty(_appName))
            {
                var configuration = DependencyService.Get<IConfiguration>(DependencyFetchTarget.GlobalInstance);
                _appName = configuration.ApplicationName;
            }

            if (_storage == null)
            {
                var storage = Xamarin.Forms.DependencyService.Get<ISecureStorage>(DependencyFetchTarget.GlobalInstance);
                _storage = storage;
            }
        }

        public UserLoginType UserLoginType { get; set; }
        public string GeoAddress { get; set; }
        public string GeoAddress2 { get; set; }

        /// <summary>
        /// Builds the display form digit by digit, adding a space after each group of four. For 9-
        /// or 13-digit numbers, the last digit joins the previous group instead of starting a new
        /// one.
        /// </summary>
        public string FormatEBTCardNumber
        {
            get
            {
                string formatedCardNumber = string.Empty;

                try
                {
                    var cardNumberArray = EBTCardNumber;
                    var cardNumberArrayLength = EBTCardNumber?.Length;
                    // A null number gives a null length, and an empty one gives zero; both skip
                    // the loop and return an empty string.
                    if (cardNumberArrayLength > 0)
                    {
                        // int.Parse throws on any non-digit character; the catch below then ends
                        // formatting early.
                        var cardNumberDigits = cardNumberArray?.Select(digit => int.Parse(digit.ToString()));

                        int currentIndex = 0;
                        int currentPatternIndex = 0;
                        int patternLength = 4;
                        foreach (var digit in cardNumberDigits)
                        {
                            currentIndex++;
                            // Example with 9 digits 123456789: after eight digits the text is
                            // "1234 5678 ", then the ninth digit drops the trailing space, giving
                            // "1234 56789".
                            if (cardNumberArrayLength == 9 || cardNumberArrayLength == 13)
                            {
                                if (currentIndex == cardNumberDigits.Count())
                                {
                                    formatedCardNumber = formatedCardNumber.Substring(0, formatedCardNumber.Length - 1);
                                    formatedCardNumber += digit.ToString();
                                    break;
                                }
                            }

                            formatedCardNumber += digit.ToString();

                            // For other lengths the trailing space stays, so 16 digits give "1234
                            // 5678 9012 3456 " with a space at the end.
                            if (currentPatternIndex == (patternLength - 1))
                            {
                                formatedCardNumber += " ";
                                currentPatternIndex = 0;
                            }
                            else
                            {
                                currentPatternIndex++;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }


                // After a parse failure, this returns the groups built before the bad character.
                return formatedCardNumber;
            }



        }

        public string ResourceLink { get; set; }

        public DateTime? NextRetrieveDateTime { get; set; }

    }


}
