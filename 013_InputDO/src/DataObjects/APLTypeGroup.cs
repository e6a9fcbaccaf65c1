/*
 * Carries a group code, its description and a PrevSelect string; each JSON name matches its
 * property name.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class APLTypeGroup : MobileBaseDO
    {
        [JsonProperty("GroupCode")]
        public string GroupCode { get; set; }
        [JsonProperty("GroupCodeDescription")]
        public string GroupCodeDescription { get; set; }
        [JsonProperty("PrevSelect")]
        public string PrevSelect { get; set; }
    }
}
