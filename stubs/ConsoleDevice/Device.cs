// Stand-in device: the phone that runs the app. Start() launches it through MainActivity (Launch.cs) and
// does the platform part of Forms.Init when MainActivity asks; Screen() shows the visible page as text; Do() carries out a user's command; WaitIdle() pumps
// the main loop until the app settles. The console program (Program.cs) and the tests drive this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Plugin.FilePicker;
using Plugin.FirebasePushNotification;
using ZXing.Net.Mobile.Forms;

namespace ConsoleDevice
{
    public partial class Device
    {
        public MainLoop Loop { get; } = new MainLoop();
        public Application App { get; private set; }
        public string DataDir { get; private set; }
        /// <summary>The device's position, given by the user's "location LAT LNG" (none until then).</summary>
        public (double Latitude, double Longitude)? Location { get; private set; }
        public event Action LocationChanged;
        /// <summary>Open alerts, action sheets and prompts (AlertArguments/ActionSheetArguments/PromptArguments), last on top.</summary>
        public List<object> Dialogs { get; } = new List<object>();
        /// <summary>What the app asks the user for (a file or photo path), until "path FILE" answers it.</summary>
        public string PathAsked { get; private set; }

        static Device started;
        readonly List<string> notices = new List<string>();
        TaskCompletionSource<string> pathAnswer;

