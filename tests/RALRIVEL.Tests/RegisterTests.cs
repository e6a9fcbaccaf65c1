// Register, e-mail confirmation (OTP) and the card-select screen that sign-in pushes, against the stand-in server.
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// The "app" collection shares one AppFixture with the other test classes, and xUnit runs the
    /// tests of one collection one after another, so they take turns on the same app and screen.
    /// </summary>
    [Collection("app")]
    public class RegisterTests
    {
        readonly AppFixture fx;
        /// <summary>
        /// ToLogin runs before every test, so each one starts from the login screen whatever the
        /// previous test left open.
        /// </summary>
        public RegisterTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>Opens Register from the login screen, fills the form and taps Register; returns the screen after it.</summary>
        string Register(string email, string password, string confirm, string birthDate)
        {
            // The first tap is on the login page's Register button, which opens the form the
            // typing below fills.
            fx.Do($"tap {fx.Find("Button: Register")}");
            fx.Do($"type {fx.Find("Enter your e-mail address")} {email}");
            fx.Do($"type {fx.Find("Entry \"Password\"")} {password}");
            fx.Do($"type {fx.Find("Entry \"Confirm Password\"")} {confirm}");
            // Every registration uses this card number and ZIP, so only the e-mail, passwords and
            // birth date vary between tests.
            fx.Do($"type {fx.Find("Card Number\"")} 6001800000000060");
            fx.Do($"type {fx.Find("MM/DD/YYYY")} {birthDate}");
            fx.Do($"type {fx.Find("ZIP Code\"")} 60647");
            // The login page has been left by now, so this "Button: Register" is the form's submit
            // button. The returned screen is how callers read the resulting alert.
            return fx.Do($"tap {fx.Find("Button: Register")}");
        }

        /// <summary>The confirmation code the server keeps for the e-mail (the README's GET /_data).</summary>
        string OtpOf(string email)
        {
            using var http = new HttpClient();
            // The call blocks on .Result. The reply must hold Data.Users as an array of objects
            // with Email and Otp. "_data" is appended directly, so ServerUrl is expected to end
            // with a slash.
            var data = JsonDocument.Parse(http.GetStringAsync(fx.ServerUrl + "_data").Result).RootElement;
            // First throws InvalidOperationException when no user has this e-mail, so call it only
            // after the account exists on the server.
            return data.GetProperty("Data").GetProperty("Users").EnumerateArray()
                .First(u => u.GetProperty("Email").GetString() == email).GetProperty("Otp").GetString();
        }

        /// <summary>
        /// The server's Signup receives the password as Base64 of its MD5 digest over UTF-8 bytes.
        /// Tests then sign in through the app form with the plain "Newbie#123".
        /// </summary>
        static string Hash(string password) => Convert.ToBase64String(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(password)));

        /// <summary>
        /// A new account made on the server (so that the sample accounts other tests sign in with
        /// keep their state): signed up with the first card, then the others added; returns its session token.
        /// </summary>
        string AccountOnServer(string email, params (string Card, string Zip, string Birth)[] cards)
        {
            // cards[0] is the sign-up card, so at least one card must be passed or this throws
            // IndexOutOfRangeException. LoginType "1" is the e-mail sign-up kind.
            var signup = fx.ServerCall("Signup", new { LoginEmail = email, LoginPassword = Hash("Newbie#123"), LoginType = "1", EBTCard = cards[0].Card, ZipCode = cards[0].Zip, BirthDate = cards[0].Birth });
            var token = signup.GetProperty("ServiceResponse")[0].GetProperty("Token").GetString();
            // The remaining cards are added under the new token with an empty nickname, and their
            // replies are not checked.
            foreach (var (card, zip, birth) in cards.Skip(1))
                fx.ServerCall("AddAccount", new { Token = token, EBTCard = card, ZipCode = zip, BirthDate = birth, NickName = "" });
            // Callers need the token for later ManageAccount calls.
            return token;
        }

        [Fact]
        public void NewAccountRegistersAndSignsInAgainWithItsConfirmationCode()
        {
            // The tick count makes the e-mail new on every run, so the server never reports an
            // existing account.
            var email = $"new{DateTime.Now.Ticks}@example.com";
            var screen = Register(email, "Newbie#123", "Newbie#123", "07/22/1992");
            Assert.Contains("Registration successful.", screen);
            // Dismissing the success alert lands on the signed-in menu.
            fx.Do("answer 0");
            Assert.Contains("= menu", fx.Screen);

            // Signed out, the unconfirmed e-mail leads to the OTP page; the code the server sent signs in.
            fx.SignOut();
            // Registering did not confirm the e-mail, so signing in again reaches the unverified
            // prompt.
            screen = fx.SignIn(email, "Newbie#123");
            Assert.Contains("Your e-mail is not verified yet", screen);
            fx.Do("answer yes");
            // The code is read from the server's data, as the user would read it from the mail.
            fx.Do($"type {fx.Find("Enter Confirmation Code")} {OtpOf(email)}");
            screen = fx.Do($"tap {fx.Find("Button: Verify")}");
            Assert.Contains("-- alert: Success", screen);
            fx.Do("answer 0");
            Assert.Contains("= menu", fx.Screen);
            // The menu shows the registered card grouped in fours.
            Assert.Contains("6001 8000 0000 0060", fx.Screen);
        }

        [Fact]
        public void ARememberedPasswordIsKeptInSecureStorageAtRegister()
        {
            // RememberLoginPassword is a global setting shared by all tests. The finally block
            // turns it off and clears the stored password even when an assertion fails.
            global::Config.BaseConfiguration.RememberLoginPassword = true;
            try
            {
                Register($"keep{DateTime.Now.Ticks}@example.com", "Newbie#123", "Newbie#123", "07/22/1992");
                fx.Do("answer 0");
                // The password must be absent from the plain App.Properties and present in secure
                // storage.
                Assert.False(fx.Device.App.Properties.ContainsKey("login.Password"));
                Assert.Equal("Newbie#123", global::Config.BaseConfiguration.GetStoredValue("login.Password"));
            }
            finally
            {
                global::Config.BaseConfiguration.RememberLoginPassword = false;
                global::Config.BaseConfiguration.SetStoredValue("login.Password", null);
            }
        }

        [Fact]
        public void ExistingEmailShowsTheServersMessage()
        {
            // The sample account's e-mail is already on the server, so the server refuses this
            // sign-up.
            var screen = Register(AppFixture.Email, "Newbie#123", "Newbie#123", "07/22/1992");
            Assert.Contains("Email account already exists.", screen);
            // Answering "no" to the alert leaves the user on the Register form.
            fx.Do("answer no");
            Assert.Contains("== Register", fx.Screen);
        }

        [Fact]
        public void FutureBirthDateAndMismatchedPasswordsAreRefusedBeforeAnyRequest()
        {
            // The count taken here lets the last assertion prove that none of the three refusals
            // sent a Signup request.
            int before = fx.Calls("Signup").Count;
            // Month 13 and day 45 fail the format check before the date is compared with today.
            var screen = Register("later@example.com", "Newbie#123", "Newbie#123", "13/45/1990");
            Assert.Contains("Birth Date in MM/DD/YYYY format", screen);
            fx.Do("answer 0");
            // With the invariant culture the "/" in the format is always a slash. Today plus two
            // days is a well-formed date in the future.
            fx.Do($"type {fx.Find("MM/DD/YYYY")} {DateTime.Now.AddDays(2).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)}");
            screen = fx.Do($"tap {fx.Find("Button: Register")}");
            Assert.Contains("Birth date cannot be future date", screen);
            fx.Do("answer 0");
            // The confirmation now differs by one character and the birth date is valid again, so
            // the password mismatch is the only error left.
            fx.Do($"type {fx.Find("Entry \"Confirm Password\"")} Newbie#124");
            fx.Do($"type {fx.Find("MM/DD/YYYY")} 07/22/1992");
            screen = fx.Do($"tap {fx.Find("Button: Register")}");
            Assert.Contains("New password and confirm password didn't match", screen);
            Assert.Equal(before, fx.Calls("Signup").Count);
        }

        [Fact]
        public void WrongConfirmationCodeIsRefusedAndTheRightOneSignsIn()
        {
            var email = $"otp{DateTime.Now.Ticks}@example.com";
            // The account is created directly on the server and its e-mail is never confirmed, so
            // the app's sign-in takes the OTP path.
            AccountOnServer(email, ("6001800000000060", "60647", "07/22/1992"));
            var screen = fx.SignIn(email, "Newbie#123");
            Assert.Contains("Your e-mail is not verified yet", screen);
            fx.Do("answer yes");
            fx.Do($"type {fx.Find("Enter Confirmation Code")} 111111");
            screen = fx.Do($"tap {fx.Find("Button: Verify")}");
            Assert.Contains("Please enter valid Confirmation Code details", screen);
            fx.Do("answer 0");
            // After the refusal alert the code-entry page stays open for another try.
            Assert.Contains("Enter Confirmation Code", fx.Screen);
            fx.Do($"type {fx.Find("Enter Confirmation Code")} {OtpOf(email)}");
            fx.Do($"tap {fx.Find("Button: Verify")}");
            fx.Do("answer 0");
            Assert.Contains("= menu", fx.Screen);
        }

        [Fact]
        public void NoDefaultCardLeadsToCardSelectAndTheChosenCardSignsIn()
        {
            // Two verified cards and no default one: the default card the account was made with is removed.
            var email = $"cards{DateTime.Now.Ticks}@example.com";
            // Three cards are added; the first is the one the account was signed up with.
            var token = AccountOnServer(email, ("6001800000000037", "60614", "09/30/1985"), ("6001800000000045", "60614", "09/30/1985"), ("6001800000000060", "60647", "07/22/1992"));
            // Remove = "1" drops that first card, leaving two cards and no default.
            fx.ServerCall("ManageAccount", new { Token = token, EBTCard = "6001800000000037", Remove = "1", AddDefault = "0" });
            // Confirming the e-mail on the server lets the sign-in below skip the OTP page.
            fx.ServerCall("ValidateOTP", new { LoginEmail = email, OtpCode = OtpOf(email) });

            var screen = fx.SignIn(email, "Newbie#123");
            Assert.Contains("== Select EBT Card", screen);
            // Proceed is hidden until a card row is chosen.
            Assert.DoesNotContain("Button: Proceed", screen);
            // Of the two remaining cards, row 1 is the one ending 0060, which the menu and the
            // SelectAccount request below confirm.
            fx.Do($"row {fx.Find("List:")} 1");
            screen = fx.Do($"tap {fx.Find("Button: Proceed")}");
            Assert.Contains("-- alert: Confirm", screen);
            fx.Do("answer yes");
            Assert.Contains("= menu", fx.Screen);
            Assert.Contains("6001 8000 0000 0060", fx.Screen);
            // The request carries the card number without the display spacing.
            Assert.Equal("6001800000000060", fx.Calls("SelectAccount").Last()["EBTCard"]);
        }
    }
}
