using Newtonsoft.Json;
namespace Core
{
	/// <summary>
	/// Response to an authentication request against the RALRIVEL Health API.
    /// </summary>
    public class MobileRALRIVELHealthResponse : DataObjects.MobileBaseDO
    {
        /// <summary>
        /// Gets or sets the token returned for an authentication request.
        /// </summary>
        /// <value>The token.</value>
        [JsonProperty("Token")]
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the private key assigned to the peer access account.
        /// </summary>
        /// <value>The private key.</value>
        [JsonProperty("PrivateKey")]
        public string PrivateKey { get; set; }
    }
}
