namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the app version tracking details page.
    /// </summary>
    public interface IAppVersionTrackingDetailsPageViewModel
    {
    }
}
