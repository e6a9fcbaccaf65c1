// Stand-in device: the console program. It boots the phone, prints the screen, reads commands from
// stdin (one a line) and prints the screen again after each command and whenever the app changes it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace ConsoleDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataDir = null, server = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
                else if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
                else { Console.WriteLine("usage: ConsoleDevice [--data DIR] [--server URL]   (DIR defaults to ~/.wic-device; URL: the WIC service, kept as the app's setting)"); return args[i] == "--help" ? 0 : 2; }

            var device = new Device();
            device.Start(dataDir, server);
            string last = device.Screen();
            Console.WriteLine(last);
            Console.WriteLine("(" + Device.Help + ")");

            var lines = new BlockingCollection<string>();
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Add(line); lines.CompleteAdding(); }) { IsBackground = true }.Start();
            SynchronizationContext.SetSynchronizationContext(device.Loop);
            while (!lines.IsCompleted)
            {
                if (lines.TryTake(out var command, 100))
                {
                    if (command.Trim() == "quit") break;
                    Console.WriteLine(device.Do(command));
                    last = device.Screen();
                }
                else if (device.Loop.Pump(0) > 0)
                {
                    // Work that arrived on its own (a server reply, a timer): show the screen if it changed.
                    device.WaitIdle();
                    var screen = device.Screen();
                    if (screen != last) Console.WriteLine(last = screen);
                }
            }
            return 0;
        }
    }
}
