/*
 * One answer option for a question: ID, text and order come from JSON, with QueRespID mapped to
 * QuestionResponseID. IsSelected and Index carry no JsonProperty attribute.
 */
using System;
using Newtonsoft.Json;
namespace Core
{
    public class ResponseModel : WCCModel
    {
        [JsonProperty("QueRespID")]
        public string QuestionResponseID
        {
            get;
            set;

        }


        [JsonProperty("Response")]
        public string Response
        {
            get;
            set;

        }

        [JsonProperty("ResponseOrder")]
        public string ResponseOrder
        {
            get;
            set;
        }

        public bool IsSelected { get; set; }

        public int Index { get; set; }
    }
}
