// Find clinics and WIC stores: from the login page's buttons before sign-in and from the menu after it; the
// list near the device's location, the radius slider, the clinic-type filters, the address/ZIP search and the
// details (call, directions, e-mail).
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class PlacesTests
    {
        readonly AppFixture fx;
        public PlacesTests(AppFixture fx)
        {
            this.fx = fx;
            fx.ToLogin();
            fx.Do("location 41.8781 -87.6298");   // the Loop, Chicago
        }

        string Open(string button, string wait = "Loop Family")
        {
            fx.Do($"tap {fx.Find("Button: " + button)}");
            return WaitFor(wait);
        }

        /// <summary>The screen once it shows <paramref name="text"/> (a server reply can outlast the device's idle wait).</summary>
        string WaitFor(string text)
        {
            for (int i = 0; i < 25 && !fx.Screen.Contains(text); i++) fx.Device.WaitIdle(400);
            return fx.Screen;
        }

        static int Row(string screen, string text) =>
            screen.Split('\n').Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\s+\d+\. ")).ToList().FindIndex(l => l.Contains(text));

        /// <summary>Moves the radius slider to <paramref name="miles"/> as a finger would (the page maps the position back to miles).</summary>
        void Slide(int miles)
        {
            fx.Do($"type {fx.Find("Slider:")} {Math.Pow(miles / 50.0, 0.5).ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            fx.Device.WaitIdle(1000);
        }

        [Fact]
        public void ClinicsNearTheLocationInDistanceOrderAndAFarOneOnceTheRadiusGrows()
        {
            var screen = Open("Clinics");
            Assert.Contains("Clinics In My Area", screen);
            Assert.Contains("10 miles", screen);   // the default radius holds more than MinClinics
            var names = new[] { "Loop Family", "Near North", "South Loop", "West Side", "Lakeview" };
            Assert.Equal(Enumerable.Range(0, 5), names.Select(n => Row(screen, n)));
            Assert.Contains("Loop Family WIC Clinic | 0.4 mi", screen);
            Assert.DoesNotContain("Evanston", screen);
            var sent = fx.Calls("GetNearbyClinics").Last();
            Assert.Equal(41.8781, double.Parse(sent["Lat"], CultureInfo.InvariantCulture));

            Slide(15);
            screen = fx.Screen;
            Assert.Equal(5, Row(screen, "Evanston"));
            Assert.DoesNotContain("Joliet", screen);
            Slide(50);
            Assert.Equal(6, Row(fx.Screen, "Joliet"));
            Slide(2);
            Assert.Equal(0, Row(fx.Screen, "Loop Family"));
            Assert.Equal(-1, Row(fx.Screen, "West Side"));
        }

        [Fact]
        public void AFilterHidesAKindUntilItIsCheckedAgain()
        {
            Open("Clinics");
            fx.Do($"tap {fx.Find("Button: Show Filters")}");
            var screen = fx.Screen;
            Assert.Contains("Button: Hospital\n", screen);          // labels from GetFilterParams
            Assert.DoesNotContain("Button: Clinic\n", screen);      // no clinic of that kind nearby: its filter is hidden
            Assert.Contains("(3/5)", screen);                       // clinics with phone: 3 within the radius of 5 fetched
            fx.Do($"tap {fx.Find("Button: Hospital")}");
            Assert.Contains("Button: Apply Filters", fx.Screen);
            fx.Do($"tap {fx.Find("Button: Apply Filters")}");
            screen = WaitFor("3. Lakeview");
            Assert.Equal(-1, Row(screen, "South Loop Community Hospital"));
            Assert.Equal(3, Row(screen, "Lakeview Hospital"));     // "Hospital with phone" is another kind
            fx.Do($"tap {fx.Find("Button: Show Filters")}");
            fx.Do($"tap {fx.Find("Button: Hospital")}");
            fx.Do($"tap {fx.Find("Button: Apply Filters")}");
            screen = WaitFor("4. Lakeview");
            Assert.Equal(2, Row(screen, "South Loop Community Hospital"));
        }

        [Fact]
        public void AZipSearchMovesTheListAndAnUnknownAddressIsRefused()
        {
            Open("Clinics");
            fx.Do($"type {fx.Find("Enter address or ZIP code")} 100 Example Pkwy, Joliet, IL 60432");
            var screen = WaitFor("0. Joliet");
            Assert.Equal(0, Row(screen, "Joliet Regional"));
            Assert.Equal(41.537, double.Parse(fx.Calls("GetNearbyClinics").Last()["Lat"], CultureInfo.InvariantCulture));
            // Fewer than MinClinics (3) near Joliet: the radius grows until three are listed, not to the maximum.
            Assert.InRange(screen.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\s+\d+\. ")), 3, 5);
            Assert.DoesNotContain("Evanston", screen);

            screen = fx.Do($"type {fx.Find("Enter address or ZIP code")} Atlantis");
            Assert.Contains("-- alert: Error", screen);
            Assert.Contains("valid address", screen);
            fx.Do("answer ok");
            Assert.Equal(0, Row(fx.Screen, "Joliet Regional"));   // the list stays where it was
        }

        [Fact]
        public void AClinicsDetailsOfferDirectionsCallAndEMail()
        {
            Open("Clinics");
            var (list, row) = fx.FindRow("Loop Family");
            var screen = fx.Do($"row {list} {row}");
            Assert.Contains("-- choose: Loop Family WIC Clinic", screen);
            Assert.Contains("answer 0 = Directions, answer 1 = Call, answer 2 = E-mail", screen);
            Assert.Contains("tel:312-555-0101", fx.Do("answer 1"));
            fx.Do($"row {list} {row}");
            Assert.Contains("geo:0,0?q=100+W+Example+St", fx.Do("answer 0"));
            fx.Do($"row {list} {row}");
            Assert.Contains("to: loop.clinic@example.org", fx.Do("answer 2"));
        }

        [Fact]
        public void StoresShowTheirTypeAndOfferDirectionsAndCall()
        {
            Open("Stores", "Fresh Basket");
            fx.Do("back");
            // A second visit opens a new page; the first one must not answer the row tap too.
            var screen = Open("Stores", "Fresh Basket");
            Assert.Contains("5 miles", screen);   // the default store radius
            Assert.Contains("Fresh Basket Supermarket | 0.5 mi | Supermarket", screen);
            Assert.Contains("Main Street Pharmacy | 1.4 mi | Pharmacy", screen);
            Assert.DoesNotContain("Naperville", screen);
            var (list, row) = fx.FindRow("Main Street Pharmacy");
            screen = fx.Do($"row {list} {row}");
            Assert.Contains("answer 0 = Directions, answer 1 = Call, answer 2 = Cancel", screen);
            screen = fx.Do("answer 1");
            Assert.Contains("tel:312-555-0203", screen);
            Assert.DoesNotContain("-- choose:", screen);
            fx.Do($"type {fx.Find("Enter address or ZIP code")} Naperville");
            screen = WaitFor("0. Naperville");
            Assert.Equal(0, Row(screen, "Naperville Grocers"));
        }

        [Fact]
        public void AfterSignInTheMenuOpensClinicsAndStores()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            fx.Do("menu");
            var (list, row) = fx.FindRow("Clinics");
            fx.Do($"row {list} {row}");
            var screen = WaitFor("0. Loop Family");
            Assert.Contains("Clinics In My Area", screen);
            Assert.Equal(0, Row(screen, "Loop Family"));
            fx.Do("menu");
            (list, row) = fx.FindRow("Stores");
            fx.Do($"row {list} {row}");
            Assert.Equal(0, Row(WaitFor("0. Fresh Basket"), "Fresh Basket"));
        }
    }
}
