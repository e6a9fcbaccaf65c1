/*
 * Holds one issue entry deserialized from JSON with Newtonsoft.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class IssueType : MobileBaseDO
    {
        /// <summary>
        /// The JSON key IssueID is spelled differently from the property name.
        /// </summary>
        [JsonProperty("IssueID")]
        public int IssueId { get; set; }

        [JsonProperty("IssueDescription")]
        public string IssueDescription { get; set; }

        [JsonProperty("IssueSortOrder")]
        public int IssueSortOrder { get; set; }
    }
}
