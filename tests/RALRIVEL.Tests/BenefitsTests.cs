// Benefits: this month's balance, future months, benefit detail, through the app's start.
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class BenefitsTests
    {
        readonly AppFixture fx;
        public BenefitsTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Reaches Benefits through the side menu. It takes row 2 of the menu list, which
        /// MenuShowsTheUserAndEachItemOpensItsScreen expects to be Benefits (0 Home, 1
        /// Appointments, 2 Benefits).
        /// </summary>
        string OpenBenefits(string email = AppFixture.Email, string password = AppFixture.Password)
        {
            fx.SignIn(email, password);
            fx.Do("menu");
            return fx.Do($"row {fx.Find("List:")} 2");
        }

        [Fact]
        public void CurrentMonthShowsEachBenefitWithItsRemainingAmountAndUsedUpOnes()
        {
            var screen = fx.SignIn(AppFixture.Email, AppFixture.Password);
            // The home screen's Food Balance button is a second way to reach the same Benefits
            // screen.
            screen = fx.Do($"tap {fx.Find("Button: Food Balance")}");
            Assert.Contains("== Benefits ==", screen);
            // Every value, unit and name is its own tappable element line. The "] " prefix and "
            // (tap)" suffix tie each string to a whole element text, so "] 0.00  (tap)" cannot
            // match inside "] 10.00  (tap)".
            foreach (var line in new[] { "GAL", "2.50", "Milk, whole or low fat", "Cheese", "0.00", "Eggs, large, white", "$$$", "4.50", "Fruits and vegetables" })
                Assert.Contains("] " + line + "  (tap)", screen);
            // Eggs are used up (0.00): the "Used" heading shows.
            Assert.Contains("] Used\n", screen);
        }

        [Fact]
        public void AFutureMonthShowsItsOwnBenefits()
        {
            OpenBenefits();
            var month = DateTime.Today.AddMonths(1);
            // The month buttons are found by their "MMMM yyyy" label in the "en" culture, so the
            // label does not depend on the machine's culture. AddMonths rolls the year over, so a
            // run in December looks for January of the next year.
            var screen = fx.Do($"tap {fx.Find(month.ToString("MMMM yyyy", CultureInfo.GetCultureInfo("en")))}");
            Assert.Contains("] 4.00  (tap)", screen);
            Assert.Contains("] 11.00  (tap)", screen);
            Assert.DoesNotContain("Cheese", screen);
            Assert.DoesNotContain("] Used\n", screen);
            // Last() takes the newest GetFutureBenefits call the server recorded. Its IssueYear
            // and IssueMonth must match the tapped month, and they are compared as strings because
            // Calls returns string values.
            var call = fx.Calls("GetFutureBenefits").Last();
            Assert.Equal($"{month.Year}", call["IssueYear"]);
            Assert.Equal($"{month.Month}", call["IssueMonth"]);
            // Another month replaces these tiles; its whole 10.00 is no used-up benefit.
            screen = fx.Do($"tap {fx.Find(month.AddMonths(1).ToString("MMMM yyyy", CultureInfo.GetCultureInfo("en")))}");
            // After the second month is tapped, its own tile shows and the first month's 4.00 tile
            // must be gone.
            Assert.Contains("] 10.00  (tap)", screen);
            Assert.DoesNotContain("] 4.00  (tap)", screen);
            Assert.DoesNotContain("] Used\n", screen);
        }

        [Fact]
        public void DetailFormatsMoneyAndUnitBenefits()
        {
            OpenBenefits();
            // Tapping a benefit opens Details. A money benefit is shown with "$" and two decimals,
            // a unit benefit with its amount and unit.
            var screen = fx.Do($"tap {fx.Find("Fruits and vegetables")}");
            Assert.Contains("== Details ==", screen);
            Assert.Contains("Issued Quantity is $11.00", screen);
            Assert.Contains("Remaining Quantity is $4.50", screen);
            // The "&" of "Fruits & vegetables" reaches the detail page escaped, not as a query separator.
            Assert.Contains("title=Fruits%20%26%20vegetables&", screen);

            fx.Do("back");
            screen = fx.Do($"tap {fx.Find("Milk, whole or low fat")}");
            // The issued 4 shows without decimals, while the remaining 2.50 keeps them.
            Assert.Contains("Issued Quantity is 4 GAL", screen);
            Assert.Contains("Remaining Quantity is 2.50 GAL", screen);
        }

        [Fact]
        public void CapCheckedMoneyBenefitShowsTheNoticeInsteadOfABalance()
        {
            OpenBenefits();
            var month = DateTime.Today.AddMonths(2);
            // In the month two ahead, the test expects the money benefit's detail to show the
            // dollar-limit notice in place of the remaining line.
            fx.Do($"tap {fx.Find(month.ToString("MMMM yyyy", CultureInfo.GetCultureInfo("en")))}");
            var screen = fx.Do($"tap {fx.Find("Fruits and vegetables")}");
            Assert.Contains("== Details ==", screen);
            Assert.Contains("Issued Quantity is $11.00", screen);
            Assert.Contains("This benefit has a dollar limit. Please check the remaining dollar amount before you shop.", screen);
            Assert.DoesNotContain("Remaining Quantity is", screen);
        }

        [Fact]
        public void AHouseholdWithNoBenefitsShowsTheEmptyMessage()
        {
            fx.SignIn("empty@example.com", "Empty#1234");
            var screen = fx.Do($"tap {fx.Find("Button: Food Balance")}");
            Assert.Contains("== Benefits ==", screen);
            Assert.Contains("Benefits are not available.", screen);
            // No "(tap)" marker at all means no benefit tile was drawn.
            Assert.DoesNotContain("(tap)", screen);
        }
    }
}
