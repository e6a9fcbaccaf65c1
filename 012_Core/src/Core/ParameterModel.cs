/*
 * Name and value pair of strings, mapped to the JSON keys SParamName and SParamValue through
 * Newtonsoft attributes.
 */
using Newtonsoft.Json;
namespace Core
{
    public class ParameterModel : WCCModel
    {
        [JsonProperty("SParamName")]
        public string SParamName
        {
            get;
            set;

        }


        [JsonProperty("SParamValue")]
        public string SParamValue
        {
            get;
            set;
        }
    }
}
