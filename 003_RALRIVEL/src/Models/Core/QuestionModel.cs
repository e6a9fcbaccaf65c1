/*
 * Holds one question with its possible responses. The abbreviated JSON keys QueID, DepQueID and
 * DepQueRespID map to the longer property names.
 */
using Core;
using Newtonsoft.Json;
using System;

namespace RALRIVEL.Models.Core
{
    [Serializable]
    public class QuestionModel : WCCModel
    {
        [JsonProperty("QueID")]
        public string QuestionID { get; set; }
        [JsonProperty("Question")]
        public string Question { get; set; }
        [JsonProperty("QuestionOrder")]
        public string QuestionOrder { get; set; }
        /// <summary>
        /// Together with DependentQuestionResponseID, this names another question and one of its
        /// responses by ID.
        /// </summary>
        [JsonProperty("DepQueID")]
        public string DependentQuestionID { get; set; }
        [JsonProperty("DepQueRespID")]
        public string DependentQuestionResponseID { get; set; }
        [JsonProperty("Responses")]
        public ResponseModel[] Responses { get; set; }
        int _Index;
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }
    }
}
