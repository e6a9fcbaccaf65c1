// Stand-in for Xamarin.Essentials (the served package throws for every device API): the hook by
// which the device - the stand-in console program - provides what a phone's OS would.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceHost
    {
        // The app's private folder on the device: secure storage and preferences are files here.
        public static string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "wic-device");

        // Pickers ask the device's user for the path of a file, with a prompt; null means cancelled.
        public static Func<string, Task<string>> AskPath { get; set; }

        // Email and other apps the phone would open are shown on the device's screen as a line of text.
        public static Action<string> Show { get; set; } = Console.WriteLine;
    }
}
