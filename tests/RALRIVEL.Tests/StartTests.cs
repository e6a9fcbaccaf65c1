// The start: the device launches MainActivity (the manifest's launcher), which loads the app and its login screen.
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly AppFixture fx;
        public StartTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        [Fact]
        public void LoginScreenShowsItsFieldsAndButtons()
        {
            var screen = fx.Screen;
            Assert.Contains("Entry \"User\"", screen);
            Assert.Contains("Entry \"Password\" (password)", screen);
            foreach (var button in new[] { "Login", "Forgot Password", "Register", "Resource Links", "Clinics", "Stores", "Settings" })
                Assert.Contains("Button: " + button + "\n", screen);
            Assert.NotNull(RALRIVEL.Droid.MainActivity.activity);   // the device started through MainActivity.OnCreate
        }

        [Fact]
        public void ServiceRequestsCarryTheApiTokenOnceMainActivityRegisteredItsEncryption()
        {
            Assert.NotNull(DependencyService.Get<global::Interfaces.IEncrypt>());
            Assert.False(string.IsNullOrEmpty(global::Config.BaseConfiguration.WebServiceAPIPassPhrase));
            int before = fx.Calls("Login").Count;
            fx.SignIn(AppFixture.Email, "Wrong#1234");
            var sent = fx.Calls("Login").Skip(before).Single();
            // What the code sends: the key as Bootstrapper leaves it after MainActivity set it.
            Assert.Equal(DependencyService.Get<global::Interfaces.IConfiguration>().WebServiceAPIKey, sent["APIToken"]);
            Assert.False(string.IsNullOrEmpty(sent["APIToken"]));
        }
    }
}
