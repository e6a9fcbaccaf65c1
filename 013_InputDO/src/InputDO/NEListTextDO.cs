/*
 * Wrapped message for one list text entry with its type id, a SlideInternalSecs interval and an
 * image that starts as a single zero byte; it has no token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NEListTextDO
    {
        [MessageBodyMember(Order = 1)]
        public string ListText;

        [MessageBodyMember(Order = 2)]
        public string TextTypeID;

        [MessageBodyMember(Order = 3)]
        public int SlideInternalSecs;

        [MessageBodyMember(Order = 4)]
        public byte[] ListTextImage = new byte[1];
    }
}
