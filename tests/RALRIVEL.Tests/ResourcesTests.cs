// Resources (grouped and flat, from the login page and the menu) and report an issue, against the
// stand-in server.
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace RALRIVEL.Tests
{
    /// <summary>
    /// The tests share the "app" collection, so they run one after another on the same app.
    /// </summary>
    [Collection("app")]
    public class ResourcesTests
    {
        readonly AppFixture fx;
        public ResourcesTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Looks up the element by its text and taps it, returning the resulting screen.
        /// </summary>
        string Tap(string text) => fx.Do($"tap {fx.Find(text)}");

        // Nothing on the login page pushes the report screen: the test takes the login view model's own route to it.
        string OpenReportIssue()
        {
            // The main page is a NavigationPage, and the BindingContext of its current page is
            // cast to the login view model. The cast only works while the login page is on top,
            // which the constructor's ToLogin ensures.
            var vm = (RALRIVEL.ViewModels.LoginPageViewModel)((Xamarin.Forms.NavigationPage)fx.Device.App.MainPage).CurrentPage.BindingContext;
            // The push is posted to the device's loop so that it runs where a real tap would.
            // WaitIdle lets the navigation finish before the screen is read.
            fx.Device.Loop.Post(_ => vm.WCCPush(Enums.NavigationType.REPORTISSUESNAVIGATION), null);
            fx.Device.WaitIdle();
            return fx.Screen;
        }

        string Row(string text)
        {
            // FindRow gives the list and the row that hold the text, which the "row" command
            // needs.
            var (list, row) = fx.FindRow(text);
            return fx.Do($"row {list} {row}");
        }

        [Fact]
        public void GroupedResourcesFromLoginListTheGroupsInOrderAndOpenALink()
        {
            var screen = Tap("Button: Resource Links");
            int breastfeeding = screen.IndexOf("Button: Breastfeeding"), nutrition = screen.IndexOf("Button: Nutrition"), program = screen.IndexOf("Button: Program information");
            // IndexOf returns -1 for a missing button, so the check that the first index is above
            // 0 also proves that the Breastfeeding button is present.
            Assert.True(breastfeeding > 0 && breastfeeding < nutrition && nutrition < program, screen);
            var call = fx.Calls("GetResourceLinks").Last();
            Assert.Equal("en", call["Language"]);
            Assert.Equal("2", call["ResourceType"]);

            screen = Tap("Button: Nutrition");
            Assert.Contains("Recipe app for Android", screen);
            // The app runs on the Android device, so only the Android variant of the recipe app is
            // expected.
            Assert.DoesNotContain("Recipe app for iPhone", screen);
            screen = Row("Healthy recipes");
            // Tapping a resource row makes the app open its link, which the screen reports as an
            // "-- open:" line.
            Assert.Contains("-- open: https://www.example.org/wic/recipes", screen);
        }

        [Fact]
        public void OneGroupIsOpenAtATimeAndAPhoneLinkCallsItsNumber()
        {
            Tap("Button: Resource Links");
            var screen = Tap("Button: Breastfeeding");
            Assert.Contains("Breastfeeding helpline", screen);
            // Opening a second group closes the one that was open, and tapping the open group
            // again closes it.
            screen = Tap("Button: Program information");
            Assert.Contains("Who can get WIC", screen);
            Assert.DoesNotContain("Breastfeeding helpline", screen);
            screen = Tap("Button: Program information");
            Assert.DoesNotContain("Who can get WIC", screen);

            Tap("Button: Breastfeeding");
            screen = Row("Breastfeeding helpline");
            // A phone resource opens a tel: URI with the number.
            Assert.Contains("-- open: tel:18005550150", screen);
        }

        [Fact]
        public void SignedInResourcesFromTheMenuShowTheFamilysClinicToCall()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            fx.Do("menu");
            var screen = Row("Resource Links");
            Assert.True(screen.Contains("Loop Family WIC Clinic"), screen);
            // The call button is found by its image name and dials the family's clinic.
            screen = Tap("Button: call.png");
            Assert.Contains("tel:312-555-0101", screen);
        }

        [Fact]
        public void FlatResourcesListEveryLinkInGroupOrder()
        {
            var configuration = Xamarin.Forms.DependencyService.Get<global::Interfaces.IConfiguration>();
            // This configuration object is also used by the app. The finally block turns grouping
            // back on so that the other tests see the grouped list.
            configuration.EnableGroupResources = false;
            try
            {
                var screen = Tap("Button: Resource Links");
                int first = screen.IndexOf("Breastfeeding basics"), middle = screen.IndexOf("Shopping with WIC"), last = screen.IndexOf("Your rights and responsibilities");
                Assert.True(first > 0 && first < middle && middle < last, screen);
                // In the flat list there are no group buttons.
                Assert.DoesNotContain("Button: Nutrition", screen);
                screen = Row("Who can get WIC");
                Assert.Contains("-- open: https://www.example.org/wic/eligibility", screen);
            }
            finally
            {
                configuration.EnableGroupResources = true;
            }
        }

        [Fact]
        public void ReportedIssueIsStoredByTheServer()
        {
            // A temporary file stands in for the screenshot. Its bytes are compared later with
            // what the server stored.
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "res-shot.png");
            System.IO.File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            var screen = OpenReportIssue();
            Assert.Contains("Question about benefits or my card", screen);
            // The picker follows its label, hence the +1 on the label's position. Choosing item 1
            // here is read back later as IssueTypeId "2".
            fx.Do($"pick {fx.Find("Select Issue Type") + 1} 1");
            fx.Do($"pick {fx.Find("Login Type") + 1} 1");
            fx.Do($"type {fx.Find("Editor")} My card was declined at the store.");
            Tap("Button: Add Screenshot");
            // The "path" command answers the app's file picker with the temporary file.
            fx.Do("path " + file);
            screen = Tap("Button: Submit");
            Assert.True(screen.Contains("Thank you. Your report no."), screen);
            screen = fx.Do("answer 0");
            Assert.Contains("[" + (fx.Find("Select Issue Type") + 1) + "] Picker \"\": \n", screen);   // the form is cleared for the next report

            // The server's stored data comes from its "_data" address, and each issue's values sit
            // under "Fields".
            var issues = JsonDocument.Parse(new HttpClient().GetStringAsync(fx.ServerUrl + "_data").Result).RootElement
                .GetProperty("Data").GetProperty("Issues").EnumerateArray().Select(i => i.GetProperty("Fields")).ToList();
            // The last report with this note is taken, so that reports from earlier runs with the
            // same note do not interfere.
            var issue = issues.Last(i => i.GetProperty("Note").GetString() == "My card was declined at the store.");
            Assert.Equal("2", issue.GetProperty("IssueTypeId").GetString());
            // The screenshot is stored as the Base64 text of the file's bytes.
            Assert.Equal(System.Convert.ToBase64String(System.IO.File.ReadAllBytes(file)), issue.GetProperty("Screenshot").GetString());
        }

        [Fact]
        public void MissingIssueTypeOrNoteIsRefusedBeforeAnyRequest()
        {
            // The count is taken before the screen opens. Neither refused submission may add to
            // it.
            int before = fx.Calls("ReportIssueSubmit").Count;
            OpenReportIssue();
            var screen = Tap("Button: Submit");
            Assert.Contains("-- alert: Error", screen);
            // The search starts at the alert, so the form's own "Select Issue Type" label cannot
            // satisfy the check.
            Assert.Contains("Select Issue Type", screen.Substring(screen.IndexOf("-- alert")));
            fx.Do("answer 0");

            fx.Do($"pick {fx.Find("Select Issue Type") + 1} 0");
            screen = Tap("Button: Submit");
            Assert.Contains("-- alert: Error", screen);
            // With a type chosen but no note, the alert instead points to the note.
            Assert.Contains("Report an Issue", screen.Substring(screen.IndexOf("-- alert")));
            fx.Do("answer 0");
            // The unchanged count proves that both checks happen in the app before any request is
            // sent.
            Assert.Equal(before, fx.Calls("ReportIssueSubmit").Count);
        }
    }
}
