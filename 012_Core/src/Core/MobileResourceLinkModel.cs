/*
 * Maps a resource link's JSON keys to properties, renaming "Id" to ID and "Link" to ResourceLink.
 */
using Newtonsoft.Json;
using DraviRia.ServiceModels;
using DataObjects;


namespace Core
{
    public class MobileResourceLinkModel : MobileBaseDO
    {
        [JsonProperty("Id")]
        public string ID { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Kept as text, so ordering on it as strings puts "10" before "2".
        /// </summary>
        [JsonProperty("SortOrder")]
        public string SortOrder { get; set; }

        [JsonProperty("Link")]
        public string ResourceLink { get; set; }
    }
}
