/*
 * Deserializes a social-media sign-in profile from JSON. It accepts both underscored and
 * run-together spellings for given and family names, plus a separate first/last name pair, each
 * into its own property. Profile and Id share one value: Profile reads Id and writes Id with a
 * prefix removed.
 */
using Newtonsoft.Json;
using DraviRia.ServiceModels;


namespace Core
{
    [JsonObject]
    public class MobileSocialMediaUser : WCCModel
    {
        [JsonProperty("profile")]
        public string Profile
        {
            // Serializing therefore writes the same bare id under "profile" and "id", and on
            // reading, whichever of the two keys comes later in the JSON sets Id.
            get { return Id; }
            // Strips a profile URL prefix to leave a bare id; a null value sets a null id.
            set { Id = value == null ? null : value.Replace("https://plus.google.com/", ""); }
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("verified_email")]
        public bool VerifiedEmail { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("givenname")]
        public string GivenName2 { get; set; }

        [JsonProperty("given_name")]
        public string GivenName { get; set; }

        [JsonProperty("familyname")]
        public string FamilyName2 { get; set; }

        [JsonProperty("family_name")]
        public string FamilyName { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("picture")]
        public string Picture { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }
    }
}
