/*
 * Carries only the issue year and month and the benefit start and end dates, a subset of the
 * fields in Benefit, all as strings.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class BenefitList : MobileBaseDO
    {
        [JsonProperty("IssueYear")]
        public string IssueYear { get; set; }

        [JsonProperty("IssueMonth")]
        public string IssueMonth { get; set; }

        [JsonProperty("BenefitStartDate")]
        public string BenefitStartDate { get; set; }

        [JsonProperty("BenefitEndDate")]
        public string BenefitEndDate { get; set; }
    }

}