        /// <summary>Boots the phone and launches the app (MainActivity); with <paramref name="server"/>, the app's server setting.</summary>
        public void Start(string dataDir = null, string server = null) => OnMain(() =>
        {
            DataDir = dataDir ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wic-device");
            Directory.CreateDirectory(DataDir);
            // The app's private files folder (Environment.SpecialFolder.Personal on a phone; .NET reads this variable first).
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(DataDir, "files")).FullName);
            if (started != null)   // one phone at a time in a process: the last one started gets the dialogs
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(started, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(started, Page.ActionSheetSignalName);
                MessagingCenter.Unsubscribe<Page, PromptArguments>(started, Page.PromptSignalName);
            }
            started = this;
            // Where Android would show a native dialog, alerts, action sheets and prompts are only
            // added to Dialogs. They stay open until an "answer" command completes them.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Dialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Dialogs.Add(a));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) => Dialogs.Add(a));
            // Unlike a phone's system file chooser, picking a file here waits until the user gives
            // a "path FILE" command, and "path -" cancels.
            CrossFilePicker.PathProvider = () => AskPath("Pick a file");
            Xamarin.Essentials.DeviceHost.DataDirectory = DataDir;
            Xamarin.Essentials.DeviceHost.AskPath = AskPath;
            Xamarin.Essentials.DeviceHost.Show = Notice;
            App = Launch.Run(this, server);
            App.SendStart();
            // Firebase hands each installation a token once it starts.
            CrossFirebasePushNotification.Current.RaiseTokenRefresh("device-" + Math.Abs(DataDir.GetHashCode()).ToString("x"));
            Settle(400, 20000);
        });

        /// <summary>The platform part of Forms.Init (MainActivity's Forms.Init calls it through Forms.Initializer).</summary>
        internal void InitPlatform()
        {
            PropertiesFile.DataDir = DataDir;
            Xamarin.Forms.Device.PlatformServices = new PlatformServices(Loop, Notice);
            Xamarin.Forms.Device.Info = new PhoneInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            // Application.Properties are kept in properties.json inside the device's data folder,
            // not in the platform's own store.
            DependencyService.Register<IDeserializer, PropertiesFile>();
        }

        /// <summary>Runs queued main-thread work until nothing new arrives for quietMs (at most maxMs).</summary>
        public void WaitIdle(int quietMs = 400, int maxMs = 20000) => OnMain(() => Settle(quietMs, maxMs));

        void Settle(int quietMs, int maxMs)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < maxMs)
            {
                var ran = Loop.Pump(quietMs);
                if (!SyncShownPages() && ran == 0)
                    break;
            }
        }

        /// <summary>Asks the user for a path (shown on the screen); "path FILE" answers, "path -" cancels.</summary>
        public Task<string> AskPath(string what)
        {
            PathAsked = what;
            pathAnswer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            return pathAnswer.Task;
        }

        /// <summary>A line shown once on the next screen (e.g. "open: URI", "e-mail to ...").</summary>
        public void Notice(string text) { lock (notices) notices.Add(text); }

        /// <summary>Carries out one command and returns its answer followed by the screen once the app has settled.</summary>
        public string Do(string command) => OnMain(() =>
        {
            string answer;
            try { Render(); answer = Run(command.Trim()); }
            catch (Exception e) { answer = "error: " + Describe(e); }
            Settle(400, 20000);
            return (string.IsNullOrEmpty(answer) ? "" : "> " + answer + "\n") + Render();
        });

        public const string Help = "commands: tap N, type N TEXT, pick N I, row N I, toggle N, back, menu, answer I|yes|no|TEXT, " +
            "go N URL, scan CODE, path FILE, location LAT LNG, push key=value;..., sleep, resume, screen, quit";

        string Run(string command)
        {
            var parts = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string verb = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1] : "", rest = parts.Length > 2 ? parts[2] : "";
            string argAndRest = command.Substring(parts[0].Length).Trim();
            switch (verb)
            {
                case "answer": return Answer(argAndRest);
                case "sleep": App.SendSleep(); return "app sleeps";
                case "resume": App.SendResume(); return "app resumes";
                case "push": return Push(argAndRest);
                case "path": return AnswerPath(argAndRest);
                case "location":
                    Location = (double.Parse(arg, CultureInfo.InvariantCulture), double.Parse(rest, CultureInfo.InvariantCulture));
                    LocationChanged?.Invoke();
                    return $"location {Location.Value.Latitude}, {Location.Value.Longitude}";
                case "screen": case "": return null;
                case "help": return Help;
            }
            // With a dialog open, all other commands are refused, where a phone would simply let
            // the dialog block touches.
            if (Dialogs.Count > 0) return verb == "back" ? Answer("-") : "an alert is open: answer it first (back cancels it)";
            switch (verb)
            {
                case "tap": return Tap(Numbered(arg));
                case "type": return TypeText(Numbered(arg), rest);
                case "pick": return Pick(Numbered(arg), int.Parse(rest));
                case "row": return Row(Numbered(arg), rest);
                case "toggle": return Toggle(Numbered(arg));
                case "back": return Back();
                case "menu": return Menu();
                case "scan": return Scan(argAndRest);
                case "go": return Go((WebView)Numbered(arg), rest);
                default: return "unknown command: " + verb + "\n" + Help;
            }
        }

        // The user follows a link or redirect inside web view N: the view reports the navigation as a phone's does
        // (its Source stays the app's own, as a page's address bar is not the app's binding).
        string Go(WebView web, string url)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            ((IWebViewController)web).SendNavigating(navigating);
            if (navigating.Cancel) return "navigation cancelled by the app";
            ((IWebViewController)web).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
            return "web view went to " + url;
        }

        object Numbered(string n) =>
            int.TryParse(n, out int i) && i >= 1 && i <= numbered.Count ? numbered[i - 1] : throw new ArgumentException("no element " + n + " on the screen");

        string Tap(object target)
        {
            switch (target)
            {
                case Button b:
                    if (!b.IsEnabled) return "button is disabled";
                    // A real tap comes from the platform's touch handling; here the press, release
                    // and click are raised straight away, in that order. Disabled buttons are
                    // turned away first.
                    b.SendPressed(); b.SendReleased(); b.SendClicked();
                    return "tapped " + b.Text;
                case ImageButton ib:
                    if (!ib.IsEnabled) return "button is disabled";
                    ib.SendPressed(); ib.SendReleased(); ib.SendClicked();
                    return "tapped image button";
                case MenuItem item:
                    ((IMenuItemController)item).Activate();
                    return "tapped " + item.Text;
                case Page tab when tab.Parent is TabbedPage tabs:
                    tabs.CurrentPage = tab;
                    return "tab " + tab.Title;
                case Switch _: case CheckBox _: case RadioButton _:
                    return Toggle(target);
                case View view:
                    for (Element e = view; e is View v; e = e.Parent)
                    {
                        var taps = v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                        if (taps.Count == 0) continue;
                        foreach (var tap in taps) tap.SendTapped(v);
                        return "tapped " + v.GetType().Name;
                    }
                    // No keyboard appears: tapping an input or picker only sets IsFocused through
                    // the renderer key, and "type" or "pick" supplies the value.
                    if (view is InputView || view is Picker) { Focus(view, true); return "focused (use type/pick)"; }
                    return "nothing happens";
            }
            return "nothing happens";
        }

        static void Focus(VisualElement v, bool focused) =>
            ((IElementController)v).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        string TypeText(object target, string text)
        {
            switch (target)
            {
                case Entry entry:
                    Focus(entry, true); entry.Text = text; entry.SendCompleted(); Focus(entry, false);
                    return "typed";
                case Editor editor:
                    Focus(editor, true); editor.Text = text; editor.SendCompleted(); Focus(editor, false);
                    return "typed";
                case SearchBar search:
                    search.Text = text; search.OnSearchButtonPressed();
                    return "searched";
                case DatePicker date:
                    date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
                    return "date set";
                case TimePicker time:
                    time.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                    return "time set";
                case Slider slider:
                    slider.Value = double.Parse(text, CultureInfo.InvariantCulture);
                    return "slid to " + slider.Value;
            }
            return "cannot type there";
        }

        string Pick(object target, int index)
        {
            if (!(target is Picker picker)) return "not a picker";
            if (index < 0 || index >= picker.Items.Count) return "no item " + index;
            Focus(picker, true); picker.SelectedIndex = index; Focus(picker, false);
            return "picked " + picker.Items[index];
        }

        string Toggle(object target)
        {
            switch (target)
            {
                case Switch s: s.IsToggled = !s.IsToggled; return s.IsToggled ? "on" : "off";
                case CheckBox c: c.IsChecked = !c.IsChecked; return c.IsChecked ? "checked" : "unchecked";
                case RadioButton r: r.IsChecked = true; return "selected";
            }
            return "not a switch";
        }

        string Row(object target, string which)
        {
            switch (target)
            {
                case ListView list:
                    var (group, index, cell) = ListRows(list).ElementAtOrDefault(int.Parse(which));
                    if (cell == null) return "no row " + which;
                    list.NotifyRowTapped(group, index, cell);
                    return "row " + which;
                case ItemsView items:
                    var item = Items(items).ElementAtOrDefault(int.Parse(which));
                    if (item == null) return "no row " + which;
                    if (items is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
                    {
                        selectable.SelectedItem = item;
                        return "row " + which;
                    }
                    var view = RowView(items, item);
                    var tapped = new[] { view }.Concat(view.Descendants()).OfType<View>()
                        .FirstOrDefault(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                    return tapped == null ? "row is not selectable" : Tap(tapped);
            }
            return "not a list";
        }

        string Back()
        {
            var modals = App.MainPage?.Navigation.ModalStack;
            if (modals != null && modals.Count > 0)
            {
                var top = modals[modals.Count - 1];
                if (!top.SendBackButtonPressed())
                    App.MainPage.Navigation.PopModalAsync();
                return "back";
            }
            if (App.MainPage != null && App.MainPage.SendBackButtonPressed())
                return "back";
            App.SendSleep();
            // A phone would leave the activity here. This device only sends the app to sleep and
            // keeps the same Application instance, which "resume" wakes.
            return "back: the app goes to the background (resume to come back)";
        }

        string Menu()
        {
            var flyout = ShownPages().OfType<FlyoutPage>().LastOrDefault();
            if (flyout == null) return "no menu on this page";
            flyout.IsPresented = !flyout.IsPresented;
            return flyout.IsPresented ? "menu open" : "menu closed";
        }

        string Answer(string answer)
        {
            if (Dialogs.Count == 0) return "no alert is open";
            var dialog = Dialogs[Dialogs.Count - 1];
            Dialogs.RemoveAt(Dialogs.Count - 1);
            bool yes = answer == "yes" || answer == "0" || answer == "ok";
            switch (dialog)
            {
                case AlertArguments alert:
                    bool accept = yes && alert.Accept != null;
                    alert.SetResult(accept);
                    return "answered " + (accept ? alert.Accept : alert.Cancel);
                case ActionSheetArguments sheet:
                    var choices = SheetChoices(sheet);
                    string choice = int.TryParse(answer, out int i) && i >= 0 && i < choices.Count ? choices[i] : sheet.Cancel;
                    sheet.SetResult(choice);
                    return "answered " + choice;
                case PromptArguments prompt:
                    bool cancel = answer == "-";
                    prompt.SetResult(cancel ? null : answer);
                    return cancel ? "cancelled" : "answered " + answer;
            }
            return null;
        }

        static List<string> SheetChoices(ActionSheetArguments sheet) =>
            (sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).ToList();

        string AnswerPath(string path)
        {
            if (pathAnswer == null) return "nothing asks for a file";
            var answer = pathAnswer;
            pathAnswer = null; PathAsked = null;
            if (path == "-" || path == "") { answer.SetResult(null); return "cancelled"; }
            path = Path.GetFullPath(path.StartsWith("~/") ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), path.Substring(2)) : path);
            answer.SetResult(path);
            return "gave " + path;
        }

        string Scan(string code)
        {
            var scanner = ShownPages().SelectMany(p => p.Descendants()).OfType<ZXingScannerView>().FirstOrDefault(s => s.IsScanning)
                ?? ZXingScannerView.Current;
            if (scanner == null) return "no scanner is on";
            // A real scanner reads the format from the barcode image. Here it is guessed from the
            // code's length: 12 digits give UPC-A, 13 EAN-13, 8 EAN-8, and anything else CODE_128.
            var format = code.Length == 12 ? ZXing.BarcodeFormat.UPC_A : code.Length == 13 ? ZXing.BarcodeFormat.EAN_13
                : code.Length == 8 ? ZXing.BarcodeFormat.EAN_8 : ZXing.BarcodeFormat.CODE_128;
            var allowed = scanner.Options?.PossibleFormats;
            // If the scanner's options rule out the guessed format, the first allowed format is
            // reported instead, so the scanner gets a result it accepts.
            if (allowed != null && allowed.Count > 0 && !allowed.Contains(format)) format = allowed[0];
            return scanner.RaiseScanResult(new ZXing.Result(code, null, null, format)) ? "scanned " + code : "the scanner is not analyzing";
        }

        string Push(string data)
        {
            var values = data.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(kv => kv.Split('=', 2))
                .ToDictionary(kv => kv[0].Trim(), kv => (object)(kv.Length > 1 ? kv[1].Trim() : ""));
            // The push arrives with no system notification shown. Each "key=value" pair becomes
            // one string entry, and a pair with no "=" gets an empty value.
            CrossFirebasePushNotification.Current.RaiseNotificationReceived(values);
            return "push delivered";
        }

        /// <summary>Runs work as the phone's main thread: the caller's thread, with the loop as its synchronization context.</summary>
        T OnMain<T>(Func<T> work)
        {
            var previous = SynchronizationContext.Current;
            Loop.Attach();
            try { return work(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        void OnMain(Action work) => OnMain(() => { work(); return 0; });
    }
}
