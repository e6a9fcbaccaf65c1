/*
 * Carries an address as strings plus two integer codes, GeoLocationId and AddressType; with no
 * JsonProperty attributes, Newtonsoft.Json writes each property under its own name.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class AddressFamilyInfo: MobileBaseDO
    {
        public string Token { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Zipcode { get; set; }
        public string State { get; set; }
        public string County { get; set; }
        public int GeoLocationId { get; set; }
        public int AddressType { get; set; }
    }


}
