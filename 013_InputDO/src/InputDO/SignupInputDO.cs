/*
 * Adds EBT card, zip code, birth date, nickname and an old EBT card to the login, device and token
 * fields from LoginInputDO.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class SignupInputDO : LoginInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string EBTCard;

        [MessageBodyMember(Order = 2)]
        public string ZipCode;

        [MessageBodyMember(Order = 3)]
        public string BirthDate;

        [MessageBodyMember(Order = 4)]
        public string NickName;

        [MessageBodyMember(Order = 5)]
        public string OldEBTCard;
    }
}
