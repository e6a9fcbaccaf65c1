using System;
using Newtonsoft.Json;
namespace Core
{
	/// <summary>
	/// User Product UPC doctype file structure
    /// </summary>
    public class MobileUploadDocType : DataObjects.MobileBaseDO
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Core.MobileUploadDocType"/> class.
        /// </summary>
        /// <param name="docID">Document ID</param>
        /// <param name="docType">Document type</param>
        /// <param name="description">Description</param>
        public MobileUploadDocType(string docID, string docType, string description)
        {
            // Values are stored exactly as passed, with no checks, so null or empty strings are
            // accepted and serialize unchanged under their JSON property names.
            this.DocID = docID;
            // DocType is also what ToString returns, so a view that shows this object through
            // ToString displays this value; a null here makes ToString return null rather than the
            // description.
            this.DocType = docType;
            this.Description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MobileUploadDocType"/> class.
        /// </summary>
        public MobileUploadDocType()
        {
        }

        /// <summary>
        /// Gets or sets the document identifier.
        /// </summary>
        /// <value>The document identifier.</value>
        [JsonProperty("DocID")]
        public string DocID { get; set; }

        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        /// <value>The type of the document.</value>
        [JsonProperty("DocType")]
        public string DocType { get; set; }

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
        public override string ToString() => this.DocType;
    }
}
