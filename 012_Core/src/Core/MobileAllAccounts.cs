using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// One EBT card of the signed-in family, as the AllAccounts and SelectAccount requests return
    /// it. Verify and Defaultcard arrive as the strings "1" or "0", and callers compare them as
    /// strings.
    /// </summary>
    public class MobileAllAccounts : DraviRia.ServiceModels.DataObjects.AllAccounts
    {
        [JsonProperty("EBTCard")]
        public string EBTCard { get; set; }

        [JsonProperty("NickName")]
        public string NickName { get; set; }

        /// <summary>
        /// "1" when the card has been verified, "0" when not.
        /// </summary>
        [JsonProperty("Verify")]
        public string Verify { get; set; }

        /// <summary>
        /// "1" for the family's default card, "0" for the others.
        /// </summary>
        [JsonProperty("Defaultcard")]
        public string Defaultcard { get; set; }

        /// <summary>
        /// Position of the card in the list, set by the app after the reply; not sent by the
        /// server.
        /// </summary>
        [JsonIgnore]
        public int Tag { get; set; }
    }
}
