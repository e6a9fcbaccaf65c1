// Stand-in for Xamarin.Essentials (the served package throws for every device API): MediaPicker,
// FilePicker and Email as the app calls them. There is no camera or file browser: the device's user
// gives the path of the picture or file; an email is shown on the device's screen.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));

        // Asks the device's user for a path; null when there is no one to ask or they cancel.
        internal static async Task<FileResult> AskAsync(string prompt)
        {
            var ask = DeviceHost.AskPath;
            string path = ask == null ? null : await ask(prompt);
            return string.IsNullOrEmpty(path) ? null : new FileResult(path);
        }
    }

    public class MediaPickerOptions
    {
        public string Title { get; set; }
    }

    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) =>
            FileResult.AskAsync(options?.Title ?? "Take a photo (path of the picture)");
    }

    public class FilePickerFileType
    {
        // The app builds one but never hands it to the picker.
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) { }
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync(PickOptions options = null) =>
            FileResult.AskAsync(options?.PickerTitle ?? "Pick a file (path)");
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            var show = DeviceHost.Show ?? throw new FeatureNotSupportedException("This device has no email client.");
            show($"[email] to: {string.Join(", ", message.To ?? new List<string>())} | subject: {message.Subject} | body: {message.Body}");
            return Task.CompletedTask;
        }
    }
}
