/*
 * WCF message contract whose integer and untyped object-array fields each serialize as a SOAP body
 * element.
 */
using System.ServiceModel;

namespace DataObjects
{
    [MessageContract]
    public class GroupDO
    {
        [MessageBodyMember]
        public int DetailGroup;
        [MessageBodyMember]
        public object[] GroupDetails;
    }
}
