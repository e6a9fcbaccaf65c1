using System;
using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// User Product UPC catagory file structure
    /// </summary>
    public class MobileUPCCategory : DataObjects.MobileBaseDO
    {
        /// <summary>
        /// Gets or sets the category identifier.
        /// </summary>
        /// <value>The category identifier.</value>
        [JsonProperty("CategoryID")]
        public string CategoryID { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Convert instance to string
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString() => this.Description;
    }
}
