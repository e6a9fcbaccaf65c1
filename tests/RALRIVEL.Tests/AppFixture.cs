// Test infrastructure: the app as its users run it. One stand-in WIC server (a child process on a free
// 127.0.0.1 port, serving a copy of stubs/WicService/data.json) and one stand-in device (MobileApp bootstraps
// only its first instance, so one device per test process) started through MainActivity with the server
// setting. Every test class is [Collection("app")] and starts with fx.ToLogin().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace RALRIVEL.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    public class AppFixture : IDisposable
    {
        public const string Email = "demo@example.com", Password = "Demo#1234";

        public ConsoleDevice.Device Device { get; } = new ConsoleDevice.Device();
        /// <summary>The server's base address, as the app's ApplicationBaseURL setting holds it.</summary>
        public string ServerUrl { get; }
        /// <summary>The server's console lines ("HH:mm:ss Method -> Status (items)").</summary>
        public ConcurrentQueue<string> ServerLog { get; } = new ConcurrentQueue<string>();

        readonly string dir = Directory.CreateTempSubdirectory("ralrivel-tests-").FullName;
        readonly Process server;
        readonly HttpClient http = new HttpClient();

        public AppFixture()
        {
            var data = Path.Combine(dir, "data.json");
            File.Copy(Metadata("WicData"), data);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServerUrl = $"http://127.0.0.1:{port}/";
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var arg in new[] { Metadata("WicService"), "--urls", $"http://127.0.0.1:{port}", "--data", data }) start.ArgumentList.Add(arg);
            server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { if (e.Data != null) ServerLog.Enqueue(e.Data); };
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) ServerLog.Enqueue(e.Data); };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            for (var clock = Stopwatch.StartNew(); !ServerLog.Any(l => l.Contains("Now listening")); Thread.Sleep(100))
                if (server.HasExited || clock.Elapsed.TotalSeconds > 60)
                    throw new InvalidOperationException("WicService did not start:\n" + string.Join("\n", ServerLog));
            Device.Start(Path.Combine(dir, "device"), ServerUrl);
        }

        static string Metadata(string key) =>
            typeof(AppFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;

        /// <summary>Carries out a device command; returns its answer and the screen after it.</summary>
        public string Do(string cmd) => Device.Do(cmd);

        public string Screen => Device.Screen();

        /// <summary>The number of the first element whose line contains <paramref name="text"/>.</summary>
        public int Find(string text)
        {
            var screen = Screen;
            var line = screen.Split('\n').FirstOrDefault(l => l.Contains(text) && Regex.IsMatch(l, @"^\s*\[\d+\]"));
            if (line == null) throw new InvalidOperationException($"no element with \"{text}\" on the screen:\n{screen}");
            return int.Parse(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value);
        }

        public bool OnLogin(string screen = null) => (screen ?? Screen) is var s && s.Contains("(password)") && s.Contains("Button: Login") && !s.Contains("= menu");

        /// <summary>Types the e-mail and password on the login screen and taps Login; returns the screen after it.</summary>
        public string SignIn(string email, string password)
        {
            Do($"type {Find("Entry \"User\"")} {email}");
            Do($"type {Find("(password)")} {password}");
            return Do($"tap {Find("Button: Login")}");
        }

        /// <summary>The list number and row index of the first list row that contains <paramref name="text"/> (for "row N I").</summary>
        public (int List, int Row) FindRow(string text)
        {
            int list = 0;
            foreach (var line in Screen.Split('\n'))
                if (Regex.Match(line, @"^\s*\[(\d+)\] List:") is var l && l.Success) list = int.Parse(l.Groups[1].Value);
                else if (Regex.Match(line, @"^\s+(\d+)\. ") is var r && r.Success && list > 0 && line.Contains(text)) return (list, int.Parse(r.Groups[1].Value));
            throw new InvalidOperationException($"no list row with \"{text}\" on the screen:\n{Screen}");
        }

        /// <summary>Menu, Logout, confirm.</summary>
        public string SignOut()
        {
            if (!Screen.StartsWith("== Menu ==")) Do("menu");
            var (list, row) = FindRow("Logout");
            Do($"row {list} {row}");
            return Do("answer yes");
        }

        /// <summary>Back to an empty login screen from wherever: alerts closed, signed out, back to the root.</summary>
        public void ToLogin()
        {
            for (int i = 0; i < 15; i++)
            {
                var screen = Screen;
                if (Regex.IsMatch(screen, @"^-- (alert|choose|prompt):", RegexOptions.Multiline)) Do("back");
                else if (screen.Contains("-- the app asks:")) Do("path -");
                else if (screen.Contains("= menu")) SignOut();
                else if (screen.Contains("< back")) Do("back");
                else if (OnLogin(screen))
                {
                    Do($"type {Find("Entry \"User\"")} ");
                    Do($"type {Find("(password)")} ");
                    return;
                }
                else Do("resume");
            }
            throw new InvalidOperationException("cannot get back to the login screen:\n" + Screen);
        }

        /// <summary>POSTs <paramref name="payload"/> as JSON to the server's method (test set-up and inspection); returns the reply.</summary>
        public JsonElement ServerCall(string method, object payload)
        {
            var body = new StringContent(JsonSerializer.Serialize(payload), Encoding.UTF8, "application/json");
            var reply = http.PostAsync(ServerUrl + method, body).Result;
            reply.EnsureSuccessStatusCode();
            return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement.Clone();
        }

        /// <summary>The values of every call of <paramref name="method"/> the server received so far (GET /_calls).</summary>
        public List<Dictionary<string, string>> Calls(string method) =>
            JsonDocument.Parse(http.GetStringAsync(ServerUrl + "_calls").Result).RootElement.EnumerateArray()
                .Where(c => c.GetProperty("Method").GetString() == method)
                .Select(c => c.GetProperty("Values").Deserialize<Dictionary<string, string>>()).ToList();

        public void Dispose()
        {
            try { if (!server.HasExited) server.Kill(true); } catch (InvalidOperationException) { }
            server.Dispose();
            try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
