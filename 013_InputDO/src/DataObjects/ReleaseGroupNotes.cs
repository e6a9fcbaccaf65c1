/*
 * Groups release-note detail entries under one numeric group key when read from JSON.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class ReleaseGroupNotes : MobileBaseDO
    {
        [JsonProperty("DetailGroup")]
        public int DetailGroup { get; set; }

        [JsonProperty("GroupDetails")]
        public ReleaseNoteGroupDetails[] GroupDetails { get; set; }
    }
}
