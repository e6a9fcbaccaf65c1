/*
 * Holds a single UPC status string, read from the JSON key UPCStatus.
 */
using Newtonsoft.Json;
namespace Core
{
    public class UPCStatusModel : WCCModel
    {
        [JsonProperty("UPCStatus")]
        public string UPCStatus
        {
            get;
            set;

        }
    }

}
