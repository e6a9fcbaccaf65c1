/*
 * Adds an array of phone entries and both the original and new NoPhoneFlag values to the token
 * fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class PhoneFamilyInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public PhoneInputDO[] ClientPhoneList;

        [MessageBodyMember(Order = 2)]
        public int OriginalNoPhoneFlag;

        [MessageBodyMember(Order = 3)]
        public int NoPhoneFlag;
    }
}
