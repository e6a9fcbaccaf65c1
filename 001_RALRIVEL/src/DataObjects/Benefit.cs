/*
 * Holds one benefit record as plain string properties that carry the same names as the public
 * fields of Core.MobileBenefit. The UPC scan view model reads them by casting the first
 * MobileBenefit of a lookup response to this type.
 */
namespace DataObjects
{

    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://tempuri.org/PortableDataObjects.xsd")]
    public partial class Benefit : DataObject
    {
        /// <remarks/>
        public string AllowCashValueRedemption
        {
            get;
            set;
        }
        /// <remarks/>
        public string ParticipantFamilyID
        {
            get;
            set;
        }
        /// <remarks/>
        public string CashValueBenefit
        {
            get;
            set;
        }
        /// <remarks/>
        public string CashValueRedemptionAmount
        {
            get;
            set;
        }
        /// <remarks/>
        public string CashValueRedemptionMessage
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodPackageGroupCode
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodPackageCode
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodDescription
        {
            // Copied unchanged into the view model's FoodDescription for every non-null lookup
            // response.
            get;
            set;
        }
        /// <remarks/>
        public string FoodShoppingListDescription
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodPackageSize
        {
            // The exact value "$$$" makes the view model format both quantities as dollar amounts.
            // Any other value is appended after the number as its unit, so "2" with "LB" is shown
            // as "2 LB".
            get;
            set;
        }
        /// <remarks/>
        public string FoodBrand
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodGTIN
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitMessageTitle
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitMessageText
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitMessageURL
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitPrefAffCode
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitStartDate
        {
            // Null or empty means the item is approved but no benefit applies. The view model then
            // shows "-" as the start date and "0" as the remaining quantity, and hides the food
            // balance.
            get;
            set;
        }
        /// <remarks/>
        public string BenefitEndDate
        {
            get;
            set;
        }
        /// <remarks/>
        public string BenefitStatus
        {
            get;
            set;
        }
        /// <summary>
        /// Tested by the zero-balance pattern and by its decimal suffix. A whole-number text such
        /// as "4.00" is shown by its part before the dot.
        /// </summary>
        public string RemainingQuantityString
        {
            get;
            set;
        }
        /// <remarks/>
        public string RemainingQuantity
        {
            // Read only for values with one or more decimal digits, after the suffix test on
            // RemainingQuantityString has chosen that case, so both should hold the same number.
            get;
            set;
        }
        /// <remarks/>
        public string IssuedQuantity
        {
            // Must be non-null whenever BenefitStartDate is set, because the view model calls
            // EndsWith and Contains on it.
            get;
            set;
        }
        /// <remarks/>
        public string IconImage
        {
            // Passed straight to the view model's BenefitItemImageURL.
            get;
            set;
        }
        /// <remarks/>
        public string BenefitSuspendedFlag
        {
            get;
            set;
        }
        /// <remarks/>
        public string FoodBalanceSkipFlag
        {
            get;
            set;
        }
        /// <remarks/>
        public string AutoApproveFlag
        {
            get;
            set;
        }
        /// <remarks/>
        public string VariableItemFlag
        {
            get;
            set;
        }
        /// <remarks/>
        public string ShoppablePackageSize
        {
            get;
            set;
        }
        /// <remarks/>
        public string MaximumRemainingQuantity
        {
            get;
            set;
        }
        /// <remarks/>
        public string MinimumRemainingQuantity
        {
            get;
            set;
        }
        /// <remarks/>
        public string CapCheckFlag
        {
            // Only the exact value "Y" replaces the remaining amount with the configured cap-check
            // sentence.
            get;
            set;
        }

    }
}
