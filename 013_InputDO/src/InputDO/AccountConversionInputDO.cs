/*
 * Unwrapped service message with the inherited token fields plus EBT card, family id and birth
 * date as body parts in that order.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class AccountConversionInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string EBTCard;

        [MessageBodyMember(Order = 2)]
        public string FamilyID;

        [MessageBodyMember(Order = 3)]
        public string BirthDate;
    }
}
