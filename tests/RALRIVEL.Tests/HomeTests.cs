// Home dashboard, side menu, notifications and push routing, through the app's start.
using System;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class HomeTests
    {
        readonly AppFixture fx;
        public HomeTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>Lets the app work (its timers, server replies) until the screen shows <paramref name="text"/>.</summary>
        string WaitFor(string text)
        {
            // Polls in 500 ms idle rounds and gives up after 15 seconds. It returns the last
            // screen either way, so the caller's assertion shows what was on it.
            var clock = Stopwatch.StartNew();
            string screen;
            while (!(screen = fx.Screen).Contains(text) && clock.Elapsed.TotalSeconds < 15) fx.Device.WaitIdle(500);
            return screen;
        }

        /// <summary>The icon of Home's notification toolbar item (the badge).</summary>
        string Badge()
        {
            // Walks down NavigationPage.CurrentPage until it reaches the FlyoutPage. The cast
            // throws if a page on the way is neither of these.
            Page page = fx.Device.App.MainPage;
            while (!(page is FlyoutPage)) page = ((NavigationPage)page).CurrentPage;
            // Single() requires Home's detail page to have exactly one toolbar item.
            var item = ((NavigationPage)((FlyoutPage)page).Detail).CurrentPage.ToolbarItems.Single();
            // The badge is read from the icon's file name. The tests expect its suffix to follow
            // the count, so 4 messages give menu_pushnotification_4.png.
            return ((FileImageSource)item.IconImageSource).File;
        }

        [Fact]
        public void HomeGreetsTheSignedInHouseholdWithItsCardAndNutritionAlert()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            // Home fills in after the server replies, so the test waits for "Family ID" before
            // asserting on the card and the alert.
            var screen = WaitFor("Family ID");
            Assert.Contains("== Home ==", screen);
            Assert.Contains("MARIA GARCIA\n6001 8000 0000 0011", screen);
            Assert.Contains($"{DateTime.Today.AddDays(20):MM/dd/yyyy}, Nutrition education uses your Family ID.: 1000001", screen);
        }

        [Fact]
        public void BadgeCountsTheMessagesUntilTheyAreRead()
        {
            // Sets the app's stored notifications.lastdate to yesterday before sign-in. The test
            // then expects the badge to reach four.
            fx.Device.App.Properties["notifications.lastdate"] = DateTime.Today.AddDays(-1);
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            WaitFor("Family ID");
            var clock = Stopwatch.StartNew();
            while (Badge() == "menu_pushnotification_0.png" && clock.Elapsed.TotalSeconds < 10) fx.Device.WaitIdle(500);
            Assert.Equal("menu_pushnotification_4.png", Badge());

            var screen = fx.Do($"tap {fx.Find("Toolbar: Notifications")}");
            Assert.Contains("== Notifications ==", screen);
            Assert.Contains("List: 4 rows", screen);
            Assert.Contains("Your family's benefits for next month are ready.", screen);

            // Menu row 0 is Home. Once the list has been opened, returning there must show a zero
            // badge.
            fx.Do("menu");
            fx.Do($"row {fx.Find("List:")} 0");
            Assert.Equal("menu_pushnotification_0.png", Badge());
        }

        [Fact]
        public void MenuShowsTheUserAndEachItemOpensItsScreen()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            var menu = fx.Do("menu");
            Assert.Contains("Welcome Maria Garcia", menu);
            // The menu shows the family ID split by spaces (100 000 1), while Home shows 1000001.
            Assert.Contains("Family ID: 100 000 1", menu);
            var titles = new[] { "Home", "Appointments", "Benefits", "Notifications", "RALRIVEL Clinics In My Area", "Stores",
                "Change Password", "RALRIVEL Resource Links", "Classes" };
            // Title i must match menu row i. The menu is reopened whenever the screen after a row
            // is not the menu.
            for (int i = 0; i < titles.Length; i++)
            {
                if (!fx.Screen.Contains("== Menu ==")) fx.Do("menu");
                var screen = fx.Do($"row {fx.Find("List:")} {i}");
                Assert.Contains($"== {titles[i]} ==", screen);
            }
        }

        [Fact]
        public void LoginBellOpensTheGeneralMessagesAndClearsItsCount()
        {
            // The same set-up for the login screen's general messages, using the separate
            // genericlastdate property.
            fx.Device.App.Properties["notifications.genericlastdate"] = DateTime.Today.AddDays(-1);
            // Opens Settings and goes back so the login page shows again, then waits for its bell
            // to read 3.
            fx.Do($"tap {fx.Find("Button: Settings")}");
            fx.Do("back");
            Assert.Contains("ImageButton: notification_3.png", WaitFor("ImageButton: notification_3.png"));

            // Found by the "notification_" prefix, so the count in the file name does not matter.
            var screen = fx.Do($"tap {fx.Find("ImageButton: notification_")}");
            Assert.Contains("== Notifications ==", screen);
            Assert.Contains("List: 3 rows", screen);
            // The general list must not include the household's benefit message that is seen after
            // sign-in.
            Assert.DoesNotContain("Your family's benefits", screen);

            Assert.Contains("ImageButton: notification_0.png", fx.Do("back"));
        }

        [Fact]
        public void PushAboutBenefitsOpensBenefitsForASignedInUser()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            // The device's "push" command delivers a notification made of key=value fields split
            // by ";". With no pushAction field, OK is expected to open Benefits.
            var popup = fx.Do("push title=WIC;body=Your benefits are ready");
            Assert.Contains("Your benefits are ready", popup);
            var screen = fx.Do($"tap {fx.Find("Button: OK")}");
            Assert.Contains("== Benefits ==", screen);

            // A pushAction of appointment sends OK to Appointments instead.
            fx.Do("push title=WIC;body=Reminder;pushAction=appointment");
            Assert.Contains("== Appointments ==", fx.Do($"tap {fx.Find("Button: OK")}"));
        }

        [Fact]
        public void PushBeforeSignInOnlyShowsTheMessage()
        {
            var popup = fx.Do("push title=WIC;body=Your benefits are ready");
            Assert.Contains("Your benefits are ready", popup);
            // Before sign-in the popup has no OK button. Cancelling it must leave the login screen
            // in place.
            Assert.DoesNotContain("Button: OK", popup);
            fx.Do($"tap {fx.Find("Button: Cancel")}");
            Assert.True(fx.OnLogin());
        }
    }
}
