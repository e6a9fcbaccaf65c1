namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the redemption dashboard page.
    /// </summary>
    public interface IRedemptionDashboardPageViewModel
    {
    }
}
