/*
 * Carries an EBT card number, zip code, birth date, nickname and token as plain strings;
 * SignupInputDO has four of the same fields for the service contract.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class AddAccount : MobileBaseDO
    {
        [JsonProperty("EBTCard")]
        public string EBTCard { get; set; }

        [JsonProperty("ZipCode")]
        public string ZipCode { get; set; }

        [JsonProperty("BirthDate")]
        public string BirthDate { get; set; }

        [JsonProperty("NickName")]
        public string NickName { get; set; }

        [JsonProperty("Token")]
        public string Token { get; set; }

    }
}
