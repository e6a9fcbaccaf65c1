/*
 * Adds ParamName to BaseInputDO, so it has no user Token.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class SParamInputDO: BaseInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ParamName;
    }
}
