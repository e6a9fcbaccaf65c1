/*
 * Wrapped message for one response with its id, text and order, all strings; it has no token
 * fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NEResponseDO
    {
        [MessageBodyMember(Order = 1)]
        public string QueRespID;

        [MessageBodyMember(Order = 2)]
        public string Response;

        [MessageBodyMember(Order = 3)]
        public string ResponseOrder;
    }
}
