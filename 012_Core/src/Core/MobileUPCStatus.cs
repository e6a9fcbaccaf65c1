/*
 * Carries a single UPC status string read from the JSON "UPCStatus" key.
 */
using DraviRia.ServiceModels;
using Newtonsoft.Json;

namespace Core
{
    public class MobileUPCStatus : WCCModel
    {
        [JsonProperty("UPCStatus")]
        public string UPCStatus { get; set; }
    }
}
