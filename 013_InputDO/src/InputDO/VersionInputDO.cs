/*
 * WCF request message contract that extends TokenInputDO with minimum and maximum version strings
 * and an integer device type as body elements.
 */
using DataObjects;
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class VersionInputDO : TokenInputDO
    {
        [MessageBodyMember]
        public string MinVersionNumber;
        [MessageBodyMember]
        public string MaxVersionNumber;
        [MessageBodyMember]
        public int DeviceType;
    }
}
