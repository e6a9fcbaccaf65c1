// UPC scan and UPC submit, through the app's start: Home's UPC Scan tile, the scanner, the result.
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// The tests run one after another in the "app" collection and share the signed-in app.
    /// </summary>
    [Collection("app")]
    public class UpcTests
    {
        readonly AppFixture fx;
        public UpcTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Polls the screen until the text appears or the time limit passes. It returns the last
        /// screen either way, so the caller's assertion reports what was actually shown.
        /// </summary>
        string Until(string text, int seconds = 15)
        {
            var clock = Stopwatch.StartNew();
            string screen;
            while (!(screen = fx.Screen).Contains(text) && clock.Elapsed.TotalSeconds < seconds) fx.Device.WaitIdle(500);
            return screen;
        }

        /// <summary>Signed in, on the scanner (Home's UPC Scan tile).</summary>
        void OpenScanner()
        {
            // The scanner is reached only after sign-in, through Home's UPC Scan tile.
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            fx.Do($"tap {fx.Find("Button: UPC Scan")}");
            Assert.Contains("Scanner:", Until("Scanner:"));
        }

        /// <summary>Taps press-to-scan (analysis starts a second later), scans the code, waits for the result page.</summary>
        string Scan(string code, string expect)
        {
            fx.Do($"tap {fx.Find("presstoscan")}");
            // Waiting for "camera on" makes sure the scanner is running before a code is fed to
            // it.
            Until("camera on");
            // The "scan" command feeds the code to the scanner, and the reply echoes what was
            // scanned.
            var answer = fx.Do("scan " + code);
            Assert.Contains("scanned " + code, answer);
            return Until(expect);
        }

        /// <summary>From the result page, "Scan a New Item" opens the scanner again.</summary>
        void ScanAgain()
        {
            fx.Do($"tap {fx.Find("Button: Scan a New Item")}");
            Until("Scanner:");
        }

        [Fact]
        public void AnApprovedCodeShowsTheFamilysBalanceAndDates()
        {
            OpenScanner();
            var screen = Scan("041303001011", "Benefit End Date");
            Assert.Contains("== UPC Scan ==", screen);
            // Each line is wrapped in "] " and "\n", so it must match a whole element rather than
            // part of one.
            foreach (var line in new[] { "RALRIVEL Approved", "Milk, whole or low fat", "4 GAL", "2.50 GAL", "Image: checkmark.png" })
                Assert.Contains("] " + line + "\n", screen);
            var month = DateTime.Today;
            // The first day of the current month is built from today, so the test does not depend
            // on the day it runs.
            Assert.Contains($"] {new DateTime(month.Year, month.Month, 1):MM/dd/yyyy}\n", screen);
            // The lookup request carries the code exactly as scanned.
            Assert.Equal("041303001011", fx.Calls("UPCLookup").Last()["UPC"]);
            // A whole balance of 10.00 is a balance, not a used-up benefit.
            ScanAgain();
            screen = Scan("072250011372", "Benefit End Date");
            Assert.Contains("] 10 OZ\n", screen);
            Assert.Contains("] Image: checkmark.png\n", screen);
        }

        [Fact]
        public void AnApprovedCodeTheFamilyHasNoBenefitForSaysSo()
        {
            OpenScanner();
            // A code for which the family has no benefit shows neither a balance nor a Submit
            // button.
            var screen = Scan("016000275287", "Not Issued Benefits");
            Assert.Contains("Toasted oat cereal", screen);
            Assert.DoesNotContain("Food Balance", screen);
            Assert.DoesNotContain("Button: Submit", screen);
        }

        [Fact]
        public void AnUnknownCodeIsNotApprovedAndItsReviewStatusDecidesTheSubmitButton()
        {
            OpenScanner();
            var screen = Scan("012345678905", "Not RALRIVEL Approved");
            Assert.Contains("Image: crossmark.png", screen);
            Assert.Contains("click the Submit button", screen);
            Assert.Contains("Button: Submit", screen);
            // An unknown code leads to a status request for that code.
            Assert.Equal("012345678905", fx.Calls("UPCLookupStatus").Last()["UPC"]);

            // Submitted earlier: under review, rejected, approved - no new submission.
            foreach (var (code, text) in new[] { ("021000658831", "under review"), ("049000028911", "reviewed and not approved"), ("038000138416", "has been approved") })
            {
                ScanAgain();
                screen = Scan(code, "Not RALRIVEL Approved");
                // After the not-approved result appears, the test waits again for the status text
                // before checking it.
                screen = Until(text);
                Assert.Contains(text, screen);
                Assert.DoesNotContain("Button: Submit", screen);
            }
        }

        [Fact]
        public void TheScannerRefusesLettersAndDropsTheLeadingZeroOfA14DigitCode()
        {
            OpenScanner();
            fx.Do($"tap {fx.Find("presstoscan")}");
            Until("camera on");
            // A code with a letter in it is refused with an error alert.
            var screen = fx.Do("scan 04130A001011");
            Assert.Contains("-- alert: Error", screen);
            Assert.Contains("Invalid", screen, StringComparison.OrdinalIgnoreCase);
            fx.Do("answer no");

            // The wait gives the scanner time to start analysing again after the alert before the
            // next scan.
            fx.Device.WaitIdle(1500);
            screen = Scan("00041303001011", "Benefit End Date");
            Assert.Contains("Milk, whole or low fat", screen);
            // The 14-digit code 00041303001011 loses its leading zero, so the 13-digit
            // 0041303001011 is sent.
            Assert.Equal("0041303001011", fx.Calls("UPCLookup").Last()["UPC"]);
        }

        [Fact]
        public void ASubmittedCodeReadsBackAsUnderReview()
        {
            var photo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "upc-test-photo.png");
            // This image file is read back later to check the UPCImage that was sent.
            System.IO.File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            OpenScanner();
            Scan("099887766554", "Button: Submit");
            fx.Do($"tap {fx.Find("Button: Submit")}");
            // Continue opens the Submit UPC page, which shows the scanned code.
            var screen = fx.Do($"tap {fx.Find("Button: Continue")}");
            Assert.Contains("== Submit UPC ==", screen);
            Assert.Contains("] 099887766554\n", screen);

            // Three photos: front, nutrition facts, ingredients; each taken, then kept.
            foreach (var step in new[] { "Front of Product", "Nutrition Facts", "Ingredients" })
            {
                Assert.Contains(step, fx.Screen);
                // The shutter button shows the step it took last ("Take photo" at first).
                screen = fx.Do($"tap {fx.Find("] 099887766554") + 1}");
                Assert.Contains("the app asks", screen);
                // The "path" command answers the app's photo request with the file.
                fx.Do("path " + photo);
                fx.Do($"tap {fx.Find("Button: Keep")}");
            }
            // After the third photo is kept, the category picker appears.
            screen = Until("Picker");
            Assert.Contains("Other", screen);

            // No category yet: the app says so and sends nothing.
            screen = fx.Do($"tap {fx.Find("Button: Submit")}");
            Assert.Contains("-- alert: Error", screen);
            fx.Do("answer 0");
            // No UPCSubmit request is recorded when no category has been chosen.
            Assert.Empty(fx.Calls("UPCSubmit"));

            // Picker item 4 is sent as CategoryID "5".
            fx.Do($"pick {fx.Find("Picker")} 4");
            fx.Do($"type {fx.Find("Entry")} Oat bars, 6 pack");
            screen = fx.Do($"tap {fx.Find("Button: Submit")}");
            Assert.Contains("submitted for review", screen);
            var call = fx.Calls("UPCSubmit").Single();
            Assert.Equal("099887766554", call["UPC"]);
            Assert.Equal("5", call["CategoryID"]);
            Assert.Equal("Oat bars, 6 pack", call["Description"]);
            // The photo is sent as the Base64 text of the file's bytes.
            Assert.Equal(Convert.ToBase64String(System.IO.File.ReadAllBytes(photo)), call["UPCImage"]);

            fx.Do("answer 0");
            // After the alert, the code shows as under review, and no Submit button is offered.
            screen = Until("under review");
            Assert.Contains("] 099887766554\n", screen);
            Assert.DoesNotContain("Button: Submit", screen);
        }
    }
}
