/*
 * Carries the token fields once plus an array of participant entries.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ParticipantListInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public ParticipantFamilyInfoInputDO[] ParticipantList;
    }
}
