/*
 * Wrapped message adding a page number, a notification id and notification text to the token
 * fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NotificationDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int Page;

        [MessageBodyMember(Order = 2)]
        public int NotificationId;

        [MessageBodyMember(Order = 3)]
        public string Notification;
    }
}
