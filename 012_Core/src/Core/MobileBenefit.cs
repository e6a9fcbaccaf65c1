/*
 * Extends a benefit record with values derived for display. The start and end dates are cut to
 * their first space-separated token, and the icon and content-page names are filled in lazily from
 * the category and descriptions when none were supplied. MyColor is the only property that raises
 * PropertyChanged, and it does so only when its value actually changes. The parameterized
 * constructor runs every value through the same setters that JSON uses and parses the remaining
 * quantity as a decimal.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
 using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Core
{
    public class MobileBenefit : DataObjects.Benefit
    {
        /// <summary>
        /// Default highlight color name until a different value is assigned.
        /// </summary>
        private string mycolor = "LightGray";
        private string _appointmentClientName;
        private string _appointmentStartDate;
        private string _appointmentEndDate;
        private string _iconImage;
        private string _contentFile;
        private string _onAPL;
        public string MyColor
        {
            get { return mycolor; }
            set
            {
                if (mycolor != value)
                {
                    mycolor = value;
                    // Call OnPropertyChanged whenever the property is updated
                    OnPropertyChanged("MyColor");
                }
            }
        }

        /// <summary>
        /// Null JSON values are skipped, so the setter never sees them during deserialization.
        /// </summary>
        [JsonProperty("BenefitStartDate", NullValueHandling = NullValueHandling.Ignore)]
        public string BenefitStartDate
        {
            get
            {
                return _appointmentStartDate;
            }
            set
            {
                // Keeps only the text before the first space. A null value becomes an empty string
                // through the interpolation.
                _appointmentStartDate = $"{value?.Split(' ').ElementAtOrDefault(0)}";


            }
        }


        [JsonProperty("BenefitEndDate", NullValueHandling = NullValueHandling.Ignore)]
        public string BenefitEndDate
        {
            get
            {
                return _appointmentEndDate;
            }
            set
            {
                _appointmentEndDate = $"{value?.Split(' ').ElementAtOrDefault(0)}";


            }
        }


        [JsonProperty("IconImage")]
        public string IconImage
        {
            get
            {
                // The default is written back to the field, so after the first read the property
                // keeps returning and serializing it.
                if (string.IsNullOrEmpty(_iconImage))
                {
                    _iconImage = "benefit_00.png";
                }


                return _iconImage;
            }
            set
            {
                _iconImage = value;
            }
        }

        [JsonProperty("ContentFile")]
        public string ContentFile
        {
            get
            {
                if (string.IsNullOrEmpty(_contentFile))
                {
                    // Built once and then cached. With an empty shopping-list description,
                    // FoodDescription "Milk" and CategoryCode "02", this gives
                    // content_00.html?buytext=Milk&image=benefit_02.png. Later changes to those
                    // three properties do not rebuild it.
                    _contentFile = "content_00.html?" +
                        (string.IsNullOrEmpty(FoodShoppingListDescription) ? "" : "title=" + Uri.EscapeDataString(FoodShoppingListDescription) + "&") +
                        (string.IsNullOrEmpty(FoodDescription) ? "" : "buytext=" + Uri.EscapeDataString(FoodDescription) + "&") +
                        "image=benefit_" + (string.IsNullOrEmpty(CategoryCode) ? "00" : CategoryCode) + ".png";
                }


                return _contentFile;
            }
            set
            {
                _contentFile = value;
            }
        }

        public string RemainingQuantityString
        {
            get
            {
                // A null remaining quantity is shown as 0.
                return $"{RemainingQuantity.GetValueOrDefault()}";
            }
        }
        [JsonProperty("OnAPL")]
        public string OnAPL
        {
            get
            {
                return this._onAPL;
            }
            set
            {
                this._onAPL = value;
            }
        }



        public MobileBenefit(string issueYear, string issueMonth, string categoryCode, string subCategoryCode, string foodPackageSize, string foodDescription,
            string foodShoppingListDescription, string benefitStartDate, string benefitEndDate, string issuedQuantity, string remainingQuantity, string onapl)
        {
            IssueYear = issueYear;
            IssueMonth = issueMonth;
            CategoryCode = categoryCode;
            SubCategoryCode = subCategoryCode;
            FoodPackageSize = foodPackageSize;
            FoodDescription = foodDescription;
            FoodShoppingListDescription = foodShoppingListDescription;
            BenefitStartDate = benefitStartDate;
            BenefitEndDate = benefitEndDate;
            IssuedQuantity = issuedQuantity;
            // decimal.Parse uses the current culture and throws on null or non-numeric text.
            RemainingQuantity = decimal.Parse(remainingQuantity);
            OnAPL = onapl;
        }


        public MobileBenefit()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
