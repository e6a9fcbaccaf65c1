// Settings, opened by the login page's settings button: the language (stored as "login.langnum"), the
// biometric sign-in switch (through the fingerprint sensor's prompt), the server URL and effective date code.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// The tests run one after another in the "app" collection because they change shared
    /// configuration.
    /// </summary>
    [Collection("app")]
    public class SettingsTests
    {
        readonly AppFixture fx;
        public SettingsTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// The settings button sits on the login page, which the constructor puts on screen.
        /// </summary>
        string OpenSettings() => fx.Do($"tap {fx.Find("Button: Settings")}");

        /// <summary>Picks a language (1 English, 2 Spanish) and saves.</summary>
        string SaveLanguage(int item)
        {
            OpenSettings();
            // The item is passed straight to the page's only picker.
            fx.Do($"pick {fx.Find("Picker")} {item}");
            // The save button is looked up by the bare "Button: " prefix rather than by a label
            // that changes with the language.
            return fx.Do($"tap {fx.Find("Button: ")}");
        }

        /// <summary>
        /// Unwraps a FlyoutPage to its Detail and a NavigationPage to its CurrentPage, repeating
        /// until a plain page is left. For example, a flyout holding a navigation page that shows
        /// the settings page yields the settings page.
        /// </summary>
        static Page Top(Page p) => p is FlyoutPage f ? Top(f.Detail) : p is NavigationPage n ? Top(n.CurrentPage) : p;

        [Fact]
        public void SpanishChangesTheLoginTextsAndSurvivesARestart()
        {
            // The finally block always switches the app back to English.
            try
            {
                var screen = SaveLanguage(2);
                Assert.Contains("Button: Iniciar sesión", screen);
                Assert.Contains("Entry \"Contraseña\" (password)", screen);
                Assert.Contains("Button: Clínicas", screen);
                // The next screens are in Spanish too.
                Assert.Contains("Clínicas RALRIVEL en mi área", fx.Do($"tap {fx.Find("Button: Clínicas")}"));
                fx.Do("back");

                // A restart: the app's properties come back from the device's data folder, and the
                // language index starts from its default until the login page reads the stored one.
                Assert.Contains("\"login.langnum\"", File.ReadAllText(Path.Combine(fx.Device.DataDir, "properties.json")));
                global::Config.BaseConfiguration.LangNum = 0;
                // Opening settings and coming back shows the login page again. Spanish labels
                // there prove that the page read the stored "login.langnum".
                fx.Do($"tap {fx.Find("Button: Settings")}");
                Assert.Contains("Button: Iniciar sesión", fx.Do("back"));
            }
            finally
            {
                // Back to the (Spanish) login page, then English again for the other tests.
                for (int i = 0; i < 5 && (fx.Screen.Contains("< back") || fx.Screen.Contains("\n-- ")); i++) fx.Do("back");
                // English is saved again even when an assertion failed.
                SaveLanguage(1);
            }
            // The English login button confirms the restore worked.
            Assert.Contains("Button: Login\n", fx.Screen);
        }

        [Fact]
        public void AFailedBiometricCheckLeavesTheSwitchOffAndASuccessfulOneTurnsItOn()
        {
            OpenSettings();
            // The settings view model is taken from the page on top, once any flyout and
            // navigation wrappers are unwrapped.
            var vm = (DraviRia.ViewModels.BaseSettingsPageViewModel)Top(Application.Current.MainPage).BindingContext;
            try
            {
                // The switch shows to a signed-in user only; the settings screen opens from the login page,
                // so it is flipped here as its binding would.
                fx.Device.Loop.Enqueue(() => vm.IsTouchIDEnabled = true);
                // The "screen" command lets the queued change run. Turning the switch on raises
                // the biometric prompt.
                var screen = fx.Do("screen");
                Assert.Contains("-- choose: Sign in to RALRIVEL", screen);
                fx.Do("answer 1");   // Failed
                // A failed check clears both the switch and the stored setting.
                Assert.False(vm.IsTouchIDEnabled);
                Assert.False(global::Config.BaseConfiguration.UserEnableBiometricAuthentication);

                fx.Device.Loop.Enqueue(() => vm.IsTouchIDEnabled = true);
                fx.Do("screen");
                fx.Do("answer 0");   // Authenticated
                Assert.True(vm.IsTouchIDEnabled);
                Assert.True(global::Config.BaseConfiguration.UserEnableBiometricAuthentication);

                fx.Device.Loop.Enqueue(() => vm.IsTouchIDEnabled = false);   // off needs no check
                Assert.DoesNotContain("-- choose:", fx.Do("screen"));
                Assert.False(global::Config.BaseConfiguration.UserEnableBiometricAuthentication);
            }
            finally
            {
                // Biometric sign-in is turned off afterwards so that the other tests are not
                // affected.
                global::Config.BaseConfiguration.UserEnableBiometricAuthentication = false;
            }
        }

        [Fact]
        public void TheSavedServerUrlIsTheOneTheNextRequestGoesTo()
        {
            // Binding to port 0 lets the system pick a free port. The listener is stopped so that
            // HttpListener can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var other = $"http://127.0.0.1:{port}/";
            // A second HTTP server answers on that port, and the using declaration disposes it at
            // the end of the test.
            using var server = new HttpListener();
            server.Prefixes.Add(other);
            server.Start();
            // The queue is concurrent because the background thread adds paths while the test
            // reads them.
            var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
            new Thread(() =>
            {
                // Each request's path is recorded and answered with Status "1" and an empty
                // ServiceResponse. GetContext blocks until a request arrives. Once the server
                // stops, it throws, and the catch ends the thread.
                try
                {
                    while (server.IsListening)
                    {
                        var ctx = server.GetContext();
                        asked.Enqueue(ctx.Request.Url.AbsolutePath);
                        var body = Encoding.UTF8.GetBytes("{\"Status\":\"1\",\"ServiceResponse\":[]}");
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            try
            {
                var screen = OpenSettings();
                // The current server URL is shown in an entry without a label.
                Assert.Contains("Entry \"\": " + fx.ServerUrl, screen);
                // The URL entry is found by the text it currently holds.
                fx.Do($"type {fx.Find(fx.ServerUrl)} {other}");
                // The Effective Date Code entry follows its label, hence the +1.
                fx.Do($"type {fx.Find("Effective Date Code") + 1} 20270101");
                fx.Do($"tap {fx.Find("Button: Save")}");
                // Saving writes both values into the app's configuration.
                Assert.Equal(other, DependencyService.Get<global::Interfaces.IConfiguration>().ApplicationBaseURL);
                Assert.Equal("20270101", global::Config.BaseConfiguration.EffDateCode);

                int before = fx.Calls("GetFilterParams").Count;
                fx.Do($"tap {fx.Find("Button: Clinics")}");
                // The clinics page's filter request reaches the new server, and the fixture's
                // server records no new call.
                Assert.Contains("/GetFilterParams", asked);
                Assert.Equal(before, fx.Calls("GetFilterParams").Count);
            }
            finally
            {
                // Settings is reopened from the login page to restore the fixture's URL and the
                // date code "0". Stopping the server ends the background thread.
                fx.ToLogin();
                OpenSettings();
                fx.Do($"type {fx.Find("URL") + 1} {fx.ServerUrl}");
                fx.Do($"type {fx.Find("Effective Date Code") + 1} 0");
                fx.Do($"tap {fx.Find("Button: Save")}");
                server.Stop();
            }
            // This runs after the finally block, so it checks that the restore took effect.
            Assert.Equal(fx.ServerUrl, DependencyService.Get<global::Interfaces.IConfiguration>().ApplicationBaseURL);
        }
    }
}
