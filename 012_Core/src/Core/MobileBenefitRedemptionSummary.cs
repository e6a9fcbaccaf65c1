/*
 * Grades a redemption summary by its redeemed percentage, turns that grade into a numeric filter
 * index, and builds a one-line text summary. RedemptionStatus parses BenefitsRedeemedPct on each
 * read and FilterIndex switches on the returned word, so both must use the same spellings.
 */
using DataObjects;

namespace Core
{
    public class MobileBenefitRedemptionSummary : BenefitRedemptionSummary
    {

        #region Properties
        public string RedemptionStatus
        {
            get
            {
            double pct;
                // The text must be a bare number: 75 gives High, 74.9 and 50 give Medium, 49 gives
                // Low, while "80%" fails to parse and gives Unknown.
                if (double.TryParse(BenefitsRedeemedPct, out pct))
                {
                    if (pct >= 75)
                    {
                        return "High";
                    }
                    if (pct >= 50)
                    {
                        return "Medium";
                    }

                    return "Low";
                }
                return "Unknown";
            }
        }

        public int FilterIndex
        {
            get
            {
                // Unknown reaches default and maps to 0.
                switch (RedemptionStatus)
                {
                    case "High":
                        return 1;
                    case "Medium":
                        return 2;
                    case "Low":
                        return 3;
                    default:
                        return 0;
                }
            }
        }

        public string Summary => $"Family ID: {FamilyId}, Benefits Redeemed: {BenefitsRedeemedPct}%, Last Month Redeemed: {LastMonthRedeemed}, Fruits & Veg Redeemed: {FruitsVegRedeemedPct}%";
        #endregion 
    }
}
