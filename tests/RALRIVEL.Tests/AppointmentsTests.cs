// My appointments, through the app's start.
using System;
using System.Linq;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class AppointmentsTests
    {
        readonly AppFixture fx;
        /// <summary>
        /// xUnit builds a new instance for each test, so ToLogin runs before every test and puts
        /// the shared device back on an empty login screen, whatever screen the previous test left
        /// open.
        /// </summary>
        public AppointmentsTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Signs in and taps the home screen's Appointments button. The screen after that tap is
        /// returned, so callers can assert on it directly. The defaults are the fixture's demo
        /// account.
        /// </summary>
        string OpenAppointments(string email = AppFixture.Email, string password = AppFixture.Password)
        {
            fx.SignIn(email, password);
            return fx.Do($"tap {fx.Find("Button: Appointments")}");
        }

        /// <summary>
        /// Returns the first screen line whose trimmed text starts with "i. ", which is row i of a
        /// list as the device prints it. First throws if there is no such row, which fails the
        /// test.
        /// </summary>
        static string Row(string screen, int i) =>
            screen.Split('\n').First(l => l.TrimStart().StartsWith(i + ". "));

        [Fact]
        public void FutureAppointmentShowsDateTimeClinicAndDocumentsPerClient()
        {
            var screen = OpenAppointments();
            Assert.Contains("== Appointments ==", screen);
            // The dates are relative to today, so the expectations hold on any day the test runs.
            var next = DateTime.Today.AddDays(5).ToString("MM/dd/yyyy");
            // The "] " prefix and the trailing newline make the date match a whole element line,
            // not part of a longer line.
            Assert.Contains("] " + next + "\n", screen);
            Assert.Contains("In-Person Appointment", screen);
            Assert.Contains("Loop Family WIC Clinic", screen);
            Assert.Contains("Please Remember to bring:", screen);
            Assert.Contains("For Sofia Garcia:\n• Proof of identity for Sofia Garcia\n• Proof of address\n• Proof of income", screen);
            // Cuts the "0. " numbering off row 0 so that the rest of the row is compared exactly,
            // field by field.
            Assert.Equal($"Sofia Garcia | Certification | {next} | 10:30 AM | Loop Family WIC Clinic", Row(screen, 0).Substring(Row(screen, 0).IndexOf(". ") + 2));
            // Row 1 must not carry the missed mark that PastAppointmentIsMarkedMissed finds on row
            // 2.
            Assert.DoesNotContain("Missed Appointment", Row(screen, 1));
        }

        [Fact]
        public void PastAppointmentIsMarkedMissed()
        {
            var screen = OpenAppointments();
            var past = Row(screen, 2);
            Assert.Contains(DateTime.Today.AddDays(-30).ToString("MM/dd/yyyy") + " | 9:15 AM", past);
            Assert.Contains("Missed Appointment | You missed this appointment.", past);
        }

        [Fact]
        public void CallAndMapOpenTheClinicsNumberAndAddress()
        {
            OpenAppointments();
            // The device reports an outside open as a "-- open:" line instead of leaving the app.
            // Call must dial the clinic's number. Map must open a geo URI whose query writes
            // spaces as "+" and the comma as %2C.
            Assert.Contains("-- open: Intent { act=android.intent.action.DIAL dat=tel:312-555-0101 }", fx.Do($"tap {fx.Find("Button: call.png")}"));
            Assert.Contains("-- open: geo:0,0?q=100+W+Example+St+Chicago%2C+IL+60601", fx.Do($"tap {fx.Find("Button: map.png")}"));
        }

        [Fact]
        public void HouseholdWithoutAppointmentsShowsTheEmptyText()
        {
            // A second account whose household has no appointments. It signs in directly because
            // OpenAppointments is not used here.
            fx.SignIn("empty@example.com", "Empty#1234");
            var screen = fx.Do($"tap {fx.Find("Button: Appointments")}");
            Assert.Contains("You don't have any appointments.", screen);
            Assert.DoesNotContain("Next Appointment", screen);
        }
    }
}
