/*
 * Holds one lesson read from JSON through the Newtonsoft attributes, and turns some of the raw
 * strings into display values as they are assigned. The LessonImage setter decodes a base64 string
 * into an ImageSource. The IsLessonCompleted and DateAssigned setters choose badge image names
 * from the current user's SelectedScreenLanguage, using Spanish variants for "es". Those setters
 * read the language at the moment they run, so the screen language has to be set before
 * deserialization. Changing the language later does not update badges that were already built.
 */
using Core;
using Newtonsoft.Json;
using RALRIVEL.Extensions;
using DraviRia.Extensions;

using System;
using System.IO;
using Xamarin.Forms;

namespace RALRIVEL.Models.Core
{
    [Serializable]

    public class LessonModel : WCCModel
    {
        [JsonProperty("LessonID")]
        public string LessonID { get; set; }
        [JsonProperty("Title")]
        public string Title { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("Duration")]
        public string Duration { get; set; }
        [JsonProperty("Status")]
        public string Status { get; set; }
        [JsonProperty("Active")]
        public string Active { get; set; }
        [JsonProperty("FirstSlideID")]
        public string FirstSlideID { get; set; }
        [JsonProperty("PausedSlideID")]
        public string PausedSlideID { get; set; }
        [JsonProperty("ClientID")]
        public string ClientID { get; set; }
        [JsonProperty("CategoryCode")]
        public string CategoryCode { get; set; }
        /// <summary>
        /// The JSON key "Language" fills a property with a different name, so anything that matches
        /// on property names must use LessonSelectedLanguage.
        /// </summary>
        [JsonProperty("Language")]
        public string LessonSelectedLanguage { get; set; }
        private string _lessonImage;
        [JsonProperty("LessonImage")]
        public string LessonImage { 
            get{
                return _lessonImage;
            }
            set {
                // The raw string is stored before decoding, so the getter returns it even if the
                // decode below throws.
                _lessonImage = value;
                // Convert.FromBase64String throws FormatException on a string that is not valid
                // base64, which makes the whole assignment fail; a null value clears the image
                // instead.
                var imageAsBytes = value == null ? null : Convert.FromBase64String(value);
                // The factory opens a new MemoryStream over the same decoded bytes each time the
                // image is loaded, so the source can be read more than once.
                LessonImageSource = imageAsBytes == null ? null : ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
            }
        }
        public ImageSource LessonImageSource { get; set; }

        public ImageSource RecommendedImageSource { get; set; }

        public ImageSource LessonCompletedImageSource { get; set; }

        public string BackgroundImage { get; set; }

        public bool IsRecommended { get; set; }

        public bool IsClassCompleted { get; set; }

        private string _isLessonCompleted;
        [JsonProperty("IsLessonCompleted")]
        public string IsLessonCompleted { 
            get{
                return _isLessonCompleted;
            } 
            set{
                // Only the exact string "1" counts as completed, and any other value clears the
                // badge, including "true" or "1 " with a trailing space.
                if (string.Equals(value, "1"))
                {                  
                    // The string converts implicitly to an ImageSource. With language "es" the
                    // name is "LessonCompleted_es.png"; with any other language it is
                    // "LessonCompleted.png".
                    LessonCompletedImageSource = String.Format("LessonCompleted{0}.png", RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage == "es" ? "_es" : "");
                }
                else
                {                   
                    LessonCompletedImageSource = "";
                }
                _isLessonCompleted = value;
            } 
        }
        [JsonProperty("NutritionEducationTopicCode")]
        public string NutritionEducationTopicCode { get; set; }
        [JsonProperty("NextSlideID")]
        public string NextSlideID { get; set; }

        private string _dateAssigned;
        [JsonProperty("DateAssigned")]
        public string DateAssigned
        {
            get
            {
                return _dateAssigned;
            }
            set
            {
                // A null or empty date means the lesson is not recommended. IsRecommended is
                // rewritten here on every assignment, so it follows DateAssigned unless it is set
                // directly afterwards.
                if (string.IsNullOrEmpty(value))
                {
                    IsRecommended = false;
                    RecommendedImageSource = "";
                }
                else
                {
                    // The badge file depends on language in the same way as the completion badge:
                    // "recommended_es.png" for "es", otherwise "recommended.png".
                    RecommendedImageSource = RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage == "es" ? "recommended_es.png" : "recommended.png";
                    IsRecommended = true;
                }

                _dateAssigned = value;
            }
        }

        [JsonProperty("CongratulationsMessage")]
        public string CongratulationsMessage { get; set; }


        /// Parameterless contructor required by Autofac
        /// for Populate() method
        public LessonModel()
        {
        }
    }
}
