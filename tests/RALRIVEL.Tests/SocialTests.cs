// Willow chat and social sign-in (Facebook, Google) from the login screen, against the stand-in server.
// The sign-in services are stand-ins: Google answers "cancelled", Facebook's OAuth page is a web view whose
// success redirect the test follows, as the user's browser would.
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// These tests share the "app" fixture with the other classes of that collection, and xUnit
    /// runs them one after another.
    /// </summary>
    [Collection("app")]
    public class SocialTests
    {
        /// <summary>
        /// The chat URL carries this token when no user is signed in.
        /// </summary>
        const string PlaceholderToken = "99999999-9999-9999-9999-999999999999";
        /// <summary>
        /// The Facebook page redirects here on success; the token follows "#access_token=" in the
        /// fragment.
        /// </summary>
        const string SuccessRedirect = "http://www.facebook.com/connect/login_success.html#access_token=";
        readonly AppFixture fx;

        public SocialTests(AppFixture fx)
        {
            this.fx = fx;
            fx.ToLogin();
        }

        void SetStored(string key, string value)
        {
            // The write runs on the device loop, as app code would. WaitIdle returns once it has
            // run, so the value is set before the test continues.
            fx.Device.Loop.Enqueue(() => DependencyService.Get<global::Interfaces.ISecureStorage>().SetValue(key, value));
            fx.Device.WaitIdle();
        }

        /// <summary>Waits (the app's own timers run) until the screen contains <paramref name="text"/>.</summary>
        string WaitFor(string text, int seconds = 15)
        {
            // The loop polls every 200 ms and gives up after the given number of seconds. This
            // lets slower steps, such as a profile fetch, finish.
            for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < seconds; Thread.Sleep(200))
            {
                fx.Device.WaitIdle(200, 2000);
                if (fx.Screen.Contains(text)) return fx.Screen;
            }
            // The failure message includes the current screen to show where the app stopped.
            throw new Xunit.Sdk.XunitException($"\"{text}\" did not appear:\n{fx.Screen}");
        }

        /// <summary>
        /// "go" navigates the web view to the URL, as the page's own redirect would.
        /// </summary>
        void FollowRedirect(string url) => fx.Do($"go {fx.Find("WebView:")} {url}");

        string OpenFacebook()
        {
            fx.Do($"tap {fx.Find("Button: Facebook")}");
            // The returned screen shows the OAuth dialog URL the app opened.
            return WaitFor("WebView: https://www.facebook.com/dialog/oauth?");
        }

        [Fact]
        public void WillowFromLoginShowsTheLocalPageWithTheWillowIdAndClosesBackToLogin()
        {
            var screen = fx.Do($"tap {fx.Find("Button: Willow Chat")}");
            Assert.Contains("== Willow ==", screen);
            // The local page gets name, token and version as query parameters.
            Assert.Contains("WebView: file:///android_asset/Content/en/production_willow.html?name=willow-demo-0001&token=" + PlaceholderToken + "&version=1.0", screen);
            // The page's script shows an alert by navigating to the message prefix; that navigation is cancelled.
            screen = fx.Do($"go {fx.Find("WebView:")} xamarin://message/Hello%20there");
            Assert.Contains("navigation cancelled by the app", screen);
            Assert.Contains("Hello there", screen);
            fx.Do("answer 0");
            // The toolbar item closes the page and returns to login.
            fx.Do($"tap {fx.Find("Toolbar: Willow")}");
            Assert.True(fx.OnLogin(), fx.Screen);
        }

        [Fact]
        public void WillowAfterSignOutSendsThePlaceholderNotTheLastUsersTokenAndBackGoesToLogin()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            Assert.Contains("= menu", fx.Screen);
            // The signed-in user's token is captured before sign-out, so the URL can be checked
            // for it afterwards.
            var userToken = DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken;
            fx.SignOut();
            var screen = fx.Do($"tap {fx.Find("Button: Willow Chat")}");
            Assert.DoesNotContain("token=" + userToken, screen);
            Assert.Contains("token=" + PlaceholderToken, screen);
            // Signed out, back returns to the login page (not to the signed-in menu).
            fx.Do("back");
            Assert.True(fx.OnLogin(), fx.Screen);
        }

        [Fact]
        public void FacebookSignInOfAnUnknownUserLogsInAsFacebookAndLeadsToRegister()
        {
            // Both counts are taken first: exactly one new Login must follow, and no new loop
            // errors.
            int before = fx.Calls("Login").Count, errors = fx.Device.Loop.Errors.Count;
            var screen = OpenFacebook();
            Assert.Contains("client_id=YOUR_FACEBOOK_APP_ID", screen);
            // "new-fb-user" is the access token the app pulls from the redirect's fragment.
            FollowRedirect(SuccessRedirect + "new-fb-user&expires_in=5183999");
            var register = WaitFor("== Register");
            // The test asks the server's profile endpoint with the same token to learn the profile
            // the app received.
            var profile = JsonDocument.Parse(new HttpClient().GetStringAsync(fx.ServerUrl + "FacebookProfile?access_token=new-fb-user").Result).RootElement;
            var email = profile.GetProperty("email").GetString();
            // Single fails unless exactly one Login was sent since the count was taken.
            var login = fx.Calls("Login").Skip(before).Single();
            // LoginType "2" marks a Facebook login, where the server sign-up above uses "1".
            Assert.Equal("2", login["LoginType"]);
            Assert.Equal(email, login["LoginEmail"]);
            Assert.Equal(profile.GetProperty("id").GetString(), login["LoginID"]);
            // Sign-up starts with the profile's e-mail.
            Assert.Contains("Entry \"Enter your e-mail address\": " + email, register);
            Assert.Equal(errors, fx.Device.Loop.Errors.Count);
        }

        [Fact]
        public void FacebookCancelReturnsToLoginWithoutSigningIn()
        {
            int before = fx.Calls("Login").Count;
            OpenFacebook();
            // Cancelling the auth page sends no Login.
            fx.Do($"tap {fx.Find("Button: Cancel")}");
            Assert.True(fx.OnLogin(), fx.Screen);
            Assert.Equal(before, fx.Calls("Login").Count);
        }

        [Fact]
        public void FacebookRedirectWithoutTokenStaysOnTheSignInPage()
        {
            OpenFacebook();
            // With an error in the query and no access_token fragment, the app stays on the auth
            // page.
            FollowRedirect("http://www.facebook.com/connect/login_success.html?error=access_denied");
            Assert.Contains("== Authenticate ==", fx.Screen);
        }

        [Fact]
        public void FacebookProfileUnreachableShowsTheCheckYourAccountAlert()
        {
            int before = fx.Calls("Login").Count;
            // The stored profile URL is pointed at an unreachable address. The finally block
            // restores the server's endpoint so the other Facebook tests keep working.
            SetStored("FacebookAccessTokenURL", "http://127.0.0.1:9/FacebookProfile?access_token=");
            try
            {
                OpenFacebook();
                FollowRedirect(SuccessRedirect + "any");
                var screen = WaitFor("-- alert:");
                Assert.Contains("Please check your Facebook account.", screen);
                fx.Do("answer 0");
            }
            finally { SetStored("FacebookAccessTokenURL", fx.ServerUrl + "FacebookProfile?access_token="); }
            Assert.True(fx.OnLogin(), fx.Screen);
            // The profile fetch failed, so no Login request was made.
            Assert.Equal(before, fx.Calls("Login").Count);
        }

        [Fact]
        public void GoogleSignInCancelledByTheServiceStaysOnLoginWithoutALogin()
        {
            int before = fx.Calls("Login").Count, errors = fx.Device.Loop.Errors.Count;
            // The Android login renderer (NativeLoginGradientContentPageRenderer) is attached to the button's event.
            var page = (ExtendedViews.BaseLoginGradientContentPage)((NavigationPage)fx.Device.App.MainPage).CurrentPage;
            // A handler on OnGoogleSignIn must belong to the renderer, so the tap reaches the
            // native sign-in code.
            Assert.Contains(page.OnGoogleSignIn.GetInvocationList(), d => d.Target is BralaNia.Renderers.NativeLoginGradientContentPageRenderer);
            var screen = fx.Do($"tap {fx.Find("Button: Google")}");
            Assert.DoesNotContain("error:", screen);
            Assert.Equal(errors, fx.Device.Loop.Errors.Count);
            // OnLogin is checked against the screen the tap returned.
            Assert.True(fx.OnLogin(screen), screen);
            Assert.DoesNotContain("-- alert:", screen);
            Assert.Equal(before, fx.Calls("Login").Count);
        }
    }
}
