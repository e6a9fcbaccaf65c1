/*
 * Unwrapped entry for one phone number with no token, the element type of PhoneFamilyInfoInputDO's
 * array. It holds both the original and the new number, plus integer type, text-message, action,
 * no-call and preferred values and a comment.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class PhoneInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string OriginalPhoneNumber;

        [MessageBodyMember(Order = 2)]
        public string PhoneNumber;

        [MessageBodyMember(Order = 3)]
        public int PhoneType;

        [MessageBodyMember(Order = 4)]
        public int ReceiveTextMessage;

        [MessageBodyMember(Order = 5)]
        public int ActionType;

        [MessageBodyMember(Order = 6)]
        public string Comment;

        [MessageBodyMember(Order = 7)]
        public int NoCallFlag;

        [MessageBodyMember(Order = 8)]
        public int PreferredFlag;
    }
}
