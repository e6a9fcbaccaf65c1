/*
 * Describes one appointment for JSON output: client, type, start time, clinic details, documents
 * to bring and method, with the clinic and appointment sequence numbers held as integers.
 */
using Newtonsoft.Json;

namespace DataObjects
{
    public class Appointment : MobileBaseDO
    {
        [JsonProperty("ClientName")]
        public string ClientName { get; set; }
        [JsonProperty("AppointmentType")]
        public string AppointmentType { get; set; }
        /// <summary>
        /// StartTime and ClinicSeq have no JsonProperty, but Newtonsoft.Json still writes them
        /// under their property names, so their output names follow the same pattern as the
        /// attributed members.
        /// </summary>
        public string StartTime { get; set; }
        [JsonProperty("Clinic")]
        public string Clinic { get; set; }
        public int ClinicSeq { get; set; }
        [JsonProperty("ClinicAddress")]
        public string ClinicAddress { get; set; }
        [JsonProperty("ClinicAddress2")]
        public string ClinicAddress2 { get; set; }
        [JsonProperty("ClinicPhoneNumber")]
        public string ClinicPhoneNumber { get; set; }
        [JsonProperty("AppointmentDateType")]
        public string AppointmentDateType { get; set; }
        [JsonProperty("ApptSeqId")]
        public int ApptSeqId { get; set; }
        [JsonProperty("DocsToBring")]
        public string DocsToBring { get; set; }
        [JsonProperty("AppointmentMethod")]
        public string AppointmentMethod { get; set; }
    }
}
