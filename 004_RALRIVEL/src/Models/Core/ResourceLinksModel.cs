/*
 * Defines the JSON shape of a resource link group. ResourceLinksModel maps the Id, Description,
 * SortOrder and Links keys onto differently named properties, and each entry under Links
 * deserializes into a Link.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Core;

namespace RALRIVEL.Models.Core
{
    public class ResourceLinksModel : WCCModel
    {
        private string _id;
        private string _description;
        private string _sortOrder;
        private string _resoruceLinks;

        [JsonProperty("Id")]
        public string ResoruceLinkID { get; set; }

        [JsonProperty("Description")]
        public string LinkDescription { get; set; }

        [JsonProperty("SortOrder")]
        public string LinkSortOrder { get; set; }
        [JsonProperty("Links")]
        public List<Link> ResoruceLink { get; set; }

        /// <summary>
        /// Stores the given list reference as is, without copying it.
        /// </summary>
        public ResourceLinksModel(string id,string description,string sortOrder,List<Link> link)
        {
            ResoruceLinkID = id;
            LinkDescription = description;
            LinkSortOrder = sortOrder;
            ResoruceLink = link;
        }
        public ResourceLinksModel()
        {

        }
    }
    public class Link
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string RLink { get; set; }
        /// <summary>
        /// Link keeps Id and SortOrder as int, while the group model keeps its own as strings.
        /// </summary>
        public int SortOrder { get; set; }

        public Link()
        {

        }
    }

}
