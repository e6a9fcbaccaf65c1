/*
 * Adds a single string ClinicId to the inherited token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class FamilyClinicInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ClinicId;
    }
}
