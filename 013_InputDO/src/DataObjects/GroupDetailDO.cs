/*
 * WCF message contract of four body elements; the version number and release date are plain
 * strings and are not parsed or checked here.
 */
using System.ServiceModel;

namespace DataObjects
{
    [MessageContract]
    public class GroupDetailDO
    {
        [MessageBodyMember]
        public string DetailDesc;
        [MessageBodyMember]
        public int DeviceType;
        [MessageBodyMember]
        public string VersionNumber;
        [MessageBodyMember]
        public string ReleaseDate;
    }
}
