/*
 * Adds display strings to a redemption detail: a description, a size bucket derived from Quantity,
 * and a one-line summary built from both.
 */
using DataObjects;

namespace Core
{
    public class MobileBenefitRedemptionDetails : BenefitRedemptionDetail
    {
        #region Constructors

        #endregion


        #region Properties
        public string Description => $"{UpcDescription} - {Unit}";
        public string QuantityStatus
        {
            get {
                double count;
                if (double.TryParse(Quantity, out count))
                {
                    // Thresholds are strict: 51 gives Large, 50 and 21 give Medium, 20 or less
                    // (negatives too) give Small; null or non-numeric text gives Unknown.
                    if (count > 50)
                    {
                        return "Large Quantity";
                    }

                    if (count > 20)
                    {
                        return "Medium Quantity";
                    }

                    return "Small Quantity";
                }
                return "Unknown Quantity";
            }
        }

        public string ItemSummary => $"Vendor: {VendorName}, Amount: {SettledAmount}, {Description}, Qty: {Quantity}";

        

        #endregion 
    }
}
