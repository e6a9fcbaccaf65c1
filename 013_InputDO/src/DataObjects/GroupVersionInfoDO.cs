/*
 * WCF message contract that extends MobileBaseDO with current and minimum version strings and an
 * untyped object-array group list as body elements.
 */
using System.ServiceModel;

namespace DataObjects
{
    [MessageContract]
    public class GroupVersionInfoDO : MobileBaseDO
    {
        [MessageBodyMember]
        public string CurrentVersionNumber;
        [MessageBodyMember]
        public string MinimumVersionNumber;
        [MessageBodyMember]
        public object[] GroupList;
    }
}
