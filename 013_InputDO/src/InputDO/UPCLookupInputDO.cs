/*
 * Adds a single UPC string to the inherited token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class UPCLookupInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string UPC;
    }
}
