using System.Diagnostics;
using DalsaNor.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(Config.BaseAnalyticsReport))]
namespace Config
{
    /// <summary>
    /// Analytics report of the app. Analytics is an outside service that this build does not
    /// call: the events go to the debug output only, and only while reporting and method
    /// reporting are on. The status flags are set at sign-in from the stored settings.
    /// </summary>
    public class BaseAnalyticsReport : IAnalyticsReport
    {
        public bool AnalyticsReportStatus { get; set; }
        public bool AnalyticsScreenReportStatus { get; set; }
        public bool AnalyticsMethodReportStatus { get; set; }
        public bool AnalyticsServicesReportStatus { get; set; }
        public bool AnalyticsCrashReportStatus { get; set; }

        /// <summary>
        /// Writes "Title: method" to the debug output.
        /// </summary>
        public void LogMethodEvent(string Title, string method)
        {
            if (AnalyticsReportStatus && AnalyticsMethodReportStatus)
            {
                Debug.WriteLine("Analytics " + Title + ": " + method);
            }
        }
    }
}
