using Enums;
using System.Threading.Tasks;

namespace Interfaces
{
    public interface IHelper
    {
        Task<bool> Dial(string number);
        string DialS(string number);
        bool OpenURL(string filename, string extension);
        bool OpenLink(string appScheme);
        /// <summary>
        /// Opens the web address in the device's browser; true when it could be opened.
        /// </summary>
        Task<bool> OpenNewUrl(string url);
        bool SetFontSize();
        /// <summary>
        /// The defaults mirror those of the Generate methods, so calls that omit the same arguments
        /// should resolve to the path written there.
        /// </summary>
        string GetPath(LessonSlideType slideType, ContentType contentType, string slideID = "", bool imageSlideWithAudio = false, string audioExtension = ".mp3");
        /// <summary>
        /// Writes the decoded audio under a path that GetPath can rebuild from the same slide type
        /// and ID.
        /// </summary>
        void GenerateAudioFile(string audioString, LessonSlideType slideType, string slideID = "", string audioExtension = ".mp3");
        void GenerateImageFile(string imageString, LessonSlideType slideType, string slideName = "", string slideID = "");
        void GenerateVideoFile(string videoString, LessonSlideType slideType, string slideID);
        void GenerateLessonImageFile(string imageString, string lessonName);
        /// <summary>
        /// Reads back what GenerateLessonImageFile stored for the same lesson name.
        /// </summary>
        string GetLessonImageFile(string lessonName, string name = "");
        void ClearTempFloder(string tempPath);
        void ShowUserRatingDialog();
        Task CloseBrowser();
        void DismissKeyboard();
        string GetCellphoneProvider();
        /// <summary>
        /// Reflects the last known grant, so callers should check it again after
        /// RequestPushNotificationPermission.
        /// </summary>
        bool IsPushNotificationPermissionGranted { get; }
        void RequestPushNotificationPermission();
        Task<bool> CheckNotificationsAuthorizationStatus();
        void LaunchSettingsApp();
        /// <summary>
        /// The text is measured at the given width and font size; a null fontName leaves the choice
        /// of font to the implementation.
        /// </summary>
        double MeasureTextSize(string text, double width, double fontSize, string fontName = null);
        bool DeviceNotchIsAvailable { get; }
        bool IsPaddingNeeded { get; }
        bool IsFooterNeeded { get; }
        string DeviceType();
        Task RegisterWithAzureNotificationHub();
        void SetFirebaseOnNotificationReceived();
        /// <summary>
        /// The push notification token the app stored under "user.PushToken" in
        /// Application.Current.Properties; null when none has been received yet.
        /// </summary>
        string PushToken { get; }
        /// <summary>
        /// Full path for a file of this name in the device's downloads folder, or null when there
        /// is no writable location.
        /// </summary>
        string GetDownloadsPath(string fileName);
    }

}
