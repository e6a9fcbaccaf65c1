/*
 * Wrapped message for one slide on top of all NELessonDO fields: ids, description, file names for
 * audio, image and video, list texts, questions, the media bytes and the client's response.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class NESlideDO : NELessonDO
    {
        [MessageBodyMember(Order = 1)]
        public int SlideID;

        [MessageBodyMember(Order = 2)]
        public string SlideDescription;

        [MessageBodyMember(Order = 3)]
        public int SlideTypeID;

        [MessageBodyMember(Order = 4)]
        public string AudioFileName;

        [MessageBodyMember(Order = 5)]
        public int ContentID;

        [MessageBodyMember(Order = 6)]
        public string ImageFileName;

        [MessageBodyMember(Order = 7)]
        public string VideoFileName;

        [MessageBodyMember(Order = 8)]
        public string External;

        /// <summary>
        /// ListTexts and Questions are object arrays, so the contract does not tie them to
        /// NEListTextDO or NEQuestionDO.
        /// </summary>
        [MessageBodyMember(Order = 9)]
        public object[] ListTexts;

        [MessageBodyMember(Order = 10)]
        public object[] Questions;

        /// <summary>
        /// Media arrays start as one zero byte, as in NELessonDO.
        /// </summary>
        [MessageBodyMember(Order = 11)]
        public byte[] Audio = new byte[1];

        [MessageBodyMember(Order = 12)]
        public byte[] Image = new byte[1];

        [MessageBodyMember(Order = 13)]
        public byte[] Video = new byte[1];

        [MessageBodyMember(Order = 14)]
        public string ClientResponse;

        [MessageBodyMember(Order = 15)]
        public int HasBackGroundImage;
    }
}
