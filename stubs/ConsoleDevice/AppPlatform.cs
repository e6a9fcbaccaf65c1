// Stand-in device: the platform services that the app's Android project (008 BralaNia) registers on a
// phone, done the device's way (files in its data folder, links and calls shown on its screen). The device
// registers them while it starts MobileApp itself (Launch.cs).
using System;
using System.IO;
using System.Threading.Tasks;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using Enums;
using Xamarin.Forms;

namespace ConsoleDevice
{
    static class AppPlatform
    {
        internal static Device Device;
        internal static string Files(params string[] names) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(Device.DataDir, "files")).FullName, string.Concat(names));
    }

    /// <summary>The phone's location service: reports the position the user gives with "location LAT LNG".</summary>
    public class DeviceLocation : IMyLocation
    {
        bool asked;

        public DeviceLocation() => AppPlatform.Device.LocationChanged += () => { if (asked) Report(); };

        public event EventHandler<ILocationEventArgs> locationObtained;

        public void ObtainMyLocation()
        {
            asked = true;
            if (AppPlatform.Device.Location != null) Xamarin.Forms.Device.BeginInvokeOnMainThread(Report);
        }

        void Report()
        {
            var (lat, lng) = AppPlatform.Device.Location.Value;
            locationObtained?.Invoke(this, new Fix { lat = lat, lng = lng });
        }

        class Fix : ILocationEventArgs
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }
    }

    /// <summary>The phone's biometric sensor: the stand-in phone has none.</summary>
    public class DeviceBiometrics : Interfaces.IBiometricAuthService
    {
        public string GetDeviceBiometricCapability() => "None";
        public string GetAuthenticationType() => "None";
        public bool fingerprintEnabled() => false;
        public Task<string> GetAuthTypeForFingerprint() => Task.FromResult("None");
    }

    /// <summary>The phone's helpers: calls and links open on the screen as a line; lesson media are files in the data folder.</summary>
    public class DeviceHelper : Interfaces.IHelper
    {
        static string Lesson => CurrentUserSingleton.SelectedLessonID;
        static bool Open(string what) { AppPlatform.Device.Notice("open: " + what); return true; }
        static void Write(string path, string base64) => File.WriteAllBytes(path, Convert.FromBase64String(base64));

        public Task<bool> Dial(string number) => Task.FromResult(Open("tel:" + number));
        public string DialS(string number) { Open("tel:" + number); return "tel:" + number; }
        public bool OpenURL(string filename, string extension) => Open(filename + extension);
        public bool OpenLink(string appScheme) => Open(appScheme);
        public Task<bool> OpenNewUrl(string url) => Task.FromResult(Open(url));
        public bool SetFontSize() => true;

        public string GetPath(LessonSlideType slideType, ContentType contentType, string slideID = "", bool imageSlideWithAudio = false, string audioExtension = ".mp3")
        {
            string extension = contentType.Equals(ContentType.AUDIO) ? audioExtension : contentType.Equals(ContentType.VIDEO) ? ".mp4" : contentType.Equals(ContentType.IMAGE) ? ".JPG" : "";
            bool withLesson = slideType.Equals(LessonSlideType.IMAGESLIDETYPE) ? imageSlideWithAudio
                : (slideType.Equals(LessonSlideType.VIDEOSLIDETYPE) || contentType.Equals(ContentType.AUDIO)) && Lesson != null;
            return AppPlatform.Files(slideType.Name, withLesson ? Lesson : "", slideID, extension);
        }
        public void GenerateAudioFile(string audioString, LessonSlideType slideType, string slideID = "", string audioExtension = ".mp3") =>
            Write(AppPlatform.Files(slideType.Name, Lesson ?? "", slideID, audioExtension), audioString);
        public void GenerateImageFile(string imageString, LessonSlideType slideType, string slideName = "", string slideID = "") =>
            Write(AppPlatform.Files(slideType.Name, slideName, ".JPG"), imageString);
        public void GenerateVideoFile(string videoString, LessonSlideType slideType, string slideID) =>
            Write(AppPlatform.Files(slideType.Name, Lesson ?? "", slideID, ".mp4"), videoString);
        public void GenerateLessonImageFile(string imageString, string lessonName) => Write(AppPlatform.Files(lessonName, ".JPG"), imageString);
        public string GetLessonImageFile(string lessonName, string name = "") => AppPlatform.Files(lessonName, name, ".JPG");
        public void ClearTempFloder(string tempPath)
        {
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(AppPlatform.Files("x")))) File.Delete(file);
        }

        public void ShowUserRatingDialog() => Open("the store's rating page");
        public Task CloseBrowser() => Task.CompletedTask;
        public void DismissKeyboard() { }
        public string GetCellphoneProvider() => "Stand-in Mobile";
        public bool IsPushNotificationPermissionGranted => true;
        public void RequestPushNotificationPermission() { }
        public Task<bool> CheckNotificationsAuthorizationStatus() => Task.FromResult(true);
        public void LaunchSettingsApp() => Open("the phone's settings for the app");
        // One line of about 2 characters per font size unit of width.
        public double MeasureTextSize(string text, double width, double fontSize, string fontName = null) =>
            Math.Ceiling((text ?? "").Length * fontSize * 0.5 / Math.Max(1, width)) * fontSize * 1.2;
        public bool DeviceNotchIsAvailable => false;
        public bool IsPaddingNeeded => false;
        public bool IsFooterNeeded => false;
        public string DeviceType() => Enums.DeviceType.ANDROID.Name;
        public Task RegisterWithAzureNotificationHub() => Task.CompletedTask;
        public void SetFirebaseOnNotificationReceived() { }
        public string PushToken => Application.Current?.Properties.TryGetValue("user.PushToken", out var token) == true ? token as string : null;
        public string GetDownloadsPath(string fileName) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(AppPlatform.Device.DataDir, "Download")).FullName, fileName);
    }

    /// <summary>Permissions are granted on the stand-in phone; photos are kept as they are; closing the app sends it to sleep.</summary>
    public class DeviceAppHelper : IAppHelper
    {
        public Task<bool> CheckPermission(PermissionType permissionType) => Task.FromResult(true);
        public Task<Stream> ConvertToJpegAsync(double quality, Stream imageStream) => Task.FromResult(imageStream);
        public void CloseApp()
        {
            AppPlatform.Device.Notice("the app closes");
            Application.Current?.SendSleep();
        }
    }
}
