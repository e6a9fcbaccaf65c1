// Stand-in device: the platform part of Forms.Init (what Xamarin.Forms.Platform.Android does on a phone):
// a single-threaded main loop, platform services with real timers, device info, system resources,
// and Application.Properties kept in a file of the device's data folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsoleDevice
{
    /// <summary>The phone's main (UI) thread: work queued from any thread runs when the loop is pumped.</summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        public Thread Thread { get; private set; } = Thread.CurrentThread;

        /// <summary>Makes the calling thread the main thread (its awaits come back to this loop).</summary>
        public void Attach()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public void Enqueue(Action work) => queue.Add(work);
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) d(state);
            else { var done = new ManualResetEventSlim(); queue.Add(() => { try { d(state); } finally { done.Set(); } }); done.Wait(); }
        }
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs queued work; waits at most <paramref name="waitMs"/> for the first item. Returns how many ran.</summary>
        public int Pump(int waitMs)
        {
            int ran = 0;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (queue.TryTake(out var work, ran == 0 ? (int)Math.Max(0, waitMs - clock.ElapsedMilliseconds) : 0))
            {
                // A repeating timer's tick is not work that the device waits for.
                bool tick; lock (ticks) tick = ticks.Remove(work);
                if (!tick) ran++;
                try { work(); }
                catch (Exception e) { Errors.Add(e); Console.Error.WriteLine("[device] unhandled on main thread: " + e); }
            }
            return ran;
        }
        readonly HashSet<Action> ticks = new HashSet<Action>();
        public void EnqueueTick(Action work) { lock (ticks) ticks.Add(work); queue.Add(work); }

        /// <summary>Exceptions thrown by work on the main loop (a phone would crash; the device shows them).</summary>
        public List<Exception> Errors { get; } = new List<Exception>();
    }

    /// <summary>Device.PlatformServices of the stand-in phone (RuntimePlatform "Android").</summary>
    public class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly Action<string> show;
        public PlatformServices(MainLoop loop, Action<string> show) { this.loop = loop; this.show = show; }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        public string RuntimePlatform => Xamarin.Forms.Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Enqueue(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.EnqueueTick(() =>
            {
                if (timer == null) return;
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else { timer.Dispose(); timer = null; }
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new LoopTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        // Android's default text sizes in dp.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Body => 16, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16,
            NamedSize.Caption => 12, _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            if (uri.IsFile) return File.OpenRead(uri.LocalPath);
            using var http = new System.Net.Http.HttpClient();
            return new MemoryStream(await http.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("isolated storage");

        public void OpenUriAction(Uri uri) => show("open: " + uri);

        public void QuitApplication() => show("quit");

        // No real drawing: every view measures as one text line.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(100, widthConstraint), Math.Min(20, heightConstraint)));
    }

    /// <summary>Animation ticker: frames every 16 ms on the main loop.</summary>
    class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;
        public LoopTicker(MainLoop loop) { this.loop = loop; }
        protected override void EnableTimer() =>
            timer = new Timer(_ => loop.EnqueueTick(() => SendSignals(-1)), null, 16, 16);
        protected override void DisableTimer() { timer?.Dispose(); timer = null; }
    }

    /// <summary>Device.Info: a 360x640 dp phone at 3x.</summary>
    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>System styles (Device.Styles keys): the phone has none beyond the app's own.</summary>
    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties in properties.json of the device's data folder (values keep their type).</summary>
    public class PropertiesFile : IDeserializer
    {
        public static string DataDir { get; set; }
        static string FilePath => Path.Combine(DataDir, "properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var result = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, Stored>>(File.ReadAllText(FilePath)))
                {
                    var type = Type.GetType(kv.Value.Type) ?? typeof(string);
                    result[kv.Key] = kv.Value.Value.Deserialize(type);
                }
            return Task.FromResult<IDictionary<string, object>>(result);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var stored = properties.Where(kv => kv.Value != null).ToDictionary(kv => kv.Key,
                kv => new Stored { Type = TypeName(kv.Value.GetType()), Value = JsonSerializer.SerializeToElement(kv.Value, kv.Value.GetType()) });
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
            return Task.CompletedTask;
        }

        static string TypeName(Type type) => type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;

        class Stored
        {
            public string Type { get; set; }
            public JsonElement Value { get; set; }
        }
    }
}
