/*
 * Adds the old and new password strings to the token fields; neither is checked in this class.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ChangePasswordInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string OldPassword;

        [MessageBodyMember(Order = 2)]
        public string NewPassword;
    }
}
