/*
 * Adds one string ApptSeqId; Appointment exposes the same name as an int.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class CancelApptInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ApptSeqId;
    }
}
