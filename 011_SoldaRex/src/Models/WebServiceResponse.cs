/*
 * Json.NET mapping for a service reply: a status string with an untyped result array, and a
 * message record with an error ID.
 */
using Newtonsoft.Json;

namespace SoldaRex.Models
{
    public class WebServiceResponse
    {
        [JsonProperty("Status")]
        public string Status { get; set; }

        [JsonProperty("ServiceResponse")]
        public object[] ServiceResponseList { get; set; }
    }

    public class ResponseMessages
    {
        [JsonProperty("ReturnData")]
        public string ReturnData { get => Message; set => Message = value; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("ErrorID")]
        public string ErrorID { get; set; }
    }
}
