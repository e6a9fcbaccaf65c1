/*
 * One release-note detail line with device type, version and date, read from JSON as given.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class ReleaseNoteGroupDetails : MobileBaseDO
    {
        /// <summary>
        /// Bound to the JSON key DetailDesc, not to the property name.
        /// </summary>
        [JsonProperty("DetailDesc")]
        public string DetailsDescription { get; set; }

        [JsonProperty("DeviceType")]
        public int DeviceType { get; set; }

        [JsonProperty("VersionNumber")]
        public string VersionNumber { get; set; }

        [JsonProperty("ReleaseDate")]
        public string ReleaseDate { get; set; }
    }
}
