/*
 * Unwrapped service message for the household head's first, last and middle-initial names, email
 * and birth date; BasicFamilyInfo adds household and clinic data this message does not carry.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class BasicFamilyInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string HouseholdHeadFirstName;

        [MessageBodyMember(Order = 2)]
        public string HouseholdHeadLastName;

        [MessageBodyMember(Order = 3)]
        public string HouseholdHeadMi;

        [MessageBodyMember(Order = 4)]
        public string Email;

        [MessageBodyMember(Order = 5)]
        public string DateofBirth;
    }
}
