/*
 * Unwrapped service message carrying the token fields plus two address lines, city and integer
 * GeoLocationId and AddressType; unlike AddressFamilyInfo it has no zip code, state or county.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class AddressFamilyInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string Address1;

        [MessageBodyMember(Order = 2)]
        public string Address2;

        [MessageBodyMember(Order = 3)]
        public string City;

        [MessageBodyMember(Order = 4)]
        public int GeoLocationId;

        [MessageBodyMember(Order = 5)]
        public int AddressType;
    }
}
