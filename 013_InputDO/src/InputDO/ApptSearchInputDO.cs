/*
 * Adds a clinic id, string start and end times and an integer DayType to the token fields for an
 * appointment search.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ApptSearchInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ClinicId;

        [MessageBodyMember(Order = 2)]
        public string StartTime;

        [MessageBodyMember(Order = 3)]
        public string EndTime;

        [MessageBodyMember(Order = 4)]
        public int DayType;
    }
}
