// Sign in and sign out on the login screen, against the stand-in server.
using System.Linq;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// The shared "app" collection runs these tests one after another on the same app and screen.
    /// </summary>
    [Collection("app")]
    public class SignInTests
    {
        readonly AppFixture fx;
        /// <summary>
        /// Each test starts from the login screen.
        /// </summary>
        public SignInTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        [Fact]
        public void SampleAccountReachesHomeWithTheUsersName()
        {
            var screen = fx.SignIn(AppFixture.Email, AppFixture.Password);
            Assert.Contains("= menu", screen);
            // Passing the screen as the message prints it when the name is missing.
            Assert.True(fx.Screen.Contains("MARIA GARCIA"), fx.Screen);
        }

        [Fact]
        public void WrongPasswordShowsTheServersMessageAndStaysOnLogin()
        {
            var screen = fx.SignIn(AppFixture.Email, "Wrong#1234");
            Assert.Contains("-- alert:", screen);
            Assert.Contains("The email address or password you entered is not correct.", screen);
            fx.Do("answer 0");
            // After the alert is dismissed the app stays on login rather than moving on.
            Assert.True(fx.OnLogin());
        }

        [Fact]
        public void InvalidEmailIsRefusedBeforeAnyRequest()
        {
            int before = fx.Calls("Login").Count;
            // The address has no dot after the "@", and the app refuses it itself. The unchanged
            // Login count below proves no request was sent.
            var screen = fx.SignIn("demo@example", AppFixture.Password);
            Assert.True(screen.Contains("Please enter a valid e-mail address"), screen);
            Assert.Equal(before, fx.Calls("Login").Count);
        }

        [Fact]
        public void EmptyPasswordShowsTheAppsOwnMessage()
        {
            int before = fx.Calls("Login").Count;
            // An empty password is also caught in the app before any Login request.
            var screen = fx.SignIn(AppFixture.Email, "");
            Assert.Contains("Please enter Password", screen);
            Assert.Equal(before, fx.Calls("Login").Count);
        }

        [Fact]
        public void ARememberedPasswordIsKeptInSecureStorageAndFilledInAgain()
        {
            // The global setting and the stored password are reset in finally, so later tests sign
            // in without a remembered password.
            global::Config.BaseConfiguration.RememberLoginPassword = true;
            try
            {
                fx.SignIn(AppFixture.Email, AppFixture.Password);
                Assert.Contains("= menu", fx.Screen);
                // The password must not sit in the plain App.Properties, only in secure storage.
                Assert.False(fx.Device.App.Properties.ContainsKey("login.Password"));
                Assert.Equal(AppFixture.Password, global::Config.BaseConfiguration.GetStoredValue("login.Password"));
                fx.SignOut();
                // After sign-out the login form fills the password back in, shown as one star per
                // character.
                Assert.Contains("(password): " + new string('*', AppFixture.Password.Length), fx.Screen);
            }
            finally
            {
                global::Config.BaseConfiguration.RememberLoginPassword = false;
                global::Config.BaseConfiguration.SetStoredValue("login.Password", null);
            }
        }

        [Fact]
        public void SignOutReturnsToLogin()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            Assert.Contains("= menu", fx.Screen);
            fx.SignOut();
            Assert.True(fx.OnLogin(), fx.Screen);
        }
    }
}
