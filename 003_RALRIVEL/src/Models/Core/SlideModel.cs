using System;
using Newtonsoft.Json;
using Core;
using Enums;
using RALRIVEL.Models.Core;

namespace RALRIVEL.Models.Core
{
    /// <summary>
    /// Lesson slide as the service returns it. Most of the fields hold strings in the form the
    /// service sends them.
    /// </summary>
    public class SlideModel : WCCModel
    {
        /// <summary>
        /// Gets or sets the slide I.
        /// </summary>
        /// <value>The slide I.</value>
        [JsonProperty("CurrentSlide")]
        public string SlideID { get; set; }

        /// <summary>
        /// Gets or sets the slide description.
        /// </summary>
        /// <value>The slide description.</value>
        [JsonProperty("SlideDescription")]
        public string SlideDescription { get; set; }

        /// <summary>
        /// Maps the text of SlideTypeID onto a known slide type by comparing it with each type's
        /// Value written as a string. Any text that does not match gives NONE. A null SlideTypeID
        /// throws, because Equals is called on it.
        /// </summary>
        public LessonSlideType SlideType
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so the service must send exactly
                // the same digits.
                if (SlideTypeID.Equals(LessonSlideType.LISTITEMSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.LISTITEMSLIDETYPE;
                }

                if (SlideTypeID.Equals(LessonSlideType.IMAGESLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.IMAGESLIDETYPE;
                }

                if (SlideTypeID.Equals(LessonSlideType.VIDEOSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.VIDEOSLIDETYPE;
                }

                if (SlideTypeID.Equals(LessonSlideType.QASLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.QASLIDETYPE;
                }

                if (SlideTypeID.Equals(LessonSlideType.EXTERNALLINKSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.EXTERNALLINKSLIDETYPE;
                }


                return LessonSlideType.NONE;
            }
        }

        /// <summary>
        /// Not read by SlideType, which works out the type again on every access.
        /// </summary>
        private LessonSlideType _lessonSlideType = LessonSlideType.NONE;

        /// <summary>
        /// Gets or sets the slide type I.
        /// </summary>
        /// <value>The slide type I.</value>
        [JsonProperty("SlideTypeID")]
        public string SlideTypeID { get; set; }

        /// <summary>
        /// Gets or sets the audio.
        /// </summary>
        /// <value>The audio.</value>
        [JsonProperty("Audio")]
        public string Audio { get; set; }

        /// <summary>
        /// Gets or sets the content I.
        /// </summary>
        /// <value>The content I.</value>
        [JsonProperty("ContentID")]
        public string ContentID { get; set; }

        /// <summary>
        /// Gets or sets the list items.
        /// </summary>
        /// <value>The list items.</value>
        [JsonProperty("ListTexts")]
        public ListTextModel[] ListTexts { get; set; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        [JsonProperty("Image")]
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets the video.
        /// </summary>
        /// <value>The video.</value>
        [JsonProperty("Video")]
        public string Video { get; set; }

        /// <summary>
        /// Gets or sets the external.
        /// </summary>
        /// <value>The external.</value>
        [JsonProperty("External")]
        public string External { get; set; }

        /// <summary>
        /// Gets or sets the questions.
        /// </summary>
        /// <value>The questions.</value>
        [JsonProperty("Questions")]
        public QuestionModel[] Questions { get; set; }

        /// <summary>
        /// Gets or sets the lesson I.
        /// </summary>
        /// <value>The lesson I.</value>
        [JsonProperty("LessonID")]
        public string LessonID { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [JsonProperty("Title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        [JsonProperty("Duration")]
        public string Duration { get; set; }

        /// <summary>
        /// Gets or sets the next slide I.
        /// </summary>
        /// <value>The next slide I.</value>
        [JsonProperty("NextSlideID")]
        public string NextSlideID { get; set; }

        /// <summary>
        /// Gets or sets the next slide type I.
        /// </summary>
        /// <value>The next slide type I.</value>
        [JsonProperty("NextSlideTypeID")]
        public string NextSlideTypeID { get; set; }

        /// <summary>
        /// Gets or sets the first slide id.
        /// </summary>
        /// <value>The first slide id.</value>
        [JsonProperty("FirstSlideID")]
        public string FirstSlideID { get; set; }

        /// <summary>
        /// Gets or sets the last slide id.
        /// </summary>
        /// <value>The last slide id.</value>
        [JsonProperty("TotalSlides")]
        public string LastSlideID { get; set; }

        /// <summary>
        /// Gets or sets the has back ground image.
        /// </summary>
        /// <value>The has back ground image.</value>
        [JsonProperty("HasBackGroundImage")]
        public string HasBackGroundImage { get; set; }

        /// <summary>
        /// Gets or sets the back ground image.
        /// </summary>
        /// <value>The back ground image.</value>
        [JsonProperty("BackGroundImage")]
        public string BackGroundImage { get; set; }

        /// <summary>
        /// The JSON name "TotalSlides" maps onto LastSlideID, so this field carries whatever the
        /// service sends under that name.
        /// </summary>
        [JsonProperty("PausedSlideID")]
        public string PausedSlideID { get; set; }

    }
}
