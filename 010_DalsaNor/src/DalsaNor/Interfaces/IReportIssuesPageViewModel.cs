namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the report issues page.
    /// </summary>
    public interface IReportIssuesPageViewModel
    {
    }
}
