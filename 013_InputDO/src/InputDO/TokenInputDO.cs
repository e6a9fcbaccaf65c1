/*
 * Adds a user Token and EffDateCode to BaseInputDO; most input messages here derive from it.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class TokenInputDO : BaseInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string Token;

        [MessageBodyMember(Order = 2)]
        public string EffDateCode;
    }
}
