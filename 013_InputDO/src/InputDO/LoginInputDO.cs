/*
 * Adds login email, login id and password to the device fields from DeviceInputDO, which in turn
 * carry the token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class LoginInputDO : DeviceInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string LoginEmail;

        [MessageBodyMember(Order = 2)]
        public string LoginID;

        [MessageBodyMember(Order = 3)]
        public string LoginPassword;
    }
}
