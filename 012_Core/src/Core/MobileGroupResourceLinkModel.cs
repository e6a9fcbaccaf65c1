using System.Collections.Generic;
using Newtonsoft.Json;
using DataObjects;


namespace Core
{
    /// <summary>
    /// A group of resource links as the GetResourceLinks request returns it: the group's title,
    /// its place in the list and the links it holds.
    /// </summary>
    public class MobileGroupResourceLinkModel : MobileBaseDO
    {
        [JsonProperty("Id")]
        public string ID { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Numeric, so groups sort by number rather than by text.
        /// </summary>
        [JsonProperty("SortOrder")]
        public int SortOrder { get; set; }

        [JsonProperty("Links")]
        public List<MobileResourceLinkModel> ResourceLinks { get; set; } = new List<MobileResourceLinkModel>();
    }
}
