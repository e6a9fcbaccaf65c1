/*
 * Adds a clinic sequence id and ActServCode, both strings, to the inherited token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ApptInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ClinicSeqId;

        [MessageBodyMember(Order = 2)]
        public string ActServCode;
    }
}
