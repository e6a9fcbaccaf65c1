/*
 * Carries one nutrition-education resource or slide as read from JSON. It holds a name and link,
 * the slide content (texts, questions, audio, image, video, external), and the lesson and slide
 * IDs used to step between slides. The nested ListTexts and Questions arrays deserialize into
 * ListTextModel and QuestionModel, so their setters run while the JSON is read.
 */
using Newtonsoft.Json;
using Core;
using RALRIVEL.Extensions;
using Xamarin.Forms;
using Enums;

namespace RALRIVEL.Models.Core
{
    public class NEResourceModel : WCCModel
    {
        [JsonProperty("ResourceName")]
        public string ResourceName { get; set; }
        [JsonProperty("ResourceLink")]
        public string ResourceLink { get; set; }

        private LessonSlideType _lessonSlideType = LessonSlideType.NONE;
        /// <summary>
        /// This property is get-only and always returns NONE. The slide type as sent in the JSON is
        /// only available through SlideTypeID.
        /// </summary>
        public LessonSlideType SlideType
        {
            get
            {
                return LessonSlideType.NONE;
            }
        }
        [JsonProperty("SlideTypeID")]
        public string SlideTypeID { get; set; }
        [JsonProperty("Audio")]
        public string Audio { get; set; }
        [JsonProperty("ContentID")]
        public string ContentID { get; set; }
        [JsonProperty("ListTexts")]
        public ListTextModel[] ListTexts { get; set; }
        [JsonProperty("Image")]
        public string Image { get; set; }
        [JsonProperty("Video")]
        public string Video { get; set; }
        [JsonProperty("External")]
        public string External { get; set; }
        [JsonProperty("Questions")]
        public QuestionModel[] Questions { get; set; }
        [JsonProperty("LessonID")]
        public string LessonID { get; set; }
        [JsonProperty("Title")]
        public string Title { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("Duration")]
        public string Duration { get; set; }
        [JsonProperty("NextSlideID")]
        public string NextSlideID { get; set; }
        [JsonProperty("NextSlideTypeID")]
        public string NextSlideTypeID { get; set; }
        [JsonProperty("FirstSlideID")]
        public string FirstSlideID { get; set; }
        [JsonProperty("PausedSlideID")]
        public string PausedSlideID { get; set; }
    }
}
