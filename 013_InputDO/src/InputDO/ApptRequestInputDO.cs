/*
 * Unwrapped service message for an appointment request: integer client id, clinic, time window,
 * preferred time, category code and a free-text note.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ApptRequestInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int ClientId;

        [MessageBodyMember(Order = 2)]
        public string ClinicId;

        [MessageBodyMember(Order = 3)]
        public string StartTime;

        [MessageBodyMember(Order = 4)]
        public string EndTime;

        /// <summary>
        /// All times here are strings; the contract applies no date format to them.
        /// </summary>
        [MessageBodyMember(Order = 5)]
        public string PreferredTime;

        [MessageBodyMember(Order = 6)]
        public string CategoryCode;

        [MessageBodyMember(Order = 7)]
        public string Note;
    }
}
