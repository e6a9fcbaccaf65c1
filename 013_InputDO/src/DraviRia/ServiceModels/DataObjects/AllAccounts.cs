/*
 * Adds only a Token string, written to JSON as Token.
 */
using DataObjects;
using Newtonsoft.Json;

namespace DraviRia.ServiceModels.DataObjects
{
    public class AllAccounts : MobileBaseDO
    {
        [JsonProperty("Token")]
        public string Token { get; set; }
    }

}
