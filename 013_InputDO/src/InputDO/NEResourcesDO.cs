/*
 * Adds resource id, name and link to every lesson field inherited from NELessonDO.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NEResourcesDO : NELessonDO
    {
        [MessageBodyMember(Order = 1)]
        public int ResourceId;

        [MessageBodyMember(Order = 2)]
        public string ResourceName;

        [MessageBodyMember(Order = 3)]
        public string ResourceLink;
    }
}
