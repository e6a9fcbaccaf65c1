/*
 * Describes one food benefit line for JSON output: issue year and month, category codes, package
 * size, descriptions, date range, quantities, icon and content references and several flags.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class Benefit : MobileBaseDO
    {
        /// <summary>
        /// Source starts as "0", so an object built here, or read from JSON that has no Source key,
        /// holds that value instead of null.
        /// </summary>
        public Benefit()
        {
            Source = "0";
        }

        [JsonProperty("IssueYear")]
        public string IssueYear { get; set; }

        [JsonProperty("IssueMonth")]
        public string IssueMonth { get; set; }

        [JsonProperty("CategoryCode")]
        public string CategoryCode { get; set; }

        [JsonProperty("SubCategoryCode")]
        public string SubCategoryCode { get; set; }

        [JsonProperty("FoodPackageSize")]
        public string FoodPackageSize { get; set; }

        [JsonProperty("FoodDescription")]
        public string FoodDescription { get; set; }

        [JsonProperty("FoodShoppingListDescription")]
        public string FoodShoppingListDescription { get; set; }

        [JsonProperty("BenefitStartDate")]
        public string BenefitStartDate { get; set; }

        [JsonProperty("BenefitEndDate")]
        public string BenefitEndDate { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore drops IssuedQuantity from the output when it is null, so
        /// readers must treat the key as optional.
        /// </summary>
        [JsonProperty("IssuedQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public string IssuedQuantity { get; set; }

        /// <summary>
        /// RemainingQuantity is a nullable decimal; a null value is left out of the output entirely
        /// instead of being written as null, while 0 is still written.
        /// </summary>
        [JsonProperty("RemainingQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? RemainingQuantity { get; set; }

        [JsonProperty("IconImage")]
        public string IconImage { get; set; }

        [JsonProperty("ContentFile")]
        public string ContentFile { get; set; }

        [JsonProperty("CapCheckFlag")]
        public string CapCheckFlag { get; set; }

        [JsonProperty("OnStoreAPL")]
        public string OnStoreAPL { get; set; }

        [JsonProperty("OnAPL")]
        public string OnAPL { get; set; }

        [JsonProperty("Source")]
        public string Source { get; set; }
        [JsonProperty("EBTError")]
        public string EBTError { get; set; }
    }

}
