/*
 * Unwrapped entry for one participant: client id, names, gender, birth date, foster status,
 * category code and an ActionType. It has no token of its own and is the element type of
 * ParticipantListInputDO's array, which supplies the token once for all entries.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ParticipantFamilyInfoInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int ClientId;

        [MessageBodyMember(Order = 2)]
        public string FirstName;

        [MessageBodyMember(Order = 3)]
        public string LastName;

        [MessageBodyMember(Order = 4)]
        public string Mi;

        [MessageBodyMember(Order = 5)]
        public string Gender;

        [MessageBodyMember(Order = 6)]
        public string DateofBirth;

        [MessageBodyMember(Order = 7)]
        public int FosterStatus;

        [MessageBodyMember(Order = 8)]
        public string CategoryCode;

        [MessageBodyMember(Order = 9)]
        public int ActionType;
    }
}
