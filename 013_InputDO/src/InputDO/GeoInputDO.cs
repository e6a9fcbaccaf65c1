/*
 * Adds latitude and longitude as strings and an integer Distance to the token fields; the unit of
 * Distance is not set here.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class GeoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string Lat;

        [MessageBodyMember(Order = 2)]
        public string Lng;

        [MessageBodyMember(Order = 3)]
        public int Distance;
    }
}
