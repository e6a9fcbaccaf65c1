using System;
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;

namespace RALRIVEL.Models.Core
{
    /// <summary>
    /// Resource link group as the web service sends it; the JsonProperty names are the wire names,
    /// not the property names.
    /// </summary>
    public class ResourceLinksModel : WCCModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RALRIVEL.Models.Core.ResourceLinksModel"/> class.
        /// </summary>
        public ResourceLinksModel(string id, string description, string sortOrder, List<Link> link)
        {
            // The property names are spelled as they appear and are referenced elsewhere under
            // that spelling.
            ResoruceLinkID = id;
            LinkDescription = description;
            LinkSortOrder = sortOrder;
            ResoruceLink = link;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RALRIVEL.Models.Core.ResourceLinksModel"/> class.
        /// </summary>
        public ResourceLinksModel()
        {
        }

        /// <summary>
        /// Gets or sets the resource link ID.
        /// </summary>
        /// <value>The resource link ID.</value>
        [JsonProperty("Id")]
        public String ResoruceLinkID { get; set; }

        /// <summary>
        /// The private backing fields in this class are never read; the auto-properties keep their
        /// own storage.
        /// </summary>
        private String _id;

        /// <summary>
        /// Gets or sets the link description.
        /// </summary>
        /// <value>The link description.</value>
        [JsonProperty("Description")]
        public String LinkDescription { get; set; }

        private String _description;

        /// <summary>
        /// Gets or sets the link sort order.
        /// </summary>
        /// <value>The link sort order.</value>
        [JsonProperty("SortOrder")]
        public String LinkSortOrder { get; set; }

        private String _sortOrder;

        [JsonProperty("Links")]
        public List<Link> ResoruceLink { get; set; }

        private String _resoruceLinks;
    }

    /// <summary>
    /// One link in a group; its Id and SortOrder are numeric, unlike those of the group.
    /// </summary>
    public class Link
    {
        public int Id { get; set; }
        public string Description { get; set; }

        public string RLink { get; set; }
        public int SortOrder { get; set; }
    }
}
