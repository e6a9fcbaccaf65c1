/*
 * Builds the display data for one permission prompt: the constructor maps an
 * ApplicationPermissionType to a title and a description read from BaseConfiguration string tables
 * at index LangNum, and to a bundled image file name.
 */
using Xamarin.Forms;
using static Config.BaseConfiguration;

namespace DraviRia.Extensions
{
    /// <summary>
    /// Plain holder whose values are fixed in the constructor; the setters are public, so callers
    /// can still replace any of them afterwards.
    /// </summary>
    public class PermissionModel
    {
        public ApplicationPermissionType PermissionType { get; set; }

        public string PermissonTitle { get; set; }

        public string PermissionDescription { get; set; }
        public ImageSource PermissionImage { get; set; }

        /// <summary>
        /// Only the five listed types get text and an image; any other value keeps PermissionType
        /// but leaves title, description and image null. The texts are read once here, so a later
        /// change of LangNum does not update an existing instance.
        /// </summary>
        public PermissionModel(ApplicationPermissionType applicationPermission)
        {
            this.PermissionType = applicationPermission;
            switch (applicationPermission)
            {
                case ApplicationPermissionType.Camera:
                    this.PermissonTitle = TextCamera[LangNum];
                    this.PermissionDescription = TextCameraAccessPermission[LangNum];
                    // ImageSource converts a string implicitly into a file image source for that
                    // name.
                    this.PermissionImage = "onboarding_camera.png";
                    break;
                case ApplicationPermissionType.Photos:
                    this.PermissonTitle = TextPhotoLibrary[LangNum];
                    this.PermissionDescription = TextPhotoGalleryAccessPermission[LangNum];
                    this.PermissionImage = "onboarding_photo_library.png";
                    break;
                case ApplicationPermissionType.Location:
                    this.PermissonTitle = TextLocationAccess[LangNum];
                    this.PermissionDescription = TextLocationAccessPermission[LangNum];
                    this.PermissionImage = "onboarding_location.png";
                    break;
                case ApplicationPermissionType.Calendar:
                    this.PermissonTitle = TextCalendar[LangNum];
                    this.PermissionDescription = TextCalendarAccessPermission[LangNum];
                    this.PermissionImage = "onboarding_calendar.png";
                    break;
                case ApplicationPermissionType.Notifications:
                    this.PermissonTitle = TextNotifications[LangNum];
                    this.PermissionDescription = TextNotificationsAccessPermission[LangNum];
                    this.PermissionImage = "onboarding_notifications.png";
                    break;
                default:
                    break;
            }
        }




    }
}
