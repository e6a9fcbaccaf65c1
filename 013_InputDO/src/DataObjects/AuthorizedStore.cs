/*
 * Describes one store for JSON output: name, type, two address lines, phone, distance, coordinates
 * and three lines of opening hours, all as strings.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class AuthorizedStore: MobileBaseDO
    {
        [JsonProperty("StoreName")]
        public string StoreName { get; set; }

        [JsonProperty("StoreType")]
        public string StoreType { get; set; }

        [JsonProperty("Address1")]
        public string Address1 { get; set; }

        [JsonProperty("Address2")]
        public string Address2 { get; set; }

        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Distance, Latitude and Longitude are strings, so any numeric formatting or parsing
        /// happens wherever they are filled or read.
        /// </summary>
        [JsonProperty("Distance")]
        public string Distance { get; set; }

        [JsonProperty("Latitude")]
        public string Latitude { get; set; }

        [JsonProperty("Longitude")]
        public string Longitude { get; set; }

        [JsonProperty("OperationHours1")]
        public string OperationHours1 { get; set; }

        [JsonProperty("OperationHours2")]
        public string OperationHours2 { get; set; }

        [JsonProperty("OperationHours3")]
        public string OperationHours3 { get; set; }

        /// <summary>
        /// FilterIndex has no JsonProperty; it is still serialized under its own name.
        /// </summary>
        public string FilterIndex { get; set; }
    }

}
