/*
 * Wrapped message describing one lesson plus per-client fields: title, description, duration,
 * status values, slide pointers, images, assignment date, completion flag and a congratulations
 * message. NESlideDO and NEResourcesDO derive from it, so each slide or resource message also
 * carries every lesson field.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NELessonDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int LessonID;

        [MessageBodyMember(Order = 2)]
        public string Title;

        [MessageBodyMember(Order = 3)]
        public string Description;

        [MessageBodyMember(Order = 4)]
        public string Duration;

        [MessageBodyMember(Order = 5)]
        public int Status;

        [MessageBodyMember(Order = 6)]
        public int Active;

        [MessageBodyMember(Order = 7)]
        public int FirstSlideID;

        [MessageBodyMember(Order = 8)]
        public int PausedSlideID;

        /// <summary>
        /// Order jumps from 8 to 10; only relative order counts, so NextSlideID still follows
        /// PausedSlideID.
        /// </summary>
        [MessageBodyMember(Order = 10)]
        public int NextSlideID;

        [MessageBodyMember(Order = 11)]
        public int NextSlideTypeID;

        /// <summary>
        /// Image arrays start as one zero byte rather than null.
        /// </summary>
        [MessageBodyMember(Order = 12)]
        public byte[] LessonImage = new byte[1];

        [MessageBodyMember(Order = 13)]
        public int TotalSlides;

        [MessageBodyMember(Order = 14)]
        public int ClientID;

        [MessageBodyMember(Order = 15)]
        public string DateAssigned;

        [MessageBodyMember(Order = 16)]
        public int IsLessonCompleted;

        [MessageBodyMember(Order = 17)]
        public byte[] BackGroundImage = new byte[1];

        [MessageBodyMember(Order = 18)]
        public string CongratulationsMessage;

        [MessageBodyMember(Order = 19)]
        public int CurrentSlide = 1;
    }
}
