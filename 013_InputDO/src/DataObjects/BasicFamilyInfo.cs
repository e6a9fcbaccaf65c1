/*
 * Carries the household head's names, email, birth date, a NutrEdCompleteBy value and clinic
 * contact details, with a token, for JSON exchange.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class BasicFamilyInfo: MobileBaseDO
    {
        /// <summary>
        /// Token has no attribute and is written under its own name like the other members.
        /// </summary>
        public string Token { get; set; }

        [JsonProperty("HouseholdId")]
        public string HouseholdId { get; set; }

        [JsonProperty("HouseholdHeadFirstName")]
        public string HouseholdHeadFirstName { get; set; }

        [JsonProperty("HouseholdHeadLastName")]
        public string HouseholdHeadLastName { get; set; }
        [JsonProperty("HouseholdHeadMi")]
        public string HouseholdHeadMi { get; set; }
        [JsonProperty("Email")]
        public string Email { get; set; }
        /// <summary>
        /// DateofBirth is a string, so this class enforces no date format; the lowercase o in the
        /// name is also the JSON name.
        /// </summary>
        [JsonProperty("DateofBirth")]
        public string DateofBirth { get; set; }
        [JsonProperty("NutrEdCompleteBy")]
        public string NutrEdCompleteBy { get; set; }
        [JsonProperty("Clinic")]
        public string Clinic { get; set; }
        [JsonProperty("ClinicAddress")]
        public string ClinicAddress { get; set; }
        [JsonProperty("ClinicAddress2")]
        public string ClinicAddress2 { get; set; }
        [JsonProperty("ClinicPhoneNumber")]
        public string ClinicPhoneNumber { get; set; }
    }

}
