// Stand-in for the Plugin.FilePicker package (not served here): only the members the app calls.
// The device's user gives the path of the file to pick: the device sets CrossFilePicker.PathProvider.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        // Asks the device's user for a path; null or an empty answer means the pick was cancelled.
        public static Func<Task<string>> PathProvider { get; set; }

        public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
    }

    public class FilePickerImplementation
    {
        public async Task<FileData> PickFile(string[] allowedTypes = null)
        {
            var provider = CrossFilePicker.PathProvider;
            string path = provider == null ? null : await provider();
            return string.IsNullOrEmpty(path) ? null : new FileData(path);
        }
    }
}

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
        }

        public string FilePath { get; }
        public string FileName { get; }

        public Stream GetStream() => File.OpenRead(FilePath);
    }
}
