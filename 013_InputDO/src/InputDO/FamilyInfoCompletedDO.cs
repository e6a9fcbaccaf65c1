using System.ServiceModel;

namespace InputDO
{
    // Input structure for updating family info completed

    [MessageContract(IsWrapped = false)]
    public class FamilyInfoCompletedDO : TokenInputDO
    {
        /// <summary>
        /// An int status. It is 0 when not sent.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public int Status;
    }
}
