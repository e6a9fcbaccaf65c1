/*
 * Holds one lesson slide as returned by the service, filled by Newtonsoft.Json through the
 * JsonProperty key names. It carries content fields for each slide kind, such as list texts,
 * image, video, external link and questions, as well as navigation ids. SlideType turns the raw
 * SlideTypeID string into a LessonSlideType when it is read.
 */
using System;
using Core;
using Newtonsoft.Json;
using Enums;

namespace RALRIVEL.Models.Core
{
    public class SlideModel : WCCModel
    {
        [JsonProperty("PausedSlideID")]
        public string PausedSlideID { get; set; }

        /// <summary>
        /// SlideID is read from the JSON key CurrentSlide, not from a key named SlideID.
        /// </summary>
        [JsonProperty("CurrentSlide")]
        public string SlideID { get; set; }

        [JsonProperty("SlideDescription")]
        public string SlideDescription { get; set; }

        /// <summary>
        /// Compares SlideTypeID in order with the string form of each known type's Value, and the
        /// first match wins. For example, an id equal to IMAGESLIDETYPE.Value.ToString() gives
        /// IMAGESLIDETYPE, and an id that matches none gives NONE. The comparison is ordinal and
        /// case-sensitive. Equals is called on SlideTypeID itself, so it must be non-null before
        /// this is read.
        /// </summary>
        public LessonSlideType SlideType
        {
            get
            {
                if (SlideTypeID.Equals(LessonSlideType.LISTITEMSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.LISTITEMSLIDETYPE;
                }
                else if (SlideTypeID.Equals(LessonSlideType.IMAGESLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.IMAGESLIDETYPE;
                }
                else if (SlideTypeID.Equals(LessonSlideType.VIDEOSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.VIDEOSLIDETYPE;
                }
                else if (SlideTypeID.Equals(LessonSlideType.QASLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.QASLIDETYPE;
                }
                else if (SlideTypeID.Equals(LessonSlideType.EXTERNALLINKSLIDETYPE.Value.ToString()))
                {
                    return LessonSlideType.EXTERNALLINKSLIDETYPE;
                }
                else
                {
                    return LessonSlideType.NONE;
                }
            }
        }

        private LessonSlideType _lessonSlideType = LessonSlideType.NONE;

        /// <summary>
        /// This raw string is the only input SlideType uses. It is not cached, so each read
        /// compares it again.
        /// </summary>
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

        /// <summary>
        /// LastSlideID is filled from the JSON key TotalSlides.
        /// </summary>
        [JsonProperty("TotalSlides")]
        public string LastSlideID { get; set; }

        [JsonProperty("HasBackGroundImage")]
        public string HasBackGroundImage { get; set; }

        [JsonProperty("BackGroundImage")]
        public string BackGroundImage { get; set; }
    }
}
