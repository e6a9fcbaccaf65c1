/*
 * Adds one integer SlideID to the token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NESlideIDDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int SlideID;
    }
}
