/*
 * Unwrapped service message describing the caller's device: login type, integer device type,
 * current and previous push tokens, OS version and model. LoginInputDO builds on it, so every
 * login and signup message here carries these fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class DeviceInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string LoginType;

        [MessageBodyMember(Order = 2)]
        public int DeviceType;

        [MessageBodyMember(Order = 3)]
        public string PushToken;

        [MessageBodyMember(Order = 4)]
        public string OldPushToken;

        [MessageBodyMember(Order = 5)]
        public string OSVersion;

        [MessageBodyMember(Order = 6)]
        public string DeviceModel;
    }
}
