/*
 * Holds an issue type's ID, type code, description and sort order, and maps each property to a
 * differently named JSON key through Newtonsoft attributes.
 */
using Newtonsoft.Json;
namespace Core
{
	public class MobileIssueType : DataObjects.MobileBaseDO
	{
        [JsonProperty("IssueID")]
        public int IssueTypeID { get; set; }
        [JsonProperty("IssueType")]
        public int IssueType { get; set; }
        [JsonProperty("IssueDescription")]
        public string IssueTypeDescription { get; set; }
        [JsonProperty("IssueSortOrder")]
        public int IssueTypeSortOrder { get; set; }
        /// <summary>
        /// Returns only the description, so it is null until that property is set.
        /// </summary>
        public override string ToString()
        {
            return IssueTypeDescription;
        }
        public MobileIssueType()
        {
        }
    }
}
