/*
 * Plain data object for JSON. Each JsonProperty attribute maps a JSON key of the same name onto
 * its property when Newtonsoft.Json serializes or deserializes it.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace RALRIVEL.ViewModels
{
    public class PermissionsPageViewModel
    {


        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Location")]
        public string Location { get; set; }

        [JsonProperty("Details")]
        public string Details { get; set; }

        /// <summary>
        /// Deserialized into a Uri, so the JSON value has to be a valid URI string.
        /// </summary>
        [JsonProperty("Image")]
        public Uri Image { get; set; }

        /// <summary>
        /// Declared as a 64-bit long.
        /// </summary>
        [JsonProperty("Population")]
        public long Population { get; set; }

        [JsonProperty("Latitude")]
        public double Latitude { get; set; }

        [JsonProperty("Longitude")]
        public double Longitude { get; set; }
    }
}
