/*
 * Top level of the release-note JSON: current and minimum version strings, plus an array of groups
 * that each hold their detail entries.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class ReleaseNote : MobileBaseDO
    {
        [JsonProperty("CurrentVersionNumber")]
        public string CurrentVersionNumber { get; set; }

        [JsonProperty("MinimumVersionNumber")]
        public string MinimumVersionNumber { get; set; }

        [JsonProperty("GroupList")]
        public ReleaseGroupNotes[] GroupList { get; set; }
    }
}
