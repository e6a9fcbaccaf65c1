/*
 * Wrapped message for one question with its order, dependency ids and responses; ids and order are
 * strings, and Responses is an untyped object array, so nothing here fixes its element type.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NEQuestionDO
    {
        [MessageBodyMember(Order = 1)]
        public string QueID;

        [MessageBodyMember(Order = 2)]
        public string Question;

        [MessageBodyMember(Order = 3)]
        public string QuestionOrder;

        [MessageBodyMember(Order = 4)]
        public string DepQueID;

        [MessageBodyMember(Order = 5)]
        public string DepQueRespID;

        [MessageBodyMember(Order = 6)]
        public object[] Responses;
    }
}
