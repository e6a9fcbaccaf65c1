/*
 * Adds an integer document id and an integer family id to the token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class PrintDocInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int DocId;

        [MessageBodyMember(Order = 2)]
        public int FamilyId;
    }
}
