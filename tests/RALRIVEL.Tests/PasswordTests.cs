// Forgot password, forgot user ID (from the login screen) and change password (from the menu), against the stand-in server.
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another. That matters here because these
    /// tests change the sample user's password and the app's screen, and the other tests in the
    /// "app" collection sign in with that password.
    /// </summary>
    [Collection("app")]
    public class PasswordTests
    {
        readonly AppFixture fx;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from the login screen.
        /// </summary>
        public PasswordTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Passwords go to the server as the Base64 text of the MD5 digest of their UTF-8 bytes.
        /// The direct Login and ChangePassword calls below must use this same form, or the server
        /// would not match them.
        /// </summary>
        static string Hash(string password) => Convert.ToBase64String(MD5.HashData(Encoding.UTF8.GetBytes(password)));

        /// <summary>Gives the sample user back the password the other tests sign in with.</summary>
        void RestoreDemoPassword(string current)
        {
            // The test signs in straight against the server with the password it left behind. If
            // that fails, the password was never changed (for example, an assertion failed
            // earlier), so there is nothing to restore and the method returns.
            var login = fx.ServerCall("Login", new { LoginEmail = AppFixture.Email, LoginPassword = Hash(current), LoginType = "1" });
            if (login.GetProperty("Status").GetString() != "1") return;
            // ChangePassword needs the session token. It is taken from the first entry of
            // ServiceResponse.
            var token = login.GetProperty("ServiceResponse")[0].GetProperty("Token").GetString();
            fx.ServerCall("ChangePassword", new { Token = token, OldPassword = Hash(current), NewPassword = Hash(AppFixture.Password) });
        }

        /// <summary>Opens "Forgot Password" and asks for a reset with the e-mail and the detail the page asks for (card, ZIP code or birth date, chosen at random).</summary>
        string AskReset(string email, string card, string zip, string birth)
        {
            fx.Do($"tap {fx.Find("Button: Forgot Password")}");
            fx.Do($"type {fx.Find("Entry \"E-mail Address\"")} {email}");
            // The page asks for only one of the three details, so the screen text decides which
            // field to fill. The birth date field is found by its placeholder rather than by its
            // label.
            if (fx.Screen.Contains("Entry \"Mailing Address ZIP Code\""))
                fx.Do($"type {fx.Find("Entry \"Mailing Address ZIP Code\"")} {zip}");
            else if (fx.Screen.Contains("Entry \"Cardholder Birth Date\""))
                fx.Do($"type {fx.Find("Entry \"in MM/DD/YYYY format\"")} {birth}");
            else
                fx.Do($"type {fx.Find("Card Number\"")} {card}");
            // The screen after the tap is returned so that callers can check the server's reply.
            return fx.Do($"tap {fx.Find("Button: Reset Password")}");
        }

        [Fact]
        public void ForgotPasswordWithRightDetailsLetsTheUserSignInWithTheNewPassword()
        {
            // The finally block puts the sample password back even when an assertion fails.
            try
            {
                AskReset(AppFixture.Email, "6001800000000011", "60601", "04/12/1990");
                fx.Do($"type {fx.Find("Entry \"Password\"")} Reset#2024");
                fx.Do($"type {fx.Find("Entry \"Confirm Password\"")} Reset#2024");
                var screen = fx.Do($"tap {fx.Find("Button: Change Password")}");
                Assert.Contains("Your password has been changed successfully.", screen);
                // Dismissing the success alert should lead back to the login page.
                fx.Do("answer 0");
                Assert.True(fx.OnLogin(), fx.Screen);
                // Signing in with the new password proves that the reset reached the server. The
                // menu marker appears only after a successful sign-in.
                fx.SignIn(AppFixture.Email, "Reset#2024");
                Assert.Contains("= menu", fx.Screen);
            }
            finally { RestoreDemoPassword("Reset#2024"); }
        }

        [Fact]
        public void WrongDetailsShowTheInvalidAccountMessage()
        {
            var screen = AskReset(AppFixture.Email, "6001800000000037", "60614", "01/01/1980");
            Assert.Contains("Invalid RALRIVEL account information.", screen);
            // Once the alert is dismissed, the new-password form must not appear.
            fx.Do("answer no");
            Assert.DoesNotContain("Button: Change Password", fx.Screen);
        }

        [Fact]
        public void ForgotUserIdShowsTheEmailAndRemembersItAsTheUserName()
        {
            // "Forgot User ID" is reached from the Forgot Password page, not from the login page.
            fx.Do($"tap {fx.Find("Button: Forgot Password")}");
            fx.Do($"tap {fx.Find("Button: Forgot User ID")}");
            fx.Do($"type {fx.Find("Card Number\"")} 6001800000000011");
            fx.Do($"type {fx.Find("MM/DD/YYYY")} 04/12/1990");
            fx.Do($"type {fx.Find("ZIP Code\"")} 60601");
            var screen = fx.Do($"tap {fx.Find("Button: Get User ID")}");
            Assert.Contains("Your user ID is demo@example.com", screen);
            // Answering yes is what copies the e-mail address into the login page's User entry.
            fx.Do("answer yes");
            Assert.True(fx.OnLogin(), fx.Screen);
            Assert.Contains("Entry \"User\": demo@example.com", fx.Screen);
        }

        /// <summary>Signs in and opens Change Password from the menu.</summary>
        void OpenChangePassword()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            fx.Do("menu");
            // Change Password is row 6 of the menu list, so a change in the menu's order breaks
            // this test.
            fx.Do($"row {fx.Find("List:")} 6");
            Assert.Contains("== Change Password", fx.Screen);
        }

        string Change(string current, string password, string confirm)
        {
            // The fields are typed by position: 1 is the current password, 2 the new one and 3 its
            // confirmation.
            fx.Do($"type 1 {current}");
            fx.Do($"type 2 {password}");
            fx.Do($"type 3 {confirm}");
            return fx.Do($"tap {fx.Find("Button: Change Password")}");
        }

        [Fact]
        public void ChangePasswordWorksAndAWrongCurrentPasswordIsRefused()
        {
            OpenChangePassword();
            try
            {
                var screen = Change("Wrong#1234", "Change#2024", "Change#2024");
                Assert.Contains("-- alert: Failure", screen);
                fx.Do("answer 0");
                // Status "0" from a direct sign-in with the new password shows that the refused
                // request changed nothing.
                Assert.Equal("0", fx.ServerCall("Login", new { LoginEmail = AppFixture.Email, LoginPassword = Hash("Change#2024"), LoginType = "1" }).GetProperty("Status").GetString());

                screen = Change(AppFixture.Password, "Change#2024", "Change#2024");
                Assert.Contains("Your password was changed successfully.", screen);
                fx.Do("answer 0");
                // After the right current password is given, a direct sign-in with the new
                // password succeeds (Status "1").
                Assert.Equal("1", fx.ServerCall("Login", new { LoginEmail = AppFixture.Email, LoginPassword = Hash("Change#2024"), LoginType = "1" }).GetProperty("Status").GetString());
            }
            finally { RestoreDemoPassword("Change#2024"); }
        }

        [Fact]
        public void MismatchedNewPasswordsAreRefusedBeforeAnyRequest()
        {
            OpenChangePassword();
            // The number of ChangePassword calls is the same before and after, which proves the
            // mismatch is caught in the app before any request is sent.
            int before = fx.Calls("ChangePassword").Count;
            var screen = Change(AppFixture.Password, "Change#2024", "Change#2025");
            Assert.Contains("New password and confirm password didn't match", screen);
            Assert.Equal(before, fx.Calls("ChangePassword").Count);
        }
    }
}
