/*
 * Unwrapped service message for creating an appointment: clinic, start and end times as strings,
 * staff member, CDCldCldId and an appointment sequence, alongside the inherited token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ApptCreateInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ClinicId;

        [MessageBodyMember(Order = 2)]
        public string StartTime;

        [MessageBodyMember(Order = 3)]
        public string EndTime;

        [MessageBodyMember(Order = 4)]
        public int StaffMemberId;

        [MessageBodyMember(Order = 5)]
        public string CDCldCldId;

        [MessageBodyMember(Order = 6)]
        public int ApptSeq;
    }
}
