/*
 * Analytics reporting contract with one call that logs a titled method event and five boolean
 * switches that callers can read and set. There is one switch for each area: general, screen,
 * method, services and crash reporting.
 */
namespace DalsaNor.Interfaces
{
    public interface IAnalyticsReport
    {
        void LogMethodEvent(string Title, string method);

        /// <summary>
        /// The contract only says these flags can be read and written; what each one suppresses is
        /// left to the implementation.
        /// </summary>
        bool AnalyticsReportStatus { get; set; }
        bool AnalyticsScreenReportStatus { get; set; }
        bool AnalyticsMethodReportStatus { get; set; }
        bool AnalyticsServicesReportStatus { get; set; }
        bool AnalyticsCrashReportStatus { get; set; }
    }
}
